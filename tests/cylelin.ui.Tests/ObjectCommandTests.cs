using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Xunit;
using static TestUi;

// The object commands of the main window's file list, as a user drives it: a folder opened from the bucket tree,
// rows selected, the list's context menu items clicked (Copy Special, Web URLs, Export File List, Delete), the
// dialogs they open answered. Results are read from the clipboard (it works in-process under Mono/Xvfb), the files
// written, s3rver's data and the refreshed list.
public class ObjectCommandTests
{
    static ObjectCommandTests() { TestHost.Init(); }

    private static readonly string Local = Path.Combine(TestHost.SettingsFolder, "object-commands");

    [Fact]
    public void CopySpecialAndWebUrlsPutTheSelectedItemsOnTheClipboard()
    {
        Bucket("obj-copy");
        TestHost.PutObject("obj-copy", "docs/a one.txt", "a body");
        TestHost.PutObject("obj-copy", "docs/b.txt", "b body");
        TestHost.PutObject("obj-copy", "docs/sub/c.txt", "c body");
        MainForm2 window = OpenFolder("obj-copy", "docs/");
        try
        {
            Select(window, "docs/a one.txt", "docs/sub/");

            // Copy Special > Copy File Names / Copy Keys / Copy Full Paths.
            ToolStripItemCollection copySpecial = Field<ToolStripMenuItem>(window, "helpMenu").DropDownItems;
            Click(copySpecial[0]);
            Assert.Equal("a one.txt\nsub/", Clipboard.GetText());
            Click(copySpecial[1]);
            Assert.Equal("docs/a one.txt\ndocs/sub/", Clipboard.GetText());
            Click(copySpecial[2]);
            Assert.Equal("obj-copy/docs/a one.txt\nobj-copy/docs/sub/", Clipboard.GetText());

            // Web URLs of the selection (signed, over http): the selected object and the objects below the selected
            // folder; the dialog's Copy puts them on the clipboard and each fetches its object.
            AppSettings.Instance.PreferredTheme = new PayloadRecord
            {
                IsActive = true, Status = ReadResult.Partial, Id = 5, Secret = "token-1", Credential = "token-2"
            };
            Click(Field<ToolStripMenuItem>(window, "ScheduleMenuItem"));
            UrlBatchForm links = Application.OpenForms.OfType<UrlBatchForm>().Single();
            try
            {
                var output = Field<TextBox>(links, "outputTextBox");
                Assert.True(PumpUntil(() => output.Text.Contains("c.txt")), "links: " + output.Text);
                Click(Field<ToolStripButton>(links, "copyButton"));
                // (Under Mono the dialog's multi-line box shows the links run together, so they are cut at each link's end.)
                string[] copied = System.Text.RegularExpressions.Regex.Matches(Clipboard.GetText(), @"http://\S+?SignedHeaders=host")
                    .Cast<System.Text.RegularExpressions.Match>().Select(m => m.Value).ToArray();
                Assert.Equal(new[] { "a body", "c body" }, copied.Select(Get).OrderBy(s => s));
            }
            finally
            {
                links.Close();
                links.Dispose();
            }
        }
        finally
        {
            Close(window);
        }
    }

