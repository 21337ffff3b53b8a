using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static TestUi;

// The account jobs beyond adding: edit and file accounts in the manager, switch accounts from the main window's
// account menu, export and import back, and the program password that keeps the secrets encrypted on disk.
public class AccountJobTests
{
    static AccountJobTests() { TestHost.Init(); }

    private static ClientSession Account(string title, string secret)
    {
        return ClientSession.FromEndpoint(title, TestHost.S3Endpoint, "S3RVER", secret);
    }

    [Fact]
    public void ManagerEditsAnAccountAndMovesItIntoANewFolder()
    {
        ClientSession account = Account("edit-me", "WRONG");
        account.MaxCount = 2;   // s3rver checks signature version 2; the edit keeps it
        EntryStore.SaveEntries(new ConfigItem3[] { account });
        responderErrors.Clear();
        string keyShown = null;
        var manager = new BookmarkBrowser(false);
        try
        {
            manager.Show();
            Pump();
            var list = Field<ListView>(manager, "entryListView");
            list.Items.Cast<ListViewItem>().OfType<ObjectItem>().Single().Selected = true;
            Pump();
            Respond(f =>
            {
                var editor = f as EntryEditorForm;
                if (editor == null) return false;
                var panel = Field<LoginPanelBase[]>(editor, "panels").Single(p => p.Visible);
                var login = Field<LoginPanel>(panel, "loginPanel");
                keyShown = login.Password;
                login.Password = "S3RVER";
                Field<TextBox>(editor, "labelTextBox").Text = "edited";
                Pump();
                Field<Button>(editor, "okButton").PerformClick();
                return true;
            });
            Click(Field<ToolStripButton>(manager, "editButton"));
            Assert.Equal("WRONG", keyShown);
            Assert.Equal("edited", list.Items.Cast<ListViewItem>().OfType<ObjectItem>().Single().Text);

            Respond(f =>
            {
                if (!(f is ObjectKeyDialog)) return false;
                Field<TextBox>(f, "nameTextBox").Text = "team";
                Pump();
                Field<ActionButton>(f, "okButton").PerformClick();
                return true;
            });
            Click(Field<ToolStripMenuItem>(manager, "newEntryMenuItem"));
            Assert.Contains(list.Items.Cast<ListViewItem>(), i => i is PrefixItem && i.Text == "team");

            // moved by dragging it onto the folder (the "Move to folder" dialog's tree has no selection under Mono once closed)
            list.Items.Cast<ListViewItem>().OfType<ObjectItem>().Single().Selected = true;
            Pump();
            Rectangle target = list.Items.Cast<ListViewItem>().OfType<PrefixItem>().Single().Bounds;
            Point drop = list.PointToScreen(new Point(target.X + 5, target.Y + target.Height / 2));
            typeof(BookmarkBrowser).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(object), typeof(DragEventArgs) }, null)
                .Invoke(manager, new object[] { list, new DragEventArgs(new DataObject("BookmarkBrowser.DragItems"), 0, drop.X, drop.Y, DragDropEffects.Move, DragDropEffects.Move) });
            Pump();
            Assert.Empty(list.Items.Cast<ListViewItem>().OfType<ObjectItem>());

