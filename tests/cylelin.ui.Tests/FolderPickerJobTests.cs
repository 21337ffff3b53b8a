using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Xunit;
using static TestUi;

// The jobs that open a folder picker from the main window's menus: Files > Upload Folder... and Download...
// (FileDialogWrapper, under Mono WinForms' FolderBrowserDialog), Files > Copy To... and Move To... (BrowserForm2), and
// Buckets > Delete Bucket. The dialogs are answered as a user does; the results are read on s3rver and on disk.
public class FolderPickerJobTests
{
    static FolderPickerJobTests() { TestHost.Init(); }

    private static readonly string Local = Path.Combine(TestHost.SettingsFolder, "folder-pickers");

    private static void Bucket(string bucket)
    {
        EntryStore.AddEntry(ClientSession.FromEndpoint("s3rver", TestHost.S3Endpoint, "S3RVER", "S3RVER"));
        Put("/" + bucket);
    }

    private static string LocalFile(string relative, string text)
    {
        string path = Path.Combine(Local, relative);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
        return path;
    }

    private static string ReadOrNull(string path)
    {
        try { return File.Exists(path) ? File.ReadAllText(path) : null; }
        catch (IOException) { return null; }
    }

    // An object's body from s3rver ("bucket/key"), or null when it has no such key.
    private static string Get(string path)
    {
        try
        {
            using (var response = (HttpWebResponse)WebRequest.Create(TestHost.S3Endpoint + "/" + path).GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
                return reader.ReadToEnd();
        }
        catch (WebException e) when (e.Response != null && ((HttpWebResponse)e.Response).StatusCode == HttpStatusCode.NotFound)
        {
            return null;
        }
    }

    [Fact]
    public void UploadFolderPutsTheFolderPickedWithItsSubfolderIntoTheFolderShown()
    {
        Bucket("fp-upload");
        TestHost.PutObject("fp-upload", "in/keep.txt", "keep");
        LocalFile("up/dir/a.txt", "aaa");
        LocalFile("up/dir/sub/b.txt", "bbb");
        MainForm2 window = OpenFolder("fp-upload", "in/");
        try
        {
            Respond(f => PickFolder(f, Path.Combine(Local, "up", "dir")));
            Click(Field<ToolStripItem>(window, "GroupMenuItem"));   // Files > Upload Folder...
            Assert.True(PumpUntil(() => Get("fp-upload/in/dir/a.txt") == "aaa" && Get("fp-upload/in/dir/sub/b.txt") == "bbb"
                && Get("fp-upload/in/dir/sub/") != null, 20), "uploaded folder");
        }
        finally
        {
            Close(window);
        }
    }

    [Fact]
    public void DownloadWritesTheSelectedObjectsAndFolderBelowTheFolderPickedABigObjectInSegments()
    {
        Bucket("fp-download");
        string big = string.Concat(Enumerable.Range(0, 2600 * 1024 / 64).Select(i => i.ToString("x8").PadRight(64, (char)('a' + i % 26))));
        TestHost.PutObject("fp-download", "docs/report.txt", "report body");
        TestHost.PutObject("fp-download", "docs/big.txt", big);
        TestHost.PutObject("fp-download", "docs/sub/deep.txt", "deep body");
        TestHost.PutObject("fp-download", "docs/sub/more/x.txt", "x body");
        string target = Path.Combine(Local, "down");
        Directory.CreateDirectory(target);
        long segmentSize = AppSettings.Instance.MaxFileBytes.LongValue;
        bool verify = AppSettings.Instance.VerifyDownloads.Enabled;
        var segments = new HashSet<BaseRequest>();
        EventHandler<ValueEventArgs> seen = (sender, e) =>
        {
            if (e.Value is ChildTask && e.Value.Host == "docs/big.txt") lock (segments) segments.Add(e.Value);
        };
        MainForm2 window = OpenFolder("fp-download", "docs/");
        try
        {
            // Objects above the segment size (of a checksum-verified download) come in ranges, here three.
            AppSettings.Instance.MaxFileBytes.LongValue = 1024 * 1024;
            // Tools > Options "Verify downloaded files": each file's MD5 must match its ETag.
            AppSettings.Instance.VerifyDownloads.Enabled = true;
            HookRegistry.HookChanged += seen;
            Select(window, "docs/report.txt", "docs/big.txt", "docs/sub/");
            Respond(f => PickFolder(f, target));
            Click(Field<ToolStripItem>(window, "MergeMenuItem"));   // Files > Download...
            Assert.True(PumpUntil(() => ReadOrNull(Path.Combine(target, "report.txt")) == "report body"
                && ReadOrNull(Path.Combine(target, "sub", "deep.txt")) == "deep body"
                && ReadOrNull(Path.Combine(target, "sub", "more", "x.txt")) == "x body"
                && ReadOrNull(Path.Combine(target, "big.txt")) == big, 30), "downloaded files");
            lock (segments) Assert.Equal(3, segments.Count);
        }
        finally
        {
            HookRegistry.HookChanged -= seen;
            AppSettings.Instance.MaxFileBytes.LongValue = segmentSize;
            AppSettings.Instance.VerifyDownloads.Enabled = verify;
            Close(window);
        }
    }

    [Fact]
    public void DownloadOverExistingFilesAsksOnceForEachOrForAllAndOverwritesWithoutAskingWhenTheOptionIsOff()
    {
        Bucket("fp-overwrite");
        string target = Path.Combine(Local, "overwrite");
        foreach (string name in new[] { "a", "b", "c", "d" })
        {
            TestHost.PutObject("fp-overwrite", "o/" + name + ".txt", name + " object");
            LocalFile(Path.Combine("overwrite", name + ".txt"), name + " edited");
        }
        Func<string, string> local = name => ReadOrNull(Path.Combine(target, name + ".txt"));
        var asked = new List<string>();
        bool confirm = AppSettings.Instance.ConfirmOverwrite.Enabled;
        MainForm2 window = OpenFolder("fp-overwrite", "o/");
        try
        {
            // Tools > Options "Confirm before overwriting files": each existing file is asked about once; Skip keeps it.
            AppSettings.Instance.ConfirmOverwrite.Enabled = true;
            DownloadOver(window, target, asked, 2, name => name == "a.txt" ? "secondOptionButton" : "firstOptionButton", false, "o/a.txt", "o/b.txt");
            Assert.True(PumpUntil(() => local("b") == "b object" && !HookRegistry.HasAnyHook, 20), "b overwritten");
            Assert.Equal(new[] { "a.txt", "b.txt" }, asked.OrderBy(n => n));
            Assert.Equal("a edited", local("a"));

            // Overwrite with "apply to all": the first answer stands for the rest of the download.
            DownloadOver(window, target, asked, 3, name => "firstOptionButton", true, "o/c.txt", "o/d.txt");
            Assert.True(PumpUntil(() => local("c") == "c object" && local("d") == "d object" && !HookRegistry.HasAnyHook, 20), "c and d overwritten");

            // Option off: overwritten without a question.
            AppSettings.Instance.ConfirmOverwrite.Enabled = false;
            DownloadOver(window, target, asked, 3, null, false, "o/a.txt");
            Assert.True(PumpUntil(() => local("a") == "a object", 20), "a overwritten");
            Assert.Equal(3, asked.Count);
            Assert.DoesNotContain(Application.OpenForms.OfType<SelectionForm>(), f => f.Visible);
        }
        finally
        {
            AppSettings.Instance.ConfirmOverwrite.Enabled = confirm;
            foreach (SelectionForm open in Application.OpenForms.OfType<SelectionForm>().ToArray()) open.Close();
            Close(window);
        }
    }

    // Files > Download... of the keys into the folder; each overwrite question (SelectionForm) is noted by its file and
    // answered with the button named for it, until `count` questions have been asked in all.
    private static void DownloadOver(MainForm2 window, string folder, List<string> asked, int count, Func<string, string> button, bool toAll, params string[] keys)
    {
        Select(window, keys);
        Respond(f => PickFolder(f, folder));
        if (button != null)
        {
            Respond(f =>
            {
                if (!(f is SelectionForm prompt) || prompt.Selection != 0) return false;
                string name = Path.GetFileName(Field<TextBox>(f, "detailTextBox").Text);
                asked.Add(name);
                Field<CheckBox>(f, "confirmCheckBox").Checked = toAll;
                Field<ActionButton>(f, button(name)).PerformClick();
                return asked.Count == count;
            });
        }
        Click(Field<ToolStripItem>(window, "MergeMenuItem"));   // Files > Download...
    }

    [Fact]
    public void DownloadOfAnObjectPackedWithAPasswordUsesTheRulesPasswordElseAsksUntilTheRightOneIsGiven()
    {
        Bucket("fp-packed");
        TestHost.PutObject("fp-packed", "p/seed.txt", "seed");
        string body = string.Concat(Enumerable.Repeat("a line of the log\n", 400));
        string file = LocalFile(Path.Combine("packed", "app.log"), body), target = Path.Combine(Local, "packed", "down");
        string downloaded = Path.Combine(target, "app.log");
        Directory.CreateDirectory(target);
        // Tools > Compression and Encryption Rules...: the bucket's *.log compressed and encrypted with a password.
        RuleStore.ReplaceRulesOfKind(new StorageEntry[] { new TextSetting { Primary = new WildcardPattern { Pattern = "fp-packed" },
            Secondary = new WildcardPattern { Pattern = "*.log" }, Data = new ResponseState { Level = ResultCode.Level6, Message = "secret1" } } }, 2);
        var prompts = new List<string>();
        MainForm2 window = OpenFolder("fp-packed", "p/");
        try
        {
            Respond(f => AnswerFileDialog(f, file));
            Click(Field<ToolStripItem>(window, "SortMenuItem"));   // Files > Upload...
            Assert.True(PumpUntil(() => Get("fp-packed/p/app.log") != null && TestHost.Header("fp-packed", "p/app.log", "x-amz-meta-s3b-state") != null, 20), "packed upload");
            Assert.True(PumpUntil(() => ListedNames(window).Contains("p/app.log")), "uploaded object listed");
            Assert.NotEqual(body, Get("fp-packed/p/app.log"));

            // The rule is there: the original file, without a question (a prompt would be skipped and noted).
            Select(window, "p/app.log");
            Respond(f => PickFolder(f, target));
            bool ended = false;
            Respond(f =>
            {
                if (f is MainForm prompt)
                {
                    prompts.Add("asked with the rule");
                    Field<ActionButton>(prompt, "altBinButton").PerformClick();
                }
                return ended = prompts.Count > 0 || ReadOrNull(downloaded) != null;
            });
            Click(Field<ToolStripItem>(window, "MergeMenuItem"));   // Files > Download...
            Assert.True(PumpUntil(() => ended && !HookRegistry.HasAnyHook, 20), "download ended");
            Assert.Equal(body, ReadOrNull(downloaded));
            Assert.Empty(prompts);

            // The rule deleted: the password is asked for (MainForm), a wrong one again (FilterDialog), the right one unpacks
            // it. Both are shown on the window's thread (under Mono a dialog of a transfer's thread freezes the program).
            RuleStore.ReplaceRulesOfKind(new StorageEntry[0], 2);
            File.Delete(downloaded);
            Respond(f => PickFolder(f, target));
            Respond(f =>
            {
                if (f is MainForm first && prompts.Count == 0)
                {
                    prompts.Add(first.InvokeRequired ? "password, on a transfer's thread" : "password");
                    Field<ActionButton>(first, "defaultDirectoryButton").PerformClick();
                    first.InputText = "wrong";
                    Field<ActionButton>(first, "okButton").PerformClick();
                }
                if (!(f is FilterDialog again)) return false;
                prompts.Add(again.InvokeRequired ? "again, on a transfer's thread" : "again");
                again.InputText = "secret1";
                Field<ActionButton>(again, "okButton").PerformClick();
                return true;
            });
            Click(Field<ToolStripItem>(window, "MergeMenuItem"));
            Assert.True(PumpUntil(() => ReadOrNull(downloaded) == body, 30), "unpacked with the password given: " + string.Join(", ", responderErrors));
            Assert.Equal(new[] { "password", "again" }, prompts);
        }
        finally
        {
            RuleStore.ReplaceRulesOfKind(new StorageEntry[0], 2);
            Close(window);
        }
    }

    [Fact]
    public void CopyToAndMoveToPutTheSelectedObjectsInTheFolderPicked()
    {
        Bucket("fp-source");
        Put("/fp-target");
        TestHost.PutObject("fp-source", "s/a.txt", "a body");
        TestHost.PutObject("fp-source", "s/b.txt", "b body");
        TestHost.PutObject("fp-source", "s/dir/c.txt", "c body");
        TestHost.PutObject("fp-target", "inbox/keep.txt", "keep");
        MainForm2 window = OpenFolder("fp-source", "s/");
        try
        {
            Select(window, "s/a.txt", "s/dir/");
            Respond(f => PickBucketFolder(f, "fp-target", "inbox"));
            Click(Field<ToolStripItem>(window, "ShareMenuItem"));   // Files > Copy To...
            Assert.True(PumpUntil(() => Get("fp-target/inbox/a.txt") == "a body" && Get("fp-target/inbox/dir/c.txt") == "c body", 20), "copies");
            Assert.Equal("a body", Get("fp-source/s/a.txt"));

            Assert.True(PumpUntil(() => ListedNames(window).Contains("s/b.txt")), "listed: " + string.Join(", ", ListedNames(window)));
            Select(window, "s/b.txt");
            Respond(f => PickBucketFolder(f, "fp-target", "inbox"));
            Click(Field<ToolStripItem>(window, "EmailMenuItem"));   // Files > Move To...
            Assert.True(PumpUntil(() => Get("fp-target/inbox/b.txt") == "b body" && Get("fp-source/s/b.txt") == null, 20), "moved, source gone");
        }
        finally
        {
            Close(window);
        }
    }

    [Fact]
    public void DeleteBucketRemovesTheEmptyBucketAndTheTreeLetsItGo()
    {
        Bucket("fp-empty");
        Put("/fp-kept");
        responderErrors.Clear();
        var window = new MainForm2(null);
        try
        {
            window.Show();
            IconTreeView tree = Field<IconTreeView>(window, "fileSettings");
            Assert.True(PumpUntil(() => tree.Nodes.Cast<TreeNode>().Any(n => n.Text == "fp-empty")), "bucket in the tree");
            tree.SelectedNode = tree.Nodes.Cast<TreeNode>().First(n => n.Text == "fp-empty");
            Pump();
            Respond(f =>
            {
                if (!f.GetType().Name.Contains("MessageBox")) return false;
                f.DialogResult = DialogResult.Yes;
                f.Close();
                return true;
            });
            Click(Field<ToolStripItem>(window, "RenameMenuItem"));   // Buckets > Delete Bucket
            Assert.True(PumpUntil(() => tree.Nodes.Count > 0 && tree.Nodes.Cast<TreeNode>().All(n => n.Text != "fp-empty")),
                "tree: " + string.Join(", ", tree.Nodes.Cast<TreeNode>().Select(n => n.Text)));
            Assert.DoesNotContain("<Name>fp-empty</Name>", Get(""));
        }
        finally
        {
            Close(window);
        }
    }

    [Fact]
    public void DeleteBucketOfANonEmptyBucketShowsS3sBucketNotEmptyAndTheBucketStays()
    {
        Bucket("fp-full");
        TestHost.PutObject("fp-full", "kept.txt", "kept");
        MainForm2 window = OpenBucket("fp-full");
        try
        {
            // "Delete Bucket: fp-full?" answered Yes; S3's refusal comes in a message box of its own
            string shown = null;
            Respond(f =>
            {
                if (!f.GetType().Name.Contains("MessageBox")) return false;
                string text = string.Join("\n", f.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Where(x => x.FieldType == typeof(string)).Select(x => (string)x.GetValue(f)));
                f.DialogResult = DialogResult.Yes;
                f.Close();
                if (!text.Contains("BucketNotEmpty")) return false;
                shown = text;
                return true;
            });
            Click(Field<ToolStripItem>(window, "RenameMenuItem"));   // Buckets > Delete Bucket
            PumpUntil(() => shown != null || responderErrors.Count > 0, 15);
            Assert.True(shown != null, "no BucketNotEmpty box " + string.Join("\n", responderErrors));
            Assert.Contains("<Name>fp-full</Name>", Get(""));
            Assert.Equal("kept", Get("fp-full/kept.txt"));
        }
        finally
        {
            Close(window);
        }
    }
}
