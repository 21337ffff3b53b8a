using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static TestUi;

// The transfer queue tab (ItemListController's menu on TransferTab's list), Save Queue and Exit with the upload in parts,
// and the local edit of an object (UpdateInstaller) against the S3 stand-in.
public class TransferQueueTests
{
    private static readonly string Local = Path.Combine(TestHost.SettingsFolder, "queue-tests");

    static TransferQueueTests()
    {
        TestHost.Init();
        // UpdateInstaller keeps its edits below the cache folder (StoragePath), fixed when the type starts: the tests' own.
        string old = AppSettings.Instance.StoragePathSetting.Text;
        AppSettings.Instance.StoragePath = Path.Combine(TestHost.SettingsFolder, "cache");
        RuntimeHelpers.RunClassConstructor(typeof(UpdateInstaller).TypeHandle);
        AppSettings.Instance.StoragePathSetting.Text = old;
    }

    private static ConfigItem3 Bucket(string bucket)
    {
        EntryStore.AddEntry(ClientSession.FromEndpoint("s3rver", TestHost.S3Endpoint, "S3RVER", "S3RVER"));
        var create = new ItemSaver(bucket, null, new ViewOptions { ShowHeader = true, ShowFooter = true });
        Assert.True(WorkerPool.TryExecute(create), create.ErrorSummary);
        return EntryStore.Current;
    }

    private static HttpWebResponse Send(string method, string bucket, string key, byte[] body = null)
    {
        var request = (HttpWebRequest)WebRequest.Create(TestHost.S3Endpoint + "/" + bucket + "/" + key);
        request.Method = method;
        if (body != null)
            using (Stream stream = request.GetRequestStream()) stream.Write(body, 0, body.Length);
        try { return (HttpWebResponse)request.GetResponse(); }
        catch (WebException e) when (e.Response != null) { return (HttpWebResponse)e.Response; }
    }

    private static byte[] Get(string bucket, string key)
    {
        using (HttpWebResponse response = Send("GET", bucket, key))
        using (var memory = new MemoryStream())
        {
            if (response.StatusCode != HttpStatusCode.OK) return null;
            response.GetResponseStream().CopyTo(memory);
            return memory.ToArray();
        }
    }

    private static string GetText(string bucket, string key)
    {
        byte[] body = Get(bucket, key);
        return body == null ? null : System.Text.Encoding.UTF8.GetString(body);
    }

    private static byte[] Random(int length)
    {
        var bytes = new byte[length];
        new Random(length).NextBytes(bytes);
        return bytes;
    }

    private static string Sha(byte[] bytes)
    {
        using (var sha = SHA256.Create()) return bytes == null ? null : BitConverter.ToString(sha.ComputeHash(bytes));
    }

    private static string ShaOfFile(string path)
    {
        try { return File.Exists(path) ? Sha(File.ReadAllBytes(path)) : null; }
        catch (IOException) { return null; }
    }

    private static void WaitFor(Func<bool> done, string what, int seconds = 15)
    {
        for (int i = 0; i < seconds * 10 && !done(); i++) Thread.Sleep(100);
        Assert.True(done(), what);
    }

    private static T Static<T>(Type type, string name)
    {
        return (T)type.GetField(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null);
    }

