using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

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

    // ---- helpers: UI pumping, the modal-dialog responder, private members of the forms ----

    private static void Put(string path)
    {
        var request = (HttpWebRequest)WebRequest.Create(TestHost.S3Endpoint + path);
        request.Method = "PUT";
        request.ContentLength = 0;
        request.GetResponse().Close();
    }

    private static void Pump()
    {
        for (int i = 0; i < 20; i++) Application.DoEvents();
    }

    private static bool PumpUntil(Func<bool> done, int seconds = 10)
    {
        DateTime end = DateTime.UtcNow.AddSeconds(seconds);
        while (!done())
        {
            if (DateTime.UtcNow > end) return false;
            Application.DoEvents();
            System.Threading.Thread.Sleep(20);
        }
        return true;
    }

    // Answers the next modal dialog (the handler returns true once it has dealt with a form); a handler that fails,
    // or a dialog still open after 10 s, closes the dialogs opened since so that a test can never hang on one.
    private static readonly List<string> responderErrors = new List<string>();

    private static void Respond(Func<Form, bool> handler)
    {
        var timer = new Timer { Interval = 100 };
        Form[] before = Application.OpenForms.Cast<Form>().ToArray();
        DateTime end = DateTime.UtcNow.AddSeconds(10);
        timer.Tick += (s, e) =>
        {
            try
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Reverse().ToArray())
                {
                    if (form.Visible && handler(form)) { timer.Stop(); timer.Dispose(); return; }
                }
                if (DateTime.UtcNow < end) return;
                responderErrors.Add("no dialog answered within 10 s");
            }
            catch (Exception error)
            {
                responderErrors.Add(error.ToString());
            }
            timer.Stop();
            timer.Dispose();
            foreach (Form form in Application.OpenForms.Cast<Form>().Except(before).ToArray()) form.Close();
        };
        timer.Start();
    }

    private static void Click(ToolStripItem item)
    {
        item.PerformClick();
        Pump();
        Assert.True(responderErrors.Count == 0, string.Join("\n", responderErrors));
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

    private static bool CloseMessageBox(Form form, ref int count)
    {
        if (!form.GetType().Name.Contains("MessageBox")) return false;
        count++;
        form.DialogResult = DialogResult.No;
        form.Close();
        return true;
    }

    private static T Field<T>(object owner, string name)
    {
        for (Type type = owner.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            if (field != null) return (T)field.GetValue(owner);
        }
        throw new MissingFieldException(owner.GetType().Name, name);
    }

    private static void Call(object owner, string name, params object[] args)
    {
        owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
        Pump();
    }

    private static IEnumerable<Control> Descendants(Control parent)
    {
        foreach (Control child in parent.Controls)
        {
            yield return child;
            foreach (Control grandChild in Descendants(child)) yield return grandChild;
        }
    }

    private static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
    {
        foreach (TreeNode node in nodes)
        {
            yield return node;
            foreach (TreeNode child in Nodes(node.Nodes)) yield return child;
        }
    }

    // The main window stays subscribed to the program's static events for the life of the process; a test's window
    // is taken off them once it is closed.
    private static void DetachStaticHandlers(object target)
    {
        foreach (Type type in new[] { typeof(EntryStore), typeof(Refresher), typeof(ExportCommands), typeof(RuleChecker),
            typeof(DelegatingResolver), typeof(BaseRequest), typeof(ConfigItem3), typeof(EntryDetails) })
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => typeof(Delegate).IsAssignableFrom(f.FieldType)))
            {
                var value = (Delegate)field.GetValue(null);
                if (value == null) continue;
                foreach (Delegate handler in value.GetInvocationList().Where(d => d.Target == target))
                    value = Delegate.Remove(value, handler);
                field.SetValue(null, value);
            }
        }
    }
}
