using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static TestUi;

// The other rule lists of ItemListForm (Tools menu, MainForm2.MenuCallbacks.cs: OnShowItemPicker, OnShowItemListView, OnShowImageListEditor,
// OnShowColumnListEditor), kept in rules.xml (RuleStore) and read by an upload's request (RemoteDocumentBase.RemoveHeader):
// tag rules (x-amz-tagging), encryption rules (SSE headers), object lock rules (lock headers), storage class rules.
public class RuleListTests2
{
    static RuleListTests2() { TestHost.Init(); }

    private static bool Answer<T>(Form form, Action<T> fill) where T : Form
    {
        if (!(form is T dialog)) return false;
        fill(dialog);
        return true;
    }

    private static StorageEntry[] Rows(ItemListForm form) => Field<ListView>(form, "mListView").Items.Cast<ListViewItem>().Select(i => (StorageEntry)i.Tag).ToArray();

    // Opens a list, lets the test drive it, saves it with OK and closes it.
    private static void Edit(ItemListForm list, Action<ItemListForm> drive)
    {
        try
        {
            list.Show();
            Pump();
            drive(list);
            Click(Field<ToolStripButton>(list, "mButtonOk"));
        }
        finally
        {
            list.Close();
            list.Dispose();
            Pump();
        }
    }

    private static T ReadBack<T>(ItemListForm list) where T : StorageEntry
    {
        try { return Rows(list).OfType<T>().Single(); }
        finally { list.Close(); list.Dispose(); Pump(); }
    }