    [Fact]
    public void EditedObjectIsUploadedWhenTheCopyChangedAndEndsWhenUnchanged()
    {
        string bucket = "tq-edit";
        ConfigItem3 account = Bucket(bucket);
        TestHost.PutObject(bucket, "e/edit-me.txt", "original body");
        string work = Static<string>(typeof(UpdateInstaller), "WorkDirectory");
        var item = new Cookie("e/edit-me.txt") { Size = 13 };
        Func<bool> noCopies = () => !Directory.Exists(work) || Directory.GetFiles(work, "edit-me_*").Length == 0;

        // The edit downloads a copy and opens it with shell execute (no setting names an editor). Mono opens no document
        // (Win32Exception "Access denied"): the edit checks the copy at once, finds it unchanged and removes it.
        new UpdateInstaller(account, bucket, item).Begin();
        WaitFor(() => ReadShared(Logger.LogFilePath).Contains("Cannot open tq-edit/e/edit-me.txt") && noCopies(), "edit ended without an editor");
        Assert.Equal("original body", GetText(bucket, "e/edit-me.txt"));

        // An edit left open when the program closed: its copy and the state OpenInEditor saves before starting the editor.
        var pending = new UpdateInstaller(account, bucket, item);
        string local = Field<string>(pending, "localPath");
        File.WriteAllText(local, "original body");
        var digest = new FileDigestCheck(local, AppSettings.Instance.Priority);
        Assert.True(WorkerPool.TryExecute(digest), digest.ErrorSummary);
        typeof(UpdateInstaller).GetField("digest", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(pending, digest.Status);
        string state = (string)typeof(UpdateInstaller).GetProperty("StateFilePath", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pending);
        string saved = pending.ToJson();

        // Next start (Program: UpdateInstaller.RestorePending): a copy changed meanwhile is uploaded, and the edit ends;
        File.WriteAllText(state, saved);
        File.WriteAllText(local, "changed offline");
        UpdateInstaller.RestorePending();
        WaitFor(() => GetText(bucket, "e/edit-me.txt") == "changed offline" && noCopies(), "pending change uploaded, edit ended");

        // an unchanged copy only ends the edit.
        File.WriteAllText(state, saved);
        File.WriteAllText(local, "original body");
        UpdateInstaller.RestorePending();
        WaitFor(noCopies, "unchanged edit ended");
        Assert.Equal("changed offline", GetText(bucket, "e/edit-me.txt"));
    }

    [Fact]
    public void QueueTabHoldsResumesRetriesAndStopsTheSelectedTransfers()
    {
        string bucket = "tq-tab";
        ConfigItem3 account = Bucket(bucket);
        byte[] body = Random(400 * 1024);
        using (Send("PUT", bucket, "t/slow.bin", body)) { }
        string folder = Path.Combine(Local, "tab");
        Directory.CreateDirectory(folder);
        var form = new Form();
        var tabs = new TabControl { Dock = DockStyle.Fill };
        var tab = new TransferTab();
        tabs.TabPages.Add(tab);
        form.Controls.Add(tabs);
        try
        {
            form.Show();
            Pump();
            Assert.Same(Field<ScaledListView>(tab, "listView"), Static<ScaledListView>(typeof(ItemListController), "listView"));
            Click(Field<ToolStripButton>(tab, "totalButton"));

            // A download limited to 100 KB/s (ThrottledStream) is still running after a second.
            SessionTask slow = Download(bucket, "t/slow.bin", body.Length, Path.Combine(folder, "slow.bin"), account, 100 * 1024);
            AppMenuItem primary = Select(slow);
            Thread.Sleep(1000);
            Assert.True(slow.IsInitial && slow.transferredBytes < body.Length, "throttled download still running");

            // Running: "Cancel" holds it (state 2, kept in the list, partial file kept);
            primary = Select(slow);
            Assert.Equal(ResourceStrings.GetString(36916), primary.Text);
            Click(primary);
            Assert.True(PumpUntil(() => slow.IsPaused && !slow.IsBusy), "held");
            Assert.InRange(slow.transferredBytes, 1, body.Length - 1);
            Assert.True(File.Exists(slow.TempFilePath) && !File.Exists(Path.Combine(folder, "slow.bin")), "partial download kept");

            // held: "Resume" goes on from the bytes it has (ranged GET) to the whole file.
            slow.RateLimitBytes = 0;
            primary = Select(slow);
            Assert.Equal(ResourceStrings.GetString(36948), primary.Text);
            Click(primary);
            Assert.True(PumpUntil(() => slow.IsSucceeded && ShaOfFile(Path.Combine(folder, "slow.bin")) == Sha(body)), "resumed download complete");
            Assert.True(PumpUntil(() => !Static<List<BaseRequest>>(typeof(ItemListController), "visibleItems").Contains(slow)), "finished transfer leaves the list");

            // Failed (no such key): "Retry" runs it again once the object is there.
            var failed = (SessionTask)JobDispatcher.CreateJob(bucket, new Cookie("t/late.txt") { Size = 9 }, Path.Combine(folder, "late.txt"), new DelegatingResolver(), account);
            Assert.True(PumpUntil(() => failed.IsFailed && !failed.IsBusy), "download of a missing key failed");
            TestHost.PutObject(bucket, "t/late.txt", "late body");
            primary = Select(failed);
            Assert.Equal(ResourceStrings.GetString(39454), primary.Text);
            Click(primary);
            Assert.True(PumpUntil(() => failed.IsSucceeded && File.Exists(Path.Combine(folder, "late.txt"))), "retried download complete");
            Assert.Equal("late body", File.ReadAllText(Path.Combine(folder, "late.txt")));

            // "Stop" (Delete key) ends a transfer for good: it leaves the list, its partial file is removed, and it cannot be resumed.
            SessionTask stopped = Download(bucket, "t/slow.bin", body.Length, Path.Combine(folder, "stopped.bin"), account, 100 * 1024);
            Select(stopped);
            Assert.True(PumpUntil(() => stopped.transferredBytes > 0), "second download running");
            Click(Static<AppMenuItem>(typeof(ItemListController), "pauseSelectedMenuItem"));
            Assert.True(PumpUntil(() => stopped.IsWaiting && !stopped.IsBusy
                && !Static<List<BaseRequest>>(typeof(ItemListController), "visibleItems").Contains(stopped)), "stopped and gone from the list");
            stopped.ResetSession();
            Pump();
            Assert.True(stopped.IsWaiting);
            Assert.True(PumpUntil(() => !File.Exists(stopped.TempFilePath)), "partial file removed");
            Assert.False(File.Exists(Path.Combine(folder, "stopped.bin")));
        }
        finally
        {
            form.Close();
            form.Dispose();
            foreach (string name in new[] { "ContentsChanged", "ContentsSettled" })
            {
                FieldInfo field = typeof(ItemListController).GetField(name, BindingFlags.Static | BindingFlags.NonPublic);
                var handlers = (Delegate)field.GetValue(null);
                foreach (Delegate handler in handlers?.GetInvocationList().Where(d => d.Target == tab) ?? Enumerable.Empty<Delegate>())
                    handlers = Delegate.Remove(handlers, handler);
                field.SetValue(null, handlers);
            }
        }
    }

    [Fact]
    public void SaveQueueAndExitOfAFirstSessionKeepsHeldUploadsThatResumeAtOnce()
    {
        string bucket = "tq-save", queueFile = Path.Combine(TestHost.SettingsFolder, "Queue.xml");
        ConfigItem3 account = Bucket(bucket);
        TestHost.PutObject(bucket, "q/seed.txt", "seed");
        byte[] small = Random(6 * 1024 * 1024), large = Random(11 * 1024 * 1024);
        string smallFile = Path.Combine(Local, "save", "small.bin"), largeFile = Path.Combine(Local, "save", "large.bin");
        Directory.CreateDirectory(Path.GetDirectoryName(smallFile));
        File.WriteAllBytes(smallFile, small);
        File.WriteAllBytes(largeFile, large);
        // No queue of earlier tests: neither the file nor the backup its load falls back to.
        File.Delete(queueFile);
        File.Delete(queueFile + ".bak");
        long partSize = AppSettings.Instance.MaxCacheBytes.LongValue;
        // Parts go up at 256 KB/s (a slow line), in parts of 5 MiB.
        ContentChangedHandler slow = (sender, e) => ((ThrottledTransfer)e.Value).RateLimitBytes = 256 * 1024;
        AppSettings.Instance.MaxCacheBytes.LongValue = 5 * 1024 * 1024;
        HookRegistry.HookOne.ItemStarting += slow;
        MainForm2 window = null;
        BaseRequest held = null, running = null;
        try
        {
            // A first session: the queue loads while there is no account yet; the account comes after.
            EntryStore.SaveEntries(new ConfigItem3[0]);
            window = new MainForm2(null);
            Pump();
            EntryStore.AddEntry(account);
            window = OpenFolder(bucket, "q/", window);
            TransferTab tab = Descendants(window).OfType<TransferTab>().Single();
            Click(Field<ToolStripButton>(tab, "totalButton"));

            // Files > Upload: the large file, then the small one, whose parts wait behind the large one's.
            foreach (string file in new[] { largeFile, smallFile })
            {
                Respond(f => AnswerFileDialog(f, file));
                Handler("OnRunOptionDisabled")(null, EventArgs.Empty);
                Pump();
            }
            Assert.True(PumpUntil(() => Listed("q/small.bin") != null && Listed("q/large.bin") != null), "uploads listed");
            held = Listed("q/small.bin");
            running = Listed("q/large.bin");
            // The queue is written at its next status check, ten seconds after the last one at most.
            Assert.True(PumpUntil(() => File.Exists(queueFile), 30), "the queue of a first session is saved");

            // "Stop" holds the small upload; "Resume" starts it again at once, while the large one runs.
            Click(Select(held));
            Assert.True(PumpUntil(() => held.IsPaused && !held.IsBusy), "held");
            AppMenuItem primary = Select(held);
            Assert.Equal(ResourceStrings.GetString(36948), primary.Text);
            Click(primary);
            Assert.True(held.IsNew || held.IsInitial, "resumed at once");
            Click(Select(held));
            Assert.True(PumpUntil(() => held.IsPaused && !held.IsBusy), "held again");

            // Accounts > Exit, answered "Save Queue and Exit": the held and the running upload are saved.
            Respond(f =>
            {
                if (!(f is InputDialog)) return false;
                Field<Button>(f, "retryButton").PerformClick();
                return true;
            });
            Click(Field<AppMenuItem>(window, "rootMenu").DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == ResourceStrings.GetString(80683)));
            Assert.True(PumpUntil(() => window.IsDisposed, 20), "window closed");
            string saved = File.ReadAllText(queueFile);
            Assert.Contains(smallFile, saved);
            Assert.Contains(largeFile, saved);
        }
        finally
        {
            HookRegistry.HookOne.ItemStarting -= slow;
            HookRegistry.FlushAll();
            AppSettings.Instance.MaxCacheBytes.LongValue = partSize;
            if (window != null) Close(window);
        }

        // The next start restores both: the running upload goes on, the held one (its parts not begun) waits for "Resume".
        window = new MainForm2(null);
        try
        {
            Click(Field<ToolStripButton>(Descendants(window).OfType<TransferTab>().Single(), "totalButton"));
            Assert.True(PumpUntil(() => Listed("q/small.bin", held)?.IsPaused == true), "held upload restored");
            Click(Select(Listed("q/small.bin", held)));
            Assert.True(PumpUntil(() => Sha(Get(bucket, "q/small.bin")) == Sha(small) && Sha(Get(bucket, "q/large.bin")) == Sha(large), 60), "restored uploads complete");
        }
        finally
        {
            // The first window's transfers stay in the (static) queue list: stopped for good, they leave it.
            held?.Pause();
            running?.Pause();
            Close(window);
            File.Delete(queueFile);
            File.Delete(queueFile + ".bak");
        }
    }

