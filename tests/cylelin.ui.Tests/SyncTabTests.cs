using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using Xunit;

// The compare/sync tab: a local folder against an S3 folder, compared, synced local -> S3, compared again.
public class SyncTabTests
{
    static SyncTabTests() { TestHost.Init(); }

    private static object Field(object page, string name)
    {
        return typeof(BrowserTabPage).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
    }

    // What the Compare button runs (Start2 and its completion handlers), one step after the other.
    private static List<string> Compare(BrowserTabPage page, ServerEntry entry)
    {
        Assert.True((bool)typeof(BrowserTabPage).GetMethod("ValidateAndLoad", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, null));
        var first = (BaseRequest)Field(page, "firstTask");
        var second = (BaseRequest)Field(page, "secondTask");
        Assert.True(WorkerPool.TryExecute(first), first.ErrorSummary);
        Assert.True(WorkerPool.TryExecute(second), second.ErrorSummary);
        var found = new List<string>();
        var init = new InitOperation((TreeNode2)Field(page, "leftRoot"), (TreeNode2)Field(page, "rightRoot"), entry.Options)
        {
            session = entry.GetLocation(),
            kl = (s, e) => found.Add("+" + e.a.Key), km = (s, e) => found.Add("~" + e.a.Key), kn = (s, e) => found.Add("-" + e.a.Key)
        };
        Assert.True(WorkerPool.TryExecute(init), init.ErrorSummary);
        return found;
    }

    [Fact]
    public void CompareFindsTheMissingFileAndSyncMakesBothSidesEqual()
    {
        EntryStore.AddEntry(ClientSession.FromEndpoint("s3rver", TestHost.S3Endpoint, "S3RVER", "S3RVER"));
        Assert.True(WorkerPool.TryExecute(new ItemSaver("synced", null, new ViewOptions { ShowHeader = true, ShowFooter = true })));
        string local = Path.Combine(TestHost.SettingsFolder, "sync-local");
        Directory.CreateDirectory(local);
        File.WriteAllText(Path.Combine(local, "same.txt"), "same");
        File.WriteAllText(Path.Combine(local, "new.txt"), "only here");
        TestHost.PutObject("synced", "dir/same.txt", "same");

        var entry = new ServerEntry { Endpoint = "s3rver", Primary = local, Secondary = "s3:synced/dir/" };
        using (var page = new BrowserTabPage(entry))
        {
            Assert.Equal(new[] { "+new.txt" }, Compare(page, entry));

            // The Synchronize button, past its confirmation (StartPendingRequest).
            var sync = new PendingOperation((TreeNode2)Field(page, "leftRoot"), (TreeNode2)Field(page, "rightRoot"), entry, entry.StatusIndex) { session = entry.GetLocation() };
            Assert.True(WorkerPool.TryExecute(sync), sync.ErrorSummary);
            using (var response = WebRequest.Create(TestHost.S3Endpoint + "/synced/dir/new.txt").GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
                Assert.Equal("only here", reader.ReadToEnd());

            Assert.Empty(Compare(page, entry));
        }
    }
}