    [Fact]
    public void TagEncryptionAndObjectLockRulesAreSavedAndSetOnTheUploadRequest()
    {
        string bucket = "rules-tagged";
        EntryStore.AddEntry(ClientSession.FromEndpoint("s3rver", TestHost.S3Endpoint, "S3RVER", "S3RVER"));
        var create = new ItemSaver(bucket, null, new ViewOptions { ShowHeader = true, ShowFooter = true });
        Assert.True(WorkerPool.TryExecute(create), create.ErrorSummary);
        responderErrors.Clear();
        try
        {
            // Tools > tag rules: SettingsDialog6
            Edit(new ItemPicker(), list =>
            {
                Respond(f => Answer<SettingsDialog6>(f, d =>
                {
                    Field<AutoCompletePathSelector>(d, "sourcePathBox").Text = bucket;
                    Field<AutoCompletePathSelector>(d, "targetPathBox").Text = "*.txt";
                    Field<TextBox>(d, "nameBox").Text = "project";
                    Field<TextBox>(d, "valueBox").Text = "blue";
                    Field<CheckBox>(d, "enabledBox").Checked = true;
                    Pump();
                    Field<ActionButton>(d, "okButton").PerformClick();
                }));
                Click(Field<ToolStripButton>(list, "mButtonAdd"));
                Assert.Single(Rows(list));
            });
            // Tools > encryption rules: ImageChoiceDialog with its SettingsSelector (first panel: keys managed by S3)
            Edit(new ItemListView(), list =>
            {
                Respond(f => Answer<ImageChoiceDialog>(f, d =>
                {
                    Field<AutoCompletePathSelector>(d, "_name").Text = bucket;
                    Field<AutoCompletePathSelector>(d, "_optionalPath").Text = "*";
                    Field<CheckBox>(d, "_enabledCheckBox").Checked = true;
                    Pump();
                    Field<ActionButton>(d, "_okButton").PerformClick();
                }));
                Click(Field<ToolStripButton>(list, "mButtonAdd"));
                Assert.Single(Rows(list));
            });
            // Tools > object lock rules: ItemEditForm (its default: the first mode, 30 days), with legal hold
            Edit(new ImageListEditor(), list =>
            {
                Respond(f => Answer<ItemEditForm>(f, d =>
                {
                    Field<AutoCompletePathSelector>(d, "bucketBox").Text = bucket;
                    Field<AutoCompletePathSelector>(d, "keyBox").Text = "*";
                    Field<CheckBox>(d, "enabledBox").Checked = true;
                    Field<CheckBox>(d, "legalHoldBox").Checked = true;
                    Pump();
                    Field<ActionButton>(d, "okButton").PerformClick();
                }));
                Click(Field<ToolStripButton>(list, "mButtonAdd"));
                Assert.Single(Rows(list));
            });

            Assert.Equal("blue", ReadBack<EncodedProfileEntry>(new ItemPicker()).Profile.Value);
            Assert.Equal(0, ReadBack<ConditionBase>(new ItemListView()).KindIndex);
            SavedState lockRule = ReadBack<SavedState>(new ImageListEditor());
            Assert.True(lockRule.Enabled);
            Assert.Equal(30, lockRule.Retries);

            // an upload of a matching file: the request carries what each rule gives; a .log file gets no tag
            string file = Path.Combine(TestHost.SettingsFolder, "rules2", "doc.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "tagged");
            var upload = new DownloadTask(bucket, "doc.txt", file) { session = EntryStore.Current };
            Assert.True(WorkerPool.TryExecute(upload), upload.ErrorSummary);
            Assert.Equal("AES256", Sent(upload)["x-amz-server-side-encryption"]);
            Func<string, string> s3 = query => new System.Net.WebClient().DownloadString(TestHost.S3Endpoint + "/" + bucket + "/doc.txt" + query);
            Assert.Equal("tagged", s3(""));
            // the stand-in keeps the tags and object lock sent with the object
            Assert.Contains("<Tag><Key>project</Key><Value>blue</Value></Tag>", s3("?tagging"));
            Assert.Contains("<Mode>" + UnitLookup.Instance[1] + "</Mode><RetainUntilDate>" + DateTime.UtcNow.AddDays(30).ToString("yyyy-MM-dd"), s3("?retention"));
            Assert.Contains("<Status>ON</Status>", s3("?legal-hold"));

            var log = new DownloadTask(bucket, "doc.log", file) { session = EntryStore.Current };
            Call(log, "RemoveHeader", file);
            Assert.False(Sent(log).ContainsKey("x-amz-tagging"));
        }
        finally
        {
            foreach (int kind in new[] { 1, 3, 5 }) RuleStore.ReplaceRulesOfKind(new StorageEntry[0], kind);
        }
    }

    // The headers a request sends besides the signature (BaseRequest.FormData).
    private static IDictionary<string, string> Sent(BaseRequest request) => (IDictionary<string, string>)typeof(BaseRequest)
        .GetProperty("FormData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(request);

    [Fact]
    public void StorageClassRuleIsEditedThroughItsDialogAndFilesUploadSendsItsClass()
    {
        string bucket = "rules-class";
        EntryStore.AddEntry(ClientSession.FromEndpoint("s3rver", TestHost.S3Endpoint, "S3RVER", "S3RVER"));
        var create = new ItemSaver(bucket, null, new ViewOptions { ShowHeader = true, ShowFooter = true });
        Assert.True(WorkerPool.TryExecute(create), create.ErrorSummary);
        TestHost.PutObject(bucket, "in/old.log", "old");
        responderErrors.Clear();
        try
        {
            // Tools > storage class rules: ItemEditDialog, to add a rule for *.txt and then to change its class
            Edit(new ColumnListEditor(), list =>
            {
                Respond(f => Answer<ItemEditDialog>(f, d =>
                {
                    Field<AutoCompletePathSelector>(d, "bucketBox").Text = bucket;
                    Field<AutoCompletePathSelector>(d, "keyBox").Text = "*.txt";
                    Field<ChoiceBox>(d, "classBox").SelectedIndex = 0;
                    Field<CheckBox>(d, "enabledBox").Checked = true;
                    Pump();
                    Field<ActionButton>(d, "okButton").PerformClick();
                }));
                Click(Field<ToolStripButton>(list, "mButtonAdd"));
                var view = Field<ListView>(list, "mListView");
                view.Items[0].Selected = true;
                Pump();
                Respond(f => Answer<ItemEditDialog>(f, d =>
                {
                    Assert.Equal(bucket, Field<AutoCompletePathSelector>(d, "bucketBox").Text);
                    var classes = Field<ChoiceBox>(d, "classBox");
                    classes.SelectedItem = ChannelKindCatalog.Current[ChannelKindCatalog.ParseKind("STANDARD_IA")];
                    Pump();
                    Field<ActionButton>(d, "okButton").PerformClick();
                }));
                Click(Field<ToolStripButton>(list, "mButtonEdit"));
            });

            var rule = ReadBack<CategorySetting>(new ColumnListEditor());
            Assert.Equal("STANDARD_IA", ChannelKindCatalog.ToSerialized(rule.Choice));
            Assert.True(rule.IsEnabled);

            // Files > Upload... of a matching file, answered in the file dialog: it arrives in the rule's class
            string file = Path.Combine(TestHost.SettingsFolder, "rules2", "cold.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "cold");
            MainForm2 window = OpenFolder(bucket, "in/");
            try
            {
                Respond(f => AnswerFileDialog(f, file));
                Click(Field<AppMenuItem>(window, "SortMenuItem"));
                Assert.True(PumpUntil(() => StorageClass(bucket + "/in/cold.txt") != null, 15), "uploaded object");
                Assert.Equal("STANDARD_IA", StorageClass(bucket + "/in/cold.txt"));
            }
            finally
            {
                Close(window);
            }
        }
        finally
        {
            RuleStore.ReplaceRulesOfKind(new StorageEntry[0], 4);
        }
    }

    // The x-amz-storage-class s3rver answers for bucket/key ("STANDARD" when it keeps none), or null when it has no such key.
    private static string StorageClass(string path)
    {
        var request = System.Net.WebRequest.Create(TestHost.S3Endpoint + "/" + path);
        request.Method = "HEAD";
        try
        {
            using (var response = request.GetResponse()) return response.Headers["x-amz-storage-class"] ?? "STANDARD";
        }
        catch (System.Net.WebException)
        {
            return null;
        }
    }
}
