using System;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Xunit;
using static TestUi;

// Browsing from the main window: buckets and folders opened from the tree and the file list, the "s3:" start argument,
// creating a bucket, the filters of the tree and of the file list.
public class BrowseJobTests
{
    static BrowseJobTests() { TestHost.Init(); }

    private static MainForm2 OpenWindow(NameValueEntry argument = null)
    {
        EntryStore.AddEntry(ClientSession.FromEndpoint("s3rver", TestHost.S3Endpoint, "S3RVER", "S3RVER"));
        var window = new MainForm2(argument);
        window.Show();
        Assert.True(PumpUntil(() => Tree(window).Nodes.Count > 0), "no buckets in the tree");
        return window;
    }

    private static void CloseWindow(MainForm2 window)
    {
        window.Dispose();
        DetachStaticHandlers(window);
    }

    private static IconTreeView Tree(MainForm2 window) => Field<IconTreeView>(window, "fileSettings");

    private static ListView List(MainForm2 window) => Field<ListView>(Field<DocumentService>(window, "documentService"), "listView");

    private static string[] Shown(MainForm2 window) => List(window).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();

    private static bool Shows(MainForm2 window, params string[] names)
    {
        return names.SequenceEqual(Shown(window).OrderBy(n => n, StringComparer.Ordinal));
    }

    private static void Activate(MainForm2 window, string name)
    {
        ListView list = List(window);
        foreach (ListViewItem item in list.Items) item.Selected = item.Text == name;
        Call(list, "OnItemActivate", EventArgs.Empty);
    }