    [Fact]
    public void SpeedColumnAndFooterShowTheRateOfARunningUploadAndDownloadAndNoneOnceDone()
    {
        string bucket = "tq-speed";
        Bucket(bucket);
        TestHost.PutObject(bucket, "s/seed.txt", "seed");
        byte[] body = Random(1024 * 1024);
        string file = Path.Combine(Local, "speed", "speed.bin"), target = Path.Combine(Local, "speed", "down");
        Directory.CreateDirectory(target);
        File.WriteAllBytes(file, body);
        // A slow line: the transfers' bytes go at 256 KB/s.
        const long rate = 256 * 1024;
        ContentChangedHandler slow = (sender, e) => { if (e.Value is ThrottledTransfer transfer) transfer.RateLimitBytes = rate; };
        WorkerPool[] pools = { HookRegistry.HookTwo, HookRegistry.HookThree };   // uploads, downloads
        foreach (WorkerPool pool in pools) pool.ItemStarting += slow;
        MainForm2 window = OpenFolder(bucket, "s/");
        try
        {
            TransferTab tab = Descendants(window).OfType<TransferTab>().Single();
            Click(Field<ToolStripButton>(tab, "totalButton"));

            // Files > Upload..., then Files > Download... of the uploaded object: while each runs, its row's Speed and the
            // footer show the rate of the bytes going over; once it is done, none.
            Respond(f => AnswerFileDialog(f, file));
            Click(Field<ToolStripItem>(window, "SortMenuItem"));
            ShowsItsSpeedWhileRunning<RemoteDocumentBase>(tab, "s/speed.bin", rate, () => Sha(Get(bucket, "s/speed.bin")) == Sha(body));

            Field<DocumentService>(window, "documentService").RefreshAll();
            Assert.True(PumpUntil(() => ListedNames(window).Contains("s/speed.bin")), "uploaded object listed");
            TestUi.Select(window, "s/speed.bin");
            Respond(f => PickFolder(f, target));
            Click(Field<ToolStripItem>(window, "MergeMenuItem"));
            ShowsItsSpeedWhileRunning<SessionTask>(tab, "s/speed.bin", rate, () => ShaOfFile(Path.Combine(target, "speed.bin")) == Sha(body));
        }
        finally
        {
            foreach (WorkerPool pool in pools) pool.ItemStarting -= slow;
            Close(window);
        }
    }