            Click(Field<ToolStripButton>(manager, "saveButton"));
        }
        finally
        {
            manager.Close();
            manager.Dispose();
            ItemCache.Items = new TextValue[0];   // the manager's saved folders: none left for the other tests
        }

        EntryStore.Reload();
        ConfigItem3 saved = EntryStore.FindEntry("edit-me");
        Assert.Equal("edited", saved.Label);
        Assert.Equal("team/", saved.Notes);
        var listing = new DataLoadJob { session = saved };
        Assert.True(WorkerPool.TryExecute(listing), listing.ErrorSummary);   // signed with the edited secret
    }

    [Fact]
    public void AccountMenuSwitchesToTheOtherAccountAndListsItsBuckets()
    {
        Put("/switch-bucket");
        ClientSession wrong = Account("wrong-key", "WRONG"), right = Account("right-key", "S3RVER");
        right.Notes = "team/";
        wrong.MaxCount = 2;   // s3rver checks signature version 2
        EntryStore.SaveEntries(new ConfigItem3[] { wrong, right });
        EntryStore.Current = wrong;

        var window = new MainForm2(null);
        try
        {
            var tree = Descendants(window).OfType<IconTreeView>().Single();
            window.Show();
            Assert.True(PumpUntil(() => Field<DataLoadJob>(window, "pendingTask") == null));
            Assert.DoesNotContain(Nodes(tree.Nodes), n => n.Text == "switch-bucket");   // the wrong key: S3's error, shown
            Assert.Contains("SignatureDoesNotMatch", Field<Label>(Field<object>(window, "documentService"), "messageLabel").Text);

            // accounts in a folder sit in a submenu; each account has Ctrl+Alt+<its number>
            var menu = Field<AppMenuItem>(window, "rootMenu");
            var items = MenuItems(menu).Where(i => i.Tag is ConfigItem3).ToArray();
            Assert.Equal(new[] { "right-key", "wrong-key" }, items.Select(i => i.Text).OrderBy(t => t));
            ToolStripMenuItem switchItem = items.Single(i => i.Text == "right-key");
            Assert.Equal("team", switchItem.OwnerItem.Text);
            Assert.Equal(Keys.Control | Keys.Alt | Keys.D1, switchItem.ShortcutKeys);
            Assert.True(items.Single(i => i.Text == "wrong-key").Checked);

            Click(switchItem);
            Assert.True(PumpUntil(() => Nodes(tree.Nodes).Any(n => n.Text == "switch-bucket")),
                "tree after the switch: " + string.Join(", ", Nodes(tree.Nodes).Select(n => n.Text)));
            Assert.Equal("right-key", EntryStore.Current.Title);
            Assert.Contains("right-key", window.Text);
            Assert.True(MenuItems(menu).Single(i => i.Text == "right-key").Checked);
        }
        finally
        {
            window.Dispose();
            DetachStaticHandlers(window);
        }
    }

    [Fact]
    public void ExportedAccountsComeBackThroughTheImport()
    {
        ClientSession account = Account("exported", "S3RVER");
        account.Label = "Exported";
        EntryStore.SaveEntries(new ConfigItem3[] { account });
        string xml = Path.Combine(TestHost.SettingsFolder, "export.xml"), text = Path.Combine(TestHost.SettingsFolder, "export.txt");
        var manager = new BookmarkBrowser(false);
        try
        {
            manager.Show();
            Pump();
            var list = Field<ListView>(manager, "entryListView");
            list.Items.Cast<ListViewItem>().OfType<ObjectItem>().Single().Selected = true;
            Pump();
            Assert.True(Field<ToolStripMenuItem>(manager, "exportMenuItem").Enabled);

            // what ExportSelected writes for the dialog's two file types (XML: filter index 1, text: 2)
            var selected = (ConfigItem3[])typeof(BookmarkBrowser).GetProperty("SelectedEntries", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(manager);
            File.WriteAllText(xml, (string)Static("FormatAsXml", new object[] { selected }));
            File.WriteAllText(text, (string)Static("FormatAsText", new object[] { selected }));
            Assert.Contains("aws_secret_access_key = S3RVER", File.ReadAllText(text));

            var entries = Field<List<ConfigItem3>>(manager, "entries");
            Call(manager, "ImportDroppedFiles", new DataObject(DataFormats.FileDrop, new[] { xml }));
            Assert.Equal(2, entries.Count);
            var back = (ClientSession)entries[1];
            Assert.NotEqual("exported", back.Title);   // the name is taken: the import gives it a new one
            Assert.Equal(new object[] { "Exported", "S3RVER", "S3RVER", account.Unit },
                new object[] { back.Label, back.Pattern, back.Filter, back.Unit });

            list.Items.Cast<ListViewItem>().OfType<ObjectItem>().Last().Selected = true;
            Pump();
            Click(Field<ToolStripButton>(manager, "deleteButton"));
            Call(manager, "ImportDroppedFiles", new DataObject(DataFormats.FileDrop, new[] { text }));
            Assert.Equal(2, entries.Count);
            Assert.Equal(new[] { "Exported", "S3RVER", "S3RVER" }, new[] { entries[1].Label, entries[1].Pattern, entries[1].Filter });
        }
        finally
        {
            manager.Close();
            manager.Dispose();
        }
    }

    [Fact]
    public void ProgramPasswordUnlocksEncryptedSecretsAtStartAndTheyAreSavedEncrypted()
    {
        ClientSession account = Account("locked", "S3RVER");
        EntryStore.AddEntry(account);   // the current account, as at the end of the last run
        string sealedXml = account.ToXml().Replace("<SecretAccessKey>S3RVER</SecretAccessKey>",
            "<SecretAccessKey>encrypted:" + AesHmacCipher.Encrypt("S3RVER", "program password") + "</SecretAccessKey>");
        File.WriteAllText(EntryStore.FilePath, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<Accounts current=\"locked\">" + sealedXml + "</Accounts>");
        Put("/locked-bucket");
        EntryStore.Password = null;
        EntryStore.Reload();
        Assert.True(EntryStore.Current.IsUnset);

        responderErrors.Clear();
        var typed = new Queue<string>(new[] { "not it", "program password" });
        var errors = new List<string>();
        var window = new MainForm2(null);
        try
        {
            // the start asks for the password (again after a wrong one, saying so), then lists the account's buckets
            Respond(f =>
            {
                if (!(f is PasswordPromptForm)) return false;
                var error = Field<TextLabel>(f, "errorLabel");
                errors.Add(error.Visible ? error.Text : null);
                Field<TextBox>(f, "passwordTextBox").Text = typed.Dequeue();
                Field<ActionButton>(f, "okButton").PerformClick();
                return typed.Count == 0;
            });
            window.Show();
            var tree = Descendants(window).OfType<IconTreeView>().Single();
            Assert.True(PumpUntil(() => Nodes(tree.Nodes).Any(n => n.Text == "locked-bucket")), string.Join("\n", responderErrors));
            Assert.Equal(new[] { null, "The password is incorrect." }, errors);

            EntryStore.SaveEntries(EntryStore.Entries);   // what the account manager's save does
            string file = File.ReadAllText(EntryStore.FilePath);
            Assert.DoesNotContain("<SecretAccessKey>S3RVER", file);
            Assert.Contains("<SecretAccessKey>encrypted:", file);

            EntryStore.Password = null;   // a restart: locked until the password is given
            EntryStore.Reload();
            Assert.Null(EntryStore.Current.Filter);
            Assert.False(EntryStore.Current.Validate(true));
        }
        finally
        {
            window.Dispose();
            DetachStaticHandlers(window);
            EntryStore.Password = null;
            EntryStore.SaveEntries(new ConfigItem3[0]);
        }
    }

    private static IEnumerable<ToolStripMenuItem> MenuItems(ToolStripMenuItem menu)
    {
        foreach (ToolStripMenuItem item in menu.DropDownItems.OfType<ToolStripMenuItem>())
        {
            yield return item;
            foreach (ToolStripMenuItem child in MenuItems(item)) yield return child;
        }
    }

    private static object Static(string name, params object[] args)
    {
        return typeof(BookmarkBrowser).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
    }
}
