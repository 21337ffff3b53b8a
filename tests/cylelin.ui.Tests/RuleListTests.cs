using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;
using static TestUi;

// The rule lists of ItemListForm and the bucket dialogs the main window opens (MainForm2.MenuCallbacks.cs): lifecycle rule sets (MainForm3),
// the public bucket scan (ServerBrowserForm), restore of archived objects (StorageReportForm) and the session tabs
// (TabbedBrowserForm), driven through their own controls against the S3 stand-in; modal dialogs are answered by Respond.
public class RuleListTests
{
    static RuleListTests() { TestHost.Init(); }

    private static void Bucket(string bucket)
    {
        EntryStore.AddEntry(ClientSession.FromEndpoint("s3rver", TestHost.S3Endpoint, "S3RVER", "S3RVER"));
        var create = new ItemSaver(bucket, null, new ViewOptions { ShowHeader = true, ShowFooter = true });
        Assert.True(WorkerPool.TryExecute(create), create.ErrorSummary);
    }

    // A plain request to the stand-in: status code and body (or the header asked for).
    private static HttpWebResponse Send(string method, string path, string body = null, string header = null, string value = null)
    {
        var request = (HttpWebRequest)WebRequest.Create(TestHost.S3Endpoint + path);
        request.Method = method;
        if (header != null) request.Headers[header] = value;
        if (body != null)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            using (Stream stream = request.GetRequestStream()) stream.Write(bytes, 0, bytes.Length);
        }
        try { return (HttpWebResponse)request.GetResponse(); }
        catch (WebException e) when (e.Response != null) { return (HttpWebResponse)e.Response; }
    }

    private static string Get(string path)
    {
        using (HttpWebResponse response = Send("GET", path))
        using (var reader = new StreamReader(response.GetResponseStream()))
            return (int)response.StatusCode + " " + reader.ReadToEnd();
    }

    private static string Head(string path, string name)
    {
        using (HttpWebResponse response = Send("HEAD", path)) return response.Headers[name];
    }

    private static bool Answer<T>(Form form, Action<T> fill) where T : Form
    {
        if (!(form is T dialog)) return false;
        fill(dialog);
        return true;
    }

    private static StorageEntry[] Rows(ItemListForm form) => Field<ListView>(form, "mListView").Items.Cast<ListViewItem>().Select(i => (StorageEntry)i.Tag).ToArray();

    private static void Close(Form form)
    {
        form.Close();
        form.Dispose();
        Pump();
    }

    [Fact]
    public void HeaderRulesListKeepsFiveRulesAndTheUploadSendsTheRuleHeader()
    {
        string bucket = "rules-headers";
        Bucket(bucket);
        responderErrors.Clear();
        // four rules of another bucket are kept already (rules.xml, where ItemListForm saves)
        RuleStore.ReplaceRulesOfKind(Enumerable.Range(0, 4).Select(i => (StorageEntry)new Base64StateStore
        {
            IsEnabled = true, Primary = new WildcardPattern { Pattern = "other-" + i }, Secondary = new WildcardPattern { Pattern = "*" },
            State = new RequestHeader("x-amz-meta-other", "v" + i),
        }).ToArray(), 0);
        try
        {
            int refusals = 0;
            var list = new KeyValuePairForm();   // Tools > header rules (OnShowItemEditor)
            try
            {
                list.Show();
                Pump();
                Assert.Equal(4, Rows(list).Length);
                Respond(f => Answer<KeyValuePair>(f, d =>
                {
                    Field<AutoCompletePathSelector>(d, "txtKey").Text = bucket;
                    Field<AutoCompletePathSelector>(d, "txtValue").Text = "*";
                    var editor = Field<EntryEditor>(d, "panel1");
                    Field<TextBox>(editor, "nameTextBox").Text = "x-amz-meta-rule";
                    Field<TextBox>(editor, "valueTextBox").Text = "from-rule";
                    Field<CheckBox>(d, "ckError").Checked = true;
                    Pump();
                    Field<ActionButton>(d, "btOK").PerformClick();
                }));
                Click(Field<ToolStripButton>(list, "mButtonAdd"));
                Assert.Equal(5, Rows(list).Length);

                Respond(f => CloseMessageBox(f, ref refusals));   // the sixth rule: the free version's limit
                Click(Field<ToolStripButton>(list, "mButtonAdd"));
                Assert.Equal(1, refusals);
                Assert.Equal(5, Rows(list).Length);
                Click(Field<ToolStripButton>(list, "mButtonOk"));
            }
            finally
            {
                Close(list);
            }

            var again = new KeyValuePairForm();
            try
            {
                var rule = Rows(again).OfType<Base64StateStore>().Single(r => r.Primary.Pattern == bucket);
                Assert.Equal("x-amz-meta-rule", rule.State.Name);
                Assert.Equal("from-rule", rule.State.Value);
            }
            finally
            {
                Close(again);
            }

            // an upload into the bucket carries the header of the rule that matches it (RemoteDocumentBase.ApplyStateEntries)
            string file = Path.Combine(TestHost.SettingsFolder, "rules", "ruled.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "ruled");
            typeof(ExportCommands).GetMethod("UploadItems", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { new NameValueEntry(bucket, ""), new[] { file }, null });
            Assert.True(PumpUntil(() => Head("/" + bucket + "/ruled.txt", "x-amz-meta-rule") != null, 15), "uploaded object");
            Assert.Equal("from-rule", Head("/" + bucket + "/ruled.txt", "x-amz-meta-rule"));
            Assert.Null(Head("/" + bucket + "/ruled.txt", "x-amz-meta-other"));
        }
        finally
        {
            RuleStore.ReplaceRulesOfKind(new StorageEntry[0], 0);
        }
    }

    [Fact]
    public void CompressionRuleIsHeldAtTheFreeLevelAndFoundForItsBucket()
    {
        responderErrors.Clear();
        int refusals = 0;
        try
        {
            var list = new ListItemPicker();   // Tools > compression and encryption rules (OnShowListItemPicker)
            try
            {
                list.Show();
                Pump();
                bool filled = false;
                Respond(f => Answer<SettingsDialog7>(f, d =>
                {
                    if (filled) return;
                    filled = true;
                    Field<AutoCompletePathSelector>(d, "primarySelector").Text = "packed-*";
                    Field<AutoCompletePathSelector>(d, "secondarySelector").Text = "*.log";
                    Field<CheckBox>(d, "enabledCheckBox").Checked = true;
                    Field<CheckBox>(d, "levelCheckBox").Checked = true;
                    Respond(m => CloseMessageBox(m, ref refusals));
                    Field<TrackBar>(d, "levelTrackBar").Value = 9;   // refused unregistered: back to 6
                    Pump();
                    Field<ActionButton>(d, "okButton").PerformClick();
                }));
                Click(Field<ToolStripButton>(list, "mButtonAdd"));
                Assert.Equal(1, refusals);
                Click(Field<ToolStripButton>(list, "mButtonOk"));
            }
            finally
            {
                Close(list);
            }

            var again = new ListItemPicker();
            try
            {
                Assert.Equal(6, (int)((TextSetting)Rows(again).Single()).Data.Level);
            }
            finally
            {
                Close(again);
            }
            Assert.Equal(6, (int)ResponseState.Find("packed-logs", "app/today.log").Level);   // what an upload reads
            Assert.Equal(0, (int)ResponseState.Find("packed-logs", "app/today.txt").Level);
        }
        finally
        {
            RuleStore.ReplaceRulesOfKind(new StorageEntry[0], 2);
        }
    }

    [Fact]
    public void LifecycleRuleSetsAreSavedToTheBucketReadBackAndCleared()
    {
        string bucket = "rules-lifecycle";
        Bucket(bucket);
        Assert.StartsWith("404", Get("/" + bucket + "?lifecycle"));
        MainForm2 window = OpenBucket(bucket);
        try
        {
            // Buckets > Lifecycle Rules (MainForm3): a rule for the prefix logs/ with a transition and an abort of
            // incomplete uploads added, saved with OK (ItemUploader: PUT ?lifecycle)
            bool kindAdded = false;
            Drive<MainForm3>(MenuItem(window, "&Buckets", "&Lifecycle Rules..."), dialog => AddLifecycleRule(dialog, () => kindAdded = true));
            Assert.True(kindAdded);
            string kept = Get("/" + bucket + "?lifecycle");
            Assert.StartsWith("200", kept);
            Assert.Contains("<Filter><Prefix>logs/</Prefix></Filter>", kept);

            // reopened: ItemLoader reads the rule back with its prefix; removing all and OK deletes it (CacheReset)
            Drive<MainForm3>(MenuItem(window, "&Buckets", "&Lifecycle Rules..."), dialog => RemoveLifecycleRule(dialog));
            Assert.StartsWith("404", Get("/" + bucket + "?lifecycle"));
        }
        finally
        {
            TestUi.Close(window);
        }
    }

    private static IEnumerable<string> AddLifecycleRule(MainForm3 dialog, Action kindAdded)
    {
        var records = Field<ListView>(dialog, "recordsListView");
        while (!Field<ActionButton>(dialog, "addButton").Enabled) yield return "the rules to load";
        bool filled = false;
        Respond(f => Answer<SettingsDialog9>(f, d =>
        {
            if (filled) return;
            filled = true;
            Field<OptionalPathSelector>(d, "pathSelector").Text = "logs/";
            // a transition through the entry list's own dialog (SettingsDialog8)
            var transitions = Field<cylelin.ui.EntryListControl>(d, "primaryEntryList");
            Respond(g => Answer<SettingsDialog8>(g, e => { kindAdded(); Field<ActionButton>(e, "okButton").PerformClick(); }));
            Field<ToolStripButton>(transitions, "addButton").PerformClick();
            Pump();
            Field<CheckBox>(d, "offsetCheckBox").Checked = true;
            Field<NumericUpDown>(d, "offsetNumericUpDown").Value = 30;
            Pump();
            Field<ActionButton>(d, "okButton").PerformClick();
        }));
        dialog.BeginInvoke((Action)Field<ActionButton>(dialog, "addButton").PerformClick);
        while (records.Items.Count == 0) yield return "the rule added";
        Assert.True(responderErrors.Count == 0, string.Join("\n", responderErrors));
        Field<ActionButton>(dialog, "okButton").PerformClick();
    }

    private static IEnumerable<string> RemoveLifecycleRule(MainForm3 dialog)
    {
        var records = Field<ListView>(dialog, "recordsListView");
        while (records.Items.Count != 1) yield return "the rule read back";
        var section = (Section)records.Items[0].Tag;
        Assert.Equal("logs/", section.Metadata.Title);
        Assert.Contains(section.Children, r => r is PlainRule p && p.Offset == 30);
        Assert.Contains(section.Children, r => r is ExactRule);
        records.Items[0].Selected = true;
        Field<ActionButton>(dialog, "removeButton").PerformClick();
        Field<ActionButton>(dialog, "okButton").PerformClick();
    }

    [Fact]
    public void PublicBucketScanFindsThePublicPolicyAndFixBlocksPublicAccess()
    {
        string bucket = "rules-public";
        Bucket(bucket);
        responderErrors.Clear();
        using (Send("PUT", "/" + bucket + "?policy", "{\"Version\":\"2012-10-17\",\"Statement\":[{\"Effect\":\"Allow\",\"Principal\":\"*\","
            + "\"Action\":\"s3:GetObject\",\"Resource\":\"arn:aws:s3:::" + bucket + "/*\"}]}")) { }

        var scan = new ServerBrowserForm();   // Buckets > public buckets (OnShowServerBrowser)
        try
        {
            scan.Show();
            var results = Field<ListView>(scan, "lvResults");
            Assert.True(PumpUntil(() => results.FindItemWithText(bucket) != null && Field<ActionButton>(scan, "btRefresh").Enabled, 15),
                "found: " + string.Join(", ", results.Items.Cast<ListViewItem>().Select(i => i.Text)));
            Assert.DoesNotContain(results.Items.Cast<ListViewItem>(), i => i.Text == "rules-headers" || i.Text == "rules-lifecycle");

            ListViewItem item = results.FindItemWithText(bucket);
            item.Selected = true;
            Pump();
            Field<ActionButton>(scan, "btOpenAndCheckAll").PerformClick();   // FeatureUpdateJob: PUT ?publicAccessBlock
            Assert.True(PumpUntil(() => item.BackColor == System.Drawing.Color.PaleGreen), "fixed");
        }
        finally
        {
            Close(scan);
        }
        string block = Get("/" + bucket + "?publicAccessBlock");
        Assert.StartsWith("200", block);
        Assert.Contains("<RestrictPublicBuckets>True</RestrictPublicBuckets>", block, StringComparison.OrdinalIgnoreCase);
    }

    [Fact]
    public void RestoreOfSelectedObjectsAsksS3OnlyForTheArchivedOnes()
    {
        string bucket = "rules-restore";
        Bucket(bucket);
        responderErrors.Clear();
        using (Send("PUT", "/" + bucket + "/cold.bin", "cold archive", "x-amz-storage-class", "DEEP_ARCHIVE")) { }
        using (Send("PUT", "/" + bucket + "/warm.bin", "warm", "x-amz-storage-class", "STANDARD")) { }

        // the selection as the listing gives it (storage class from S3)
        Cookie[] items = null;
        var walker = new PageWalker(bucket);
        walker.PageFetched = (s, e) => items = e.Second.Items;
        Assert.True(WorkerPool.TryExecute(walker), walker.ErrorSummary);

        SessionState.Path = bucket;
        int entries = -1;
        Respond(f => f is StorageReportForm report && Field<ActionButton>(report, "RdsBtn").Enabled && Answer<StorageReportForm>(f, d =>
        {
            entries = d.EntryCount;
            Field<ActionButton>(d, "RdsBtn").PerformClick();
        }));
        ExportCommands.EditBatch(items);   // Files > restore (OnEditBatch): StorageReportForm, then ChangeNotice per archived object
        Assert.True(responderErrors.Count == 0, string.Join("\n", responderErrors));
        Assert.Equal(1, entries);

        Assert.True(PumpUntil(() => Head("/" + bucket + "/cold.bin", "x-amz-restore") != null, 15), "restore requested");
        Assert.Null(Head("/" + bucket + "/warm.bin", "x-amz-restore"));
    }

    [Fact]
    public void SessionTabsAreAddedRenamedAndRemovedAndKeptInTheSessionList()
    {
        EntryStore.AddEntry(ClientSession.FromEndpoint("s3rver", TestHost.S3Endpoint, "S3RVER", "S3RVER"));
        responderErrors.Clear();
        var form = new TabbedBrowserForm();   // Tools > compare sessions (OnShowTabbedBrowser)
        try
        {
            form.Show();
            Pump();
            var tabs = Field<TabControl>(form, "tabSessions");
            int sessions = tabs.TabPages.OfType<BrowserTabPage>().Count();
            Assert.True(sessions >= 1);

            Call(form, "NavigateToNewConnection");   // the "+" tab
            Assert.True(PumpUntil(() => tabs.TabPages.OfType<BrowserTabPage>().Count() == sessions + 1));
            Assert.IsType<BrowserTabPage>(tabs.SelectedTab);

            Respond(f => Answer<InputDialog4>(f, d =>
            {
                d.InputText = "renamed session";
                Pump();
                Field<ActionButton>(d, "okButton").PerformClick();
            }));
            Call(form, "ConnectionEditItemHandle");
            Assert.True(responderErrors.Count == 0, string.Join("\n", responderErrors));
            Assert.Equal("renamed session", tabs.SelectedTab.Text);
            Assert.Contains(ReloadedSessions(), s => s.Title == "renamed session");

            Respond(f =>
            {
                if (!f.GetType().Name.Contains("MessageBox")) return false;
                f.DialogResult = DialogResult.Yes;
                f.Close();
                return true;
            });
            Call(form, "ConnectionRemoveItemHandle");
            Assert.True(responderErrors.Count == 0, string.Join("\n", responderErrors));
            Assert.Equal(sessions, tabs.TabPages.OfType<BrowserTabPage>().Count());
            Assert.DoesNotContain(ReloadedSessions(), s => s.Title == "renamed session");
        }
        finally
        {
            Close(form);
        }
    }

    // The session list as the next start reads it from its file.
    private static ServerEntry[] ReloadedSessions()
    {
        typeof(ServerListStore).GetField("cache", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        return ServerListStore.Load();
    }
}
