using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Xunit;

// Transfers and object changes against the S3 stand-in, through the calls the menu handlers make
// (ExportCommands, JobDispatcher, EventDispatcher, PluginHost, SyncService).
public class TransferJobTests
{
    static TransferJobTests() { TestHost.Init(); }

    private static readonly string Local = Path.Combine(TestHost.SettingsFolder, "transfers");

    // The account of the tests made current, and a new bucket in it.
    private static ConfigItem3 Bucket(string bucket)
    {
        EntryStore.AddEntry(ClientSession.FromEndpoint("s3rver", TestHost.S3Endpoint, "S3RVER", "S3RVER"));
        var create = new ItemSaver(bucket, null, new ViewOptions { ShowHeader = true, ShowFooter = true });
        Assert.True(WorkerPool.TryExecute(create), create.ErrorSummary);
        return EntryStore.Current;
    }

    private static string LocalFile(string relative, string text)
    {
        string path = Path.Combine(Local, relative);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
        return path;
    }

    private static HttpWebResponse Send(string method, string bucket, string key)
    {
        var request = (HttpWebRequest)WebRequest.Create(TestHost.S3Endpoint + "/" + bucket + "/" + Uri.EscapeDataString(key).Replace("%2F", "/"));
        request.Method = method;
        try { return (HttpWebResponse)request.GetResponse(); }
        catch (WebException e) when (e.Response != null) { return (HttpWebResponse)e.Response; }
    }

    // The object's body as text, or null when S3 has no such key.
    private static string Get(string bucket, string key)
    {
        using (HttpWebResponse response = Send("GET", bucket, key))
        using (var reader = new StreamReader(response.GetResponseStream()))
            return response.StatusCode == HttpStatusCode.OK ? reader.ReadToEnd() : null;
    }

    private static string Header(string bucket, string key, string name)
    {
        using (HttpWebResponse response = Send("HEAD", bucket, key))
            return response.StatusCode == HttpStatusCode.OK ? response.Headers[name] : null;
    }

    private static void WaitFor(Func<bool> done, string what)
    {
        for (int i = 0; i < 150 && !done(); i++) Thread.Sleep(100);
        Assert.True(done(), what);
    }

    private static string ReadOrNull(string path)
    {
        try { return File.Exists(path) ? File.ReadAllText(path) : null; }
        catch (IOException) { return null; }
    }

    [Fact]
    public void RenameWithinABucket()
    {
        string bucket = "tr-copy";
        Bucket(bucket);
        TestHost.PutObject(bucket, "dst/a.txt", "a body");

        // Rename (ExportCommands.EditItem below its name dialog).
        EventDispatcher.DispatchItem(bucket, new Cookie("dst/a.txt") { Size = 6 }, "dst/renamed.txt");
        WaitFor(() => Get(bucket, "dst/renamed.txt") == "a body" && Get(bucket, "dst/a.txt") == null, "renamed object, old name gone");
    }

    [Fact]
    public void StorageClassChangeKeepsTheContent()
    {
        string bucket = "tr-props";
        Bucket(bucket);
        TestHost.PutObject(bucket, "p/a.txt", "props body");
        var item = new Cookie("p/a.txt") { Size = 10 };

        // Change storage class of the selected objects (MainForm2's storage class menu -> PluginHost.Run).
        PluginHost.Run(bucket, new[] { item }, ChannelKindCatalog.ParseKind("STANDARD_IA"));
        WaitFor(() => Header(bucket, "p/a.txt", "x-amz-storage-class") == "STANDARD_IA", "storage class");
        Assert.Equal("props body", Get(bucket, "p/a.txt"));
    }

    [Fact]
    public void DeleteRemovesSelectedObjectsAndFolders()
    {
        string bucket = "tr-delete";
        Bucket(bucket);
        TestHost.PutObject(bucket, "d/a.txt", "a");
        TestHost.PutObject(bucket, "d/b.txt", "b");
        TestHost.PutObject(bucket, "d/dir/c.txt", "c");
        TestHost.PutObject(bucket, "keep.txt", "k");

        // ExportCommands.ConfirmRemoveItems below its question.
        SyncService.StartSync(bucket, new[] { new Cookie("d/a.txt"), new Cookie("d/b.txt"), new Cookie("d/dir/") }, null, false, false);

        WaitFor(() => Get(bucket, "d/a.txt") == null && Get(bucket, "d/b.txt") == null && Get(bucket, "d/dir/c.txt") == null, "deleted objects");
        Assert.Equal("k", Get(bucket, "keep.txt"));
    }

    [Fact]
    public void DownloadRulesOverwriteCheckPathOutsideTheFolderAndMissingKey()
    {
        string bucket = "tr-rules";
        ConfigItem3 account = Bucket(bucket);
        TestHost.PutObject(bucket, "r/a.txt", "new body");
        var item = new Cookie("r/a.txt") { Size = 8 };
        string existing = LocalFile("rules/a.txt", "old body");
        bool oldConfirm = AppSettings.Instance.ConfirmOverwrite.Enabled;
        ConflictPrompt oldPrompt = RuleChecker.Resolver;
        try
        {
            AppSettings.Instance.ConfirmOverwrite.Enabled = true;
            int answer = 2;
            RuleChecker.Resolver = (string text, out bool all) => { all = false; return answer; };

            // Skip: the existing file stays as it is.
            Download(bucket, item, existing, new RuleChecker(), account);
            Assert.Equal("old body", File.ReadAllText(existing));

            // Keep both: the object is written beside it under a new name.
            answer = 4;
            BaseRequest both = Download(bucket, item, existing, new RuleChecker(), account);
            Assert.True(both.IsSucceeded, both.ErrorSummary);
            Assert.Equal("old body", File.ReadAllText(existing));
            Assert.Contains(Directory.GetFiles(Path.GetDirectoryName(existing)), f => f != existing && File.ReadAllText(f) == "new body");

            // Overwrite.
            answer = 1;
            BaseRequest overwrite = Download(bucket, item, existing, new RuleChecker(), account);
            Assert.True(overwrite.IsSucceeded, overwrite.ErrorSummary);
            Assert.Equal("new body", File.ReadAllText(existing));
        }
        finally
        {
            AppSettings.Instance.ConfirmOverwrite.Enabled = oldConfirm;
            RuleChecker.Resolver = oldPrompt;
        }

        // A listed key that would land outside the chosen folder gets no download (the group's counter is never taken).
        var group = new DelegatingResolver();
        JobDispatcher.SyncEach(new NameValueEntry(bucket, "r"), new[] { new Cookie("r/../../escape.txt") { Size = 8 } }, Path.Combine(Local, "rules-out"), group, account);
        Assert.Equal(0, group.GetCount());

        // A download of a key S3 does not have fails with S3's answer to its HEAD (404, no body) and writes nothing.
        string missingPath = Path.Combine(Local, "rules", "missing.txt");
        BaseRequest missing = Download(bucket, new Cookie("r/missing.txt") { Size = 5 }, missingPath, new DelegatingResolver(), account);
        Assert.True(missing.IsFailed);
        Assert.Equal("NotFound", missing.statusText);
        Assert.False(File.Exists(missingPath));
    }

    private static BaseRequest Download(string bucket, Cookie item, string path, RefCounter counter, ConfigItem3 account)
    {
        var done = new ManualResetEvent(false);
        BaseRequest job = JobDispatcher.CreateJob(bucket, item, path, counter, account, null, (s, e) => done.Set());
        Assert.True(done.WaitOne(15000), "download ended");
        return job;
    }
}