    private static void ShowsItsSpeedWhileRunning<T>(TransferTab tab, string key, long rate, Func<bool> done) where T : BaseRequest
    {
        List<BaseRequest> listed = Static<List<BaseRequest>>(typeof(ItemListController), "visibleItems");
        var list = Static<ScaledListView>(typeof(ItemListController), "listView");
        T job = null;
        string speed = null, footer = null;
        Assert.True(PumpUntil(() =>
        {
            job = job ?? listed.OfType<T>().FirstOrDefault(j => j.Host == key && j.IsInitial);
            int row = job == null ? -1 : listed.IndexOf(job);
            speed = row < 0 ? null : list.Items[row].SubItems[5].Text;
            footer = Field<ToolStripLabel>(tab, "statusLabel").Text ?? string.Empty;
            return !string.IsNullOrEmpty(speed) && ItemListController.TotalAllocated > 0
                && footer.Contains(ByteSizeFormatter.FormatBytes(ItemListController.TotalAllocated) + "/s");
        }, 20), "speed shown: " + speed + " / " + footer + " / " + string.Join(";", listed.Select(j => j.GetType().Name + " " + j.Host + " " + j.state + " " + j.transferredBytes + " " + j.pendingBytes)));
        Assert.InRange(job.pendingBytes, rate / 4, rate * 2);
        Assert.True(PumpUntil(() => done() && !job.IsInitial, 30), "transfer done");
        Assert.Equal(0, job.pendingBytes);
    }

