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

    // The Synchronize button, past its confirmation (StartPendingRequest), in the direction of the tab's two sides.
    private static void Synchronize(BrowserTabPage page, ServerEntry entry)
    {
        var sync = new PendingOperation((TreeNode2)Field(page, "leftRoot"), (TreeNode2)Field(page, "rightRoot"), entry, entry.StatusIndex) { session = entry.GetLocation() };
        Assert.True(WorkerPool.TryExecute(sync), sync.ErrorSummary);
    }

    // What a bucket folder holds after the sync: a file only in the source, a changed one, an equal one, a folder with a file.
    private static readonly string[] Synced = { "changed.txt=changed in the bucket", "new.txt=only in the bucket", "same.txt=same", "sub/=", "sub/inner.txt=inner" };

    // The source folder dir/ of a new bucket holding Synced; then the target (written after it: its equal file is not older).
    private static void PutSource(string bucket)
    {
        TestUi.Put("/" + bucket);
        foreach (string item in Synced)
            TestHost.PutObject(bucket, "dir/" + item.Split('=')[0], item.Split('=')[1]);
    }

    // Every key of a bucket with its content.
    private static string[] Objects(string bucket)
    {
        var client = new WebClient();
        return TestHost.Keys(bucket).Select(k => k + "=" + client.DownloadString(TestHost.S3Endpoint + "/" + bucket + "/" + k)).ToArray();
    }

    // Every file and folder below a local folder with its content.
    private static string[] Files(string folder)
    {
        return Directory.GetFileSystemEntries(folder, "*", SearchOption.AllDirectories)
            .Select(p => p.Substring(folder.Length + 1).Replace('\\', '/') + (Directory.Exists(p) ? "/=" : "=" + File.ReadAllText(p)))
            .OrderBy(p => p, StringComparer.Ordinal).ToArray();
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

            Synchronize(page, entry);
            using (var response = WebRequest.Create(TestHost.S3Endpoint + "/synced/dir/new.txt").GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
                Assert.Equal("only here", reader.ReadToEnd());

            Assert.Empty(Compare(page, entry));
        }
    }

    [Fact]
    public void SyncFromABucketToALocalFolderMakesTheFolderEqualAndLeavesTheBucket()
    {
        EntryStore.AddEntry(ClientSession.FromEndpoint("s3rver", TestHost.S3Endpoint, "S3RVER", "S3RVER"));
        PutSource("sync-down");
        string local = Path.Combine(TestHost.SettingsFolder, "sync-down");
        Directory.CreateDirectory(local);
        File.WriteAllText(Path.Combine(local, "same.txt"), "same");
        File.WriteAllText(Path.Combine(local, "changed.txt"), "old");
        File.WriteAllText(Path.Combine(local, "extra.txt"), "only here");

        var entry = new ServerEntry { Endpoint = "s3rver", Primary = "s3:sync-down/dir/", Secondary = local, Options = new FormOptions { TargetEnabled = true } };
        using (var page = new BrowserTabPage(entry))
        {
            Assert.Equal(new[] { "~changed.txt", "+new.txt", "+sub", "-extra.txt" }, Compare(page, entry));
            Synchronize(page, entry);
            Assert.Equal(Synced, Files(local));
            Assert.Equal(Synced.Select(s => "dir/" + s), Objects("sync-down"));
            Assert.Empty(Compare(page, entry));
        }
    }

    [Fact]
    public void SyncFromABucketToAnotherMakesTheTargetFolderEqualAndLeavesTheSource()
    {
        EntryStore.AddEntry(ClientSession.FromEndpoint("s3rver", TestHost.S3Endpoint, "S3RVER", "S3RVER"));
        PutSource("sync-from");
        TestUi.Put("/sync-to");
        TestHost.PutObject("sync-to", "copy/same.txt", "same");
        TestHost.PutObject("sync-to", "copy/changed.txt", "old");
        TestHost.PutObject("sync-to", "copy/extra.txt", "only here");

        var entry = new ServerEntry { Endpoint = "s3rver", Primary = "s3:sync-from/dir/", Secondary = "s3:sync-to/copy/", Options = new FormOptions { TargetEnabled = true } };
        using (var page = new BrowserTabPage(entry))
        {
            Assert.Equal(new[] { "~changed.txt", "+new.txt", "+sub", "-extra.txt" }, Compare(page, entry));
            Synchronize(page, entry);
            Assert.Equal(Synced.Select(s => "copy/" + s), Objects("sync-to"));
            Assert.Equal(Synced.Select(s => "dir/" + s), Objects("sync-from"));
            Assert.Empty(Compare(page, entry));
        }
    }
}
