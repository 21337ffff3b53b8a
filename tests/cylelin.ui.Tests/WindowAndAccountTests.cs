using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static TestUi;

// The main window and the account screens, shown under Xvfb and driven as a user would (the dialogs they open modally
// are answered by a timer on the same thread, so none stays open).
public class WindowAndAccountTests
{
    static WindowAndAccountTests() { TestHost.Init(); }

    [Fact]
    public void MainWindowBuildsAndListsTheAccountsBuckets()
    {
        Put("/window-bucket");
        EntryStore.AddEntry(ClientSession.FromEndpoint("s3rver", TestHost.S3Endpoint, "S3RVER", "S3RVER"));

        var window = new MainForm2(null);
        try
        {
            Assert.True(window.MainMenuStrip.Items.Count >= 5);
            Assert.Equal(8, Descendants(window).OfType<TabControl>().Single().TabPages.Count);
            var tree = Descendants(window).OfType<IconTreeView>().Single();

            window.Show();   // OnShown -> TrySaveSettings -> RequestRefresh -> ResetSession -> DataLoadJob -> RefreshPages
            Assert.True(PumpUntil(() => Nodes(tree.Nodes).Any(n => n.Text == "window-bucket")),
                "buckets in the tree: " + string.Join(", ", Nodes(tree.Nodes).Select(n => n.Text)));
            Assert.Contains("s3rver", window.Text);
        }
        finally
        {
            // Dispose closes the window without its FormClosing exit routine (SyncProgressForm stops every transfer
            // queue of the process: that belongs to the end of the program, not to one test).
            window.Dispose();
            DetachStaticHandlers(window);
        }
    }

    [Fact]
    public void AccountManagerAddsS3CompatibleAccountsUpToTheLicenceLimitAndImportsFiles()
    {
        EntryStore.SaveEntries(new ConfigItem3[0]);
        string endpoint = new Uri(TestHost.S3Endpoint).Authority;
        bool emptyNameRefused = false;
        responderErrors.Clear();
        int prompts = 0;
        var manager = new BookmarkBrowser(false);
        try
        {
            manager.Show();
            Pump();
            Respond(f => FillEditor(f, "first", endpoint, ok => emptyNameRefused = !ok));
            Click(Field<ToolStripButton>(manager, "addButton"));
            Respond(f => FillEditor(f, "second", endpoint, null));
            Click(Field<ToolStripButton>(manager, "addButton"));
            Assert.Equal(2, Field<ListView>(manager, "entryListView").Items.Count);
            Assert.True(emptyNameRefused);

            Respond(f => CloseMessageBox(f, ref prompts));
            Click(Field<ToolStripButton>(manager, "addButton"));   // third account: the upgrade prompt, nothing added
            Assert.Equal(1, prompts);
            Assert.Equal(2, Field<List<ConfigItem3>>(manager, "entries").Count);

            Click(Field<ToolStripButton>(manager, "saveButton"));
        }
        finally
        {
            manager.Close();
            manager.Dispose();
        }

        EntryStore.Reload();
        var saved = EntryStore.Entries.OfType<ClientSession>().ToArray();
        Assert.Equal(new[] { "first", "second" }, saved.Select(e => e.Label));
        Put("/account-bucket");
        var list = new DataLoadJob { session = saved[0] };
        Assert.True(WorkerPool.TryExecute(list), list.ErrorSummary);
        Assert.Contains(list.Data.Entries, e => e.Note == "account-bucket");

        // import by dropping files: INI sections with keys become accounts, the XML export's accounts come back, the limit holds
        string ini = Path.Combine(TestHost.SettingsFolder, "credentials.ini");
        File.WriteAllText(ini, "[alpha]\naws_access_key_id = A1\naws_secret_access_key = S1\n[no-secret]\naws_access_key_id = A2\n");
        string xml = Path.Combine(TestHost.SettingsFolder, "accounts.xml");
        File.WriteAllText(xml, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<Accounts>" + saved[1].ToXml() + "</Accounts>");
        var importer = new BookmarkBrowser(false);
        try
        {
            importer.Show();
            Pump();
            foreach (ListViewItem item in Field<ListView>(importer, "entryListView").Items) item.Selected = true;
            Click(Field<ToolStripButton>(importer, "deleteButton"));
            var entries = Field<List<ConfigItem3>>(importer, "entries");
            Assert.Empty(entries);

            Call(importer, "ImportDroppedFiles", new DataObject(DataFormats.FileDrop, new[] { ini, xml }));
            Assert.Equal(new[] { "alpha", "second" }, entries.Select(e => e.Label));
            Assert.Equal("S1", entries[0].Filter);
            Assert.Equal(saved[1].Unit, ((ClientSession)entries[1]).Unit);

            Respond(f => CloseMessageBox(f, ref prompts));
            Call(importer, "ImportDroppedFiles", new DataObject(DataFormats.FileDrop, new[] { ini }));
            Assert.True(responderErrors.Count == 0, string.Join("\n", responderErrors));
            Assert.Equal(2, prompts);
            Assert.Equal(2, entries.Count);
        }
        finally
        {
            importer.Close();
            importer.Dispose();
        }
    }

    private static bool FillEditor(Form form, string label, string endpoint, Action<bool> emptyNameOk)
    {
        var editor = form as EntryEditorForm;
        if (editor == null) return false;
        Field<ComboBox>(editor, "typeComboBox").Text = "S3 Compatible Storage";
        Pump();
        var panel = Field<LoginPanelBase[]>(editor, "panels").Single(p => p.Visible);
        var login = Field<LoginPanel>(panel, "loginPanel");
        login.UserName = "S3RVER";
        login.Password = "S3RVER";
        Field<TextBox>(panel, "endpointTextBox").Text = endpoint;
        Field<CheckBox>(panel, "httpsCheckBox").Checked = false;
        var name = Field<TextBox>(editor, "labelTextBox");
        var ok = Field<Button>(editor, "okButton");
        name.Text = "";
        Pump();
        emptyNameOk?.Invoke(ok.Enabled);
        name.Text = label;
        Pump();
        ok.PerformClick();
        return true;
    }
}