    [Fact]
    public void ExportFileListWritesTheListedObjectsAsCsvTextOrXml()
    {
        Bucket("obj-export");
        TestHost.PutObject("obj-export", "list/x, \"quoted\".txt", "12345");
        TestHost.PutObject("obj-export", "list/y.txt", "1234567");
        TestHost.PutObject("obj-export", "list/deeper/z.txt", "z");
        MainForm2 window = OpenFolder("obj-export", "list/");
        try
        {
            // Export > Export File List..., answered in the save dialog with a file name and a type.
            ToolStripItem export = Field<ToolStripMenuItem>(window, "ApproveMenuItem").DropDownItems[0];
            Directory.CreateDirectory(Local);
            string[] files = { "list.csv", "list.txt", "list.xml" };
            for (int type = 0; type < 3; type++)
            {
                string file = Path.Combine(Local, files[type]);
                int chosen = type;
                Respond(f => AnswerSaveDialog(f, file, chosen));
                Click(export);
                Assert.True(File.Exists(file), file);
            }

            string[] csv = File.ReadAllLines(Path.Combine(Local, "list.csv"));
            Assert.Equal("Key,Last Modified,ETag,Size,Storage Class,Owner", csv[0]);
            Assert.Equal(4, csv.Length);
            Assert.StartsWith("\"list/x, \"\"quoted\"\".txt\",", csv[1]);
            Assert.Contains(",5,\"", csv[1]);
            Assert.StartsWith("\"list/y.txt\",", csv[2]);
            Assert.Contains(",7,\"", csv[2]);
            Assert.StartsWith("\"list/deeper/\",", csv[3]);

            string[] text = File.ReadAllLines(Path.Combine(Local, "list.txt"));
            Assert.Equal("Key\tLast Modified\tETag\tSize\tStorage Class\tOwner", text[0]);
            Assert.Equal(new[] { "list/x, \"quoted\".txt", "list/y.txt", "list/deeper/" }, text.Skip(1).Select(l => l.Split('\t')[0]));
            Assert.Equal(new[] { "5", "7", "0" }, text.Skip(1).Select(l => l.Split('\t')[3]));

            var xml = new System.Xml.XmlDocument();
            xml.Load(Path.Combine(Local, "list.xml"));
            Assert.Equal("ListBucketResult", xml.DocumentElement.LocalName);
            var contents = xml.DocumentElement.ChildNodes.OfType<System.Xml.XmlElement>().ToArray();
            Assert.Equal(new[] { "list/x, \"quoted\".txt", "list/y.txt", "list/deeper/" }, contents.Select(c => c["Key"].InnerText));
            Assert.Equal("7", contents[1]["Size"].InnerText);
        }
        finally
        {
            Close(window);
        }
    }

    [Fact]
    public void DeleteFromTheListRemovesSelectedObjectsAndFoldersAndTheListShowsWhatIsLeft()
    {
        ConfigItem3 account = Bucket("obj-delete");
        TestHost.PutObject("obj-delete", "d/a.txt", "a");
        TestHost.PutObject("obj-delete", "d/b.txt", "b");
        TestHost.PutObject("obj-delete", "d/dir/c.txt", "c");
        TestHost.PutObject("obj-delete", "d/dir/more/e.txt", "e");
        TestHost.PutObject("obj-delete", "d/keep.txt", "k");
        for (int i = 0; i < 5; i++)
            TestHost.PutObject("obj-delete", "d/batch/" + i + ".txt", "batch " + i);
        TestHost.PutObject("obj-delete", "d/x.txt", "x");
        TestHost.PutObject("obj-delete", "d/y.txt", "y");
        MainForm2 window = OpenFolder("obj-delete", "d/");
        try
        {
            // Delete, answered Yes: one DELETE per object (the account does not use multi-object delete).
            Select(window, "d/a.txt", "d/b.txt", "d/dir/");
            int questions = 0;
            Respond(f => AnswerYes(f, ref questions));
            Click(Field<ToolStripMenuItem>(window, "CancelMenuItem"));
            Assert.Equal(1, questions);
            Assert.True(PumpUntil(() => Get("obj-delete/d/a.txt") == null && Get("obj-delete/d/b.txt") == null
                && Get("obj-delete/d/dir/c.txt") == null && Get("obj-delete/d/dir/more/e.txt") == null), "objects deleted");
            Assert.Equal("k", Get("obj-delete/d/keep.txt"));
            Assert.True(PumpUntil(() => ListedNames(window).OrderBy(n => n).SequenceEqual(new[] { "d/batch/", "d/keep.txt", "d/x.txt", "d/y.txt" })),
                "listed: " + string.Join(", ", ListedNames(window)));

            // An account with multi-object delete (ConfigItem3.isNullable, which no screen sets): the selected
            // objects go in one POST ?delete (StringCatalog), the objects below a folder in another.
            account.isNullable = true;
            Select(window, "d/x.txt", "d/y.txt", "d/batch/");
            Respond(f => AnswerYes(f, ref questions));
            Click(Field<ToolStripMenuItem>(window, "CancelMenuItem"));
            Assert.True(PumpUntil(() => Get("obj-delete/d/x.txt") == null && Get("obj-delete/d/y.txt") == null
                && Enumerable.Range(0, 5).All(i => Get("obj-delete/d/batch/" + i + ".txt") == null)), "objects deleted in batches");
            Assert.True(PumpUntil(() => ListedNames(window).SequenceEqual(new[] { "d/keep.txt" })),
                "listed: " + string.Join(", ", ListedNames(window)));
        }
        finally
        {
            account.isNullable = false;
            Close(window);
        }
    }