    [Fact]
    public void BucketAndFolderOpenFromTheTreeAndTheListGoUpAndRefresh()
    {
        Put("/a-browse-first");
        Put("/browse-bucket");
        TestHost.PutObject("browse-bucket", "top.txt", "top");
        TestHost.PutObject("browse-bucket", "dir/inner.txt", "inner");
        TestHost.PutObject("browse-bucket", "dir/sub/deep.txt", "deep");
        MainForm2 window = OpenWindow();
        try
        {
            IconTreeView tree = Tree(window);
            tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "browse-bucket");
            Assert.True(PumpUntil(() => Shows(window, "dir/", "top.txt")), "bucket: " + string.Join(", ", Shown(window)));
            Assert.Equal("browse-bucket", SessionState.Path);
            Assert.EndsWith(" - s3rver - browse-bucket", window.Text);

            Activate(window, "dir/");
            Assert.True(PumpUntil(() => Shows(window, "inner.txt", "sub/")), "folder: " + string.Join(", ", Shown(window)));
            Assert.Equal("dir/", SessionState.Title);

            Activate(window, "sub/");
            Assert.True(PumpUntil(() => Shows(window, "deep.txt")), "subfolder: " + string.Join(", ", Shown(window)));

            var footer = Field<FooterPanelControl>(window, "footerPanel");
            Field<ToolStripButton>(footer, "upButton").PerformClick();
            Assert.True(PumpUntil(() => Shows(window, "inner.txt", "sub/")), "up: " + string.Join(", ", Shown(window)));

            TestHost.PutObject("browse-bucket", "dir/added.txt", "added");
            Field<ToolStripButton>(footer, "refreshButton").PerformClick();
            Assert.True(PumpUntil(() => Shows(window, "added.txt", "inner.txt", "sub/")), "refresh: " + string.Join(", ", Shown(window)));

            Field<ToolStripButton>(footer, "upButton").PerformClick();
            Assert.True(PumpUntil(() => Shows(window, "dir/", "top.txt")), "up to the bucket: " + string.Join(", ", Shown(window)));

            // the tree's Refresh reloads the bucket list and opens the bucket that was open
            Put("/browse-bucket-new");
            Click(Field<ToolStripItem>(window, "ShowBarsMenuItem"));
            Assert.True(PumpUntil(() => tree.Nodes.ContainsKey("browse-bucket-new") && Shows(window, "dir/", "top.txt")),
                "after the refresh: " + tree.SelectedNode?.Text + ": " + string.Join(", ", Shown(window)));
            Assert.Equal("browse-bucket", tree.SelectedNode.Text);
        }
        finally
        {
            CloseWindow(window);
        }
    }

    [Fact]
    public void StartArgumentOpensTheWindowAtItsFolderAndASecondStartHandsItsArgumentOver()
    {
        Put("/start-bucket");
        TestHost.PutObject("start-bucket", "my photos/2024/a.jpg", "a");
        TestHost.PutObject("start-bucket", "my photos/b.jpg", "b");
        TestHost.PutObject("start-bucket", "other.txt", "o");

        MainForm2 window = OpenWindow(StartArgument("s3:start-bucket/my%20photos/"));
        try
        {
            Assert.True(PumpUntil(() => Shows(window, "2024/", "b.jpg")), "start folder: " + string.Join(", ", Shown(window)));
            Assert.Equal("start-bucket", Tree(window).SelectedNode.Text);

            // a second start writes its argument for the first one and posts the activation message
            SingleInstance.SignalFirstInstance(StartArgument("s3:start-bucket/my photos/2024/").FullText);
            var message = Message.Create(window.Handle, SingleInstance.ActivationMessage, IntPtr.Zero, IntPtr.Zero);
            Call(window, "WndProc", message);
            Assert.True(PumpUntil(() => Shows(window, "a.jpg")), "second start: " + string.Join(", ", Shown(window)));
            Assert.Equal("my photos/2024/", SessionState.Title);
        }
        finally
        {
            CloseWindow(window);
        }
    }

    // The "s3:" argument as Program.Main reads it from the command line.
    private static NameValueEntry StartArgument(string argument)
    {
        return (NameValueEntry)typeof(MainForm2).Assembly.GetType("Program")
            .GetMethod("GetArgsBrowserArgument", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
            .Invoke(null, new object[] { new[] { argument } });
    }

    [Fact]
    public void AddBucketDialogRefusesABadNameThenCreatesTheBucketAndTheTreeShowsIt()
    {
        Put("/add-bucket-first");
        MainForm2 window = OpenWindow();
        string refusal = null;
        bool keptOpen = false;
        responderErrors.Clear();
        try
        {
            Respond(f =>
            {
                var dialog = f as cylelin.ui.ConnectionForm;
                if (dialog == null) return false;
                var name = Field<TextBox>(dialog, "nameTextBox");
                var ok = Field<Button>(dialog, "okButton");
                name.Text = "Bad_Bucket";
                ok.PerformClick();
                Pump();
                var error = Field<Control>(dialog, "errorLabel");
                refusal = error.Visible ? error.Text : null;
                keptOpen = dialog.Visible;
                name.Text = "made-in-dialog";
                CloseAfter(dialog, 10);
                ok.PerformClick();
                return true;
            });
            Click(Field<ToolStripButton>(Field<HeaderPanelControl>(window, "headerPanel"), "addButton"));

            Assert.True(keptOpen);
            Assert.StartsWith("Bucket name can consist only of lowercase letters", refusal);
            Assert.Equal(HttpStatusCode.OK, Head("/made-in-dialog"));
            Assert.Equal(HttpStatusCode.NotFound, Head("/Bad_Bucket"));
            Assert.True(PumpUntil(() => Tree(window).Nodes.ContainsKey("made-in-dialog")), "the tree was not refreshed");
        }
        finally
        {
            CloseWindow(window);
        }
    }

    [Fact]
    public void FileListAndBucketTreeFiltersChangeWhatIsShownAndAreKeptInTheirHistory()
    {
        Put("/filter-bucket");
        foreach (string key in new[] { "a.txt", "b.log", "c.txt", "logs/x.txt" })
            TestHost.PutObject("filter-bucket", key, key);
        responderErrors.Clear();
        MainForm2 window = OpenWindow();
        try
        {
            IconTreeView tree = Tree(window);
            tree.SelectedNode = tree.Nodes["filter-bucket"];
            Assert.True(PumpUntil(() => Shows(window, "a.txt", "b.log", "c.txt", "logs/")), "bucket: " + string.Join(", ", Shown(window)));

            // the file list's filter (footer Filter button): objects are filtered, folders stay
            var footer = Field<FooterPanelControl>(window, "footerPanel");
            ToolStripButton filterButton = Field<ToolStripButton>(footer, "filterButton");
            Respond(f => ApplyPattern(f, "*.txt"));
            Click(filterButton);
            Assert.True(Shows(window, "a.txt", "c.txt", "logs/"), "filtered: " + string.Join(", ", Shown(window)));
            Assert.True(filterButton.Checked);

            // the next time the dialog opens, the filter is in its history menu; cleared and applied, every object shows again
            string[] history = null;
            Respond(f =>
            {
                if (!(f is EntryFilterDialog dialog)) return false;
                history = Field<ToolStripDropDownButton>(dialog, "btnMenu").DropDownItems.Cast<ToolStripItem>().Select(i => i.Text).ToArray();
                Field<ToolStripButton>(dialog, "btnClear").PerformClick();
                Field<ToolStripButton>(dialog, "btnOk").PerformClick();
                return true;
            });
            Click(filterButton);
            Assert.Equal("*.txt", history[0]);
            Assert.True(Shows(window, "a.txt", "b.log", "c.txt", "logs/"), "after clear: " + string.Join(", ", Shown(window)));
            Assert.False(filterButton.Checked);

            // the bucket tree's filter (header Filter button): only matching buckets stay, the presets menu offers it
            var header = Field<HeaderPanelControl>(window, "headerPanel");
            int all = tree.Nodes.Count;
            Respond(f => ApplyPattern(f, "filter-*"));
            Call(header, "OnEditFilter", null, EventArgs.Empty);
            Assert.True(responderErrors.Count == 0, string.Join("\n", responderErrors));
            Assert.Equal(new[] { "filter-bucket" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal("1 / " + all, Field<ToolStripLabel>(header, "countLabel").Text);

            Call(header, "OnFilterOpening", null, EventArgs.Empty);
            ToolStripItem[] presets = header.ew_.Cast<ToolStripItem>().ToArray();
            Assert.True(((ToolStripMenuItem)presets[0]).Checked);
            Assert.Equal("filter-*", presets[0].Text);
            presets.Single(i => i.Text == ResourceStrings.GetString(59207)).PerformClick();
            Pump();
            Assert.Equal(all, tree.Nodes.Count);
        }
        finally
        {
            CloseWindow(window);
        }
    }

    // Fills the first condition of the filter dialog with a name pattern and applies it.
    private static bool ApplyPattern(Form form, string pattern)
    {
        if (!(form is EntryFilterDialog dialog)) return false;
        FilterEntryControl entry = Field<FlowLayoutPanel>(dialog, "flpChildControls").Controls.OfType<FilterEntryControl>().First();
        Field<TextBox>(entry, "txtText").Text = pattern;
        Field<ToolStripButton>(dialog, "btnOk").PerformClick();
        return true;
    }

    // A dialog left to a request's answer is closed after some seconds at the latest, so that no test can hang on it.
    private static void CloseAfter(Form form, int seconds)
    {
        var timer = new Timer { Interval = seconds * 1000 };
        timer.Tick += (s, e) =>
        {
            timer.Stop();
            timer.Dispose();
            if (!form.IsDisposed && form.Visible)
            {
                responderErrors.Add(form.GetType().Name + " still open after " + seconds + " s");
                form.Close();
            }
        };
        timer.Start();
    }

    private static HttpStatusCode Head(string path)
    {
        var request = (HttpWebRequest)WebRequest.Create(TestHost.S3Endpoint + path);
        request.Method = "HEAD";
        try
        {
            using (var response = (HttpWebResponse)request.GetResponse()) return response.StatusCode;
        }
        catch (WebException error) when (error.Response is HttpWebResponse response)
        {
            return response.StatusCode;
        }
    }
}