    // The upload of a key in the queue tab's list (other than one of an earlier window).
    private static RemoteDocumentBase Listed(string key, BaseRequest except = null)
    {
        return Static<List<BaseRequest>>(typeof(ItemListController), "visibleItems").OfType<RemoteDocumentBase>().FirstOrDefault(j => j.Host == key && j != except);
    }

    // A download as JobDispatcher.CreateJob starts it, with a speed limit.
    private static SessionTask Download(string bucket, string key, long size, string path, ConfigItem3 account, long bytesPerSecond)
    {
        var counter = new DelegatingResolver();
        counter.Retain();
        var download = new SessionTask(bucket, new Cookie(key) { Size = size }, path) { session = account, Connection = counter, RateLimitBytes = bytesPerSecond };
        HookRegistry.HookThree.Dispatch(download);
        return download;
    }

    // Selects the transfer's row of the list and opens its context menu's state (ItemListController.UpdateMenuState); the menu's first item.
    private static AppMenuItem Select(BaseRequest request)
    {
        Assert.True(PumpUntil(() => Static<List<BaseRequest>>(typeof(ItemListController), "visibleItems").Contains(request)), "transfer listed");
        var list = Static<ScaledListView>(typeof(ItemListController), "listView");
        list.SelectedIndices.Clear();
        list.SelectedIndices.Add(Static<List<BaseRequest>>(typeof(ItemListController), "visibleItems").IndexOf(request));
        typeof(ItemListController).GetMethod("UpdateMenuState", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        return Static<AppMenuItem>(typeof(ItemListController), "primaryMenuItem");
    }

    private static string ReadShared(string path)
    {
        try
        {
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            using (var reader = new StreamReader(stream)) return reader.ReadToEnd();
        }
        catch (IOException) { return string.Empty; }
    }
}