    [Fact]
    public void ObjectsDraggedOntoAFolderOfTheListOrABucketOfTheTreeAreCopiedAndWithShiftMoved()
    {
        Bucket("obj-drag");
        Put("/obj-drag-to");
        TestHost.PutObject("obj-drag", "a.txt", "a");
        TestHost.PutObject("obj-drag", "b.txt", "b");
        TestHost.PutObject("obj-drag", "sub/x.txt", "x");
        MainForm2 window = OpenBucket("obj-drag");
        try
        {
            ListView list = List(window);
            TreeView tree = Descendants(window).OfType<IconTreeView>().Single();
            Assert.True(PumpUntil(() => ListedNames(window).Contains("sub/")), "listed: " + string.Join(", ", ListedNames(window)));
            Func<string, Point> row = key =>
            {
                Rectangle bounds = list.Items.Cast<ListViewItem>().Single(r => ((Cookie)r.Tag).Name == key).Bounds;
                return list.PointToScreen(new Point(bounds.X + 10, bounds.Y + bounds.Height / 2));
            };

            // a.txt dragged onto the folder sub/: copied into it.
            Select(window, "a.txt");
            var drag = Drag(row("a.txt"), row("sub/"), false);
            Assert.True(PumpUntil(() => drag.IsCompleted && Get("obj-drag/sub/a.txt") == "a", 20), "copied into sub/");
            Assert.Equal("a", Get("obj-drag/a.txt"));

            // b.txt dragged with Shift onto the bucket obj-drag-to in the tree: moved there.
            Select(window, "b.txt");
            Rectangle node = Nodes(tree.Nodes).Single(n => n.Text == "obj-drag-to").Bounds;
            drag = Drag(row("b.txt"), tree.PointToScreen(new Point(node.X + node.Width / 2, node.Y + node.Height / 2)), true);
            Assert.True(PumpUntil(() => drag.IsCompleted && Get("obj-drag-to/b.txt") == "b" && Get("obj-drag/b.txt") == null, 20), "moved to obj-drag-to");
        }
        finally
        {
            Close(window);
        }
    }

    [Fact]
    public void EditHttpHeadersAddsChangesAndRemovesAHeaderOnTheSelectedObjectsKeepingTheirBodies()
    {
        Bucket("obj-headers");
        TestHost.PutObject("obj-headers", "h/a.txt", "a body");
        TestHost.PutObject("obj-headers", "h/b.txt", "b body");
        string[] both = { "h/a.txt", "h/b.txt" };
        MainForm2 window = OpenFolder("obj-headers", "h/");
        try
        {
            // Files > Edit HTTP Headers: the Headers tab with the first selected object's headers and Add.../Edit.../Delete.
            Select(window, both);
            Click(Field<AppMenuItem>(window, "RevertMenuItem"));
            FilesPage tab = Field<FilesPage>(window, "copyCommand");
            ListView rows = Field<ScaledListView>(tab, "listView");
            Assert.True(PumpUntil(() => rows.Items.Count > 0), "headers of h/a.txt");
            ToolStripItemCollection buttons = Field<ToolStrip>(tab, "toolStrip").Items;

            // Add..., answered in the header dialog: the header lands on both objects.
            Respond(f => AnswerHeaderDialog(f, "x-amz-meta-color", "blue"));
            Click(buttons[0]);
            Assert.True(PumpUntil(() => both.All(k => Head(k) == "blue"), 15), "added: " + string.Join(", ", both.Select(Head)));

            // Edit... of its row: the changed value on both; Delete of its row: gone from both; bodies kept.
            rows.Items.Cast<ListViewItem>().Single(r => r.Text == "x-amz-meta-color").Selected = true;
            Respond(f => AnswerHeaderDialog(f, "x-amz-meta-color", "green"));
            Click(buttons[1]);
            Assert.True(PumpUntil(() => both.All(k => Head(k) == "green"), 15), "changed: " + string.Join(", ", both.Select(Head)));
            rows.Items.Cast<ListViewItem>().Single(r => r.Text == "x-amz-meta-color").Selected = true;
            Click(buttons[2]);
            Assert.True(PumpUntil(() => both.All(k => Head(k) == null), 15), "removed: " + string.Join(", ", both.Select(Head)));
            Assert.Equal(new[] { "a body", "b body" }, both.Select(k => Get("obj-headers/" + k)));
        }
        finally
        {
            Close(window);
        }
    }

    [Fact]
    public void EditPermissionsListsEachGrantOfTheBucketAndOfTheSelectedObject()
    {
        Bucket("obj-acl");
        TestHost.PutObject("obj-acl", "a.txt", "a");
        string owner = "<Grant><Grantee xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:type=\"CanonicalUser\"><ID>123456789000</ID></Grantee><Permission>FULL_CONTROL</Permission></Grant>";
        string allUsers = "<Grant><Grantee xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:type=\"Group\"><URI>http://acs.amazonaws.com/groups/global/AllUsers</URI></Grantee><Permission>READ</Permission></Grant>";
        new WebClient().UploadString(TestHost.S3Endpoint + "/obj-acl/a.txt?acl", "PUT", "<AccessControlPolicy><AccessControlList>" + owner + allUsers + "</AccessControlList></AccessControlPolicy>");
        MainForm2 window = OpenBucket("obj-acl");
        try
        {
            // Buckets > Edit Permissions (ACL): the bucket's default ACL, the owner's full control; Files > Edit Permissions
            // (ACL) of the object: the ACL put above.
            ListView rows = Field<ScaledListView>(Field<ListTabPage>(window, "backupCommand"), "listView");
            Func<string> listed = () => string.Join("; ", rows.Items.Cast<ListViewItem>().Select(r => r.Text + " " + r.SubItems[1].Text));
            Click(Field<AppMenuItem>(window, "RulerMenuItem"));
            Assert.True(PumpUntil(() => listed() == "123456789000 FULL_CONTROL"), "bucket: " + listed());
            Assert.True(PumpUntil(() => ListedNames(window).Contains("a.txt")), "listed: " + string.Join(", ", ListedNames(window)));
            Select(window, "a.txt");
            Click(Field<AppMenuItem>(window, "StartMenuItem"));
            Assert.True(PumpUntil(() => listed() == "123456789000 FULL_CONTROL; All users READ"), "a.txt: " + listed());
        }
        finally
        {
            Close(window);
        }
    }

    // The Add/Edit HTTP Header dialog (CredentialsDialog): name and value typed, then OK.
    private static bool AnswerHeaderDialog(Form form, string name, string value)
    {
        if (!(form is CredentialsDialog)) return false;
        var editor = Field<EntryEditor>(form, "entryEditor");
        Field<TextBox>(editor, "nameTextBox").Text = name;
        Field<TextBox>(editor, "valueTextBox").Text = value;
        Pump();
        Field<ActionButton>(form, "okButton").PerformClick();
        return true;
    }

    // The x-amz-meta-color s3rver answers for an object of obj-headers, or null; "busy" while a copy rewrites it.
    private static string Head(string key) => TestHost.Header("obj-headers", key, "x-amz-meta-color");

    // The s3rver account made current (path-style addressing), and a new bucket in its region (links of a bucket
    // created without one can't be signed: the region is null).
    private static ConfigItem3 Bucket(string bucket)
    {
        ClientSession account = ClientSession.FromEndpoint("s3rver", TestHost.S3Endpoint, "S3RVER", "S3RVER");
        account.MinCount = 0;
        EntryStore.AddEntry(account);
        var create = new ItemSaver(bucket, account.PrimaryEntry.Key, new ViewOptions { ShowHeader = true, ShowFooter = true });
        Assert.True(WorkerPool.TryExecute(create), create.ErrorSummary);
        return EntryStore.Current;
    }

    private static bool AnswerYes(Form form, ref int count)
    {
        if (!form.GetType().Name.Contains("MessageBox")) return false;
        count++;
        form.DialogResult = DialogResult.Yes;
        form.Close();
        return true;
    }

    // Mono's save dialog: the file name box, the type list (in the filter's order) and Save.
    private static bool AnswerSaveDialog(Form form, string file, int type)
    {
        var boxes = Descendants(form).OfType<ComboBox>().ToArray();
        ComboBox types = boxes.FirstOrDefault(b => b.Text.StartsWith("CSV files"));
        if (types == null) return false;
        types.SelectedIndex = type;
        boxes.First(b => b != types && b.GetType().Name != "DirComboBox").Text = file;
        Descendants(form).OfType<Button>().Single(b => b.Text == "Save").PerformClick();
        return true;
    }

    // An object's body from s3rver (path "bucket/key" or a full link), or null when it has no such key.
    private static string Get(string pathOrLink)
    {
        string url = pathOrLink.StartsWith("http") ? pathOrLink
            : TestHost.S3Endpoint + "/" + Uri.EscapeDataString(pathOrLink).Replace("%2F", "/");
        try
        {
            using (var response = (HttpWebResponse)WebRequest.Create(url).GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
                return reader.ReadToEnd();
        }
        catch (WebException e) when (e.Response != null && ((HttpWebResponse)e.Response).StatusCode == HttpStatusCode.NotFound)
        {
            return null;
        }
    }
}
