using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static TestUi;

// The compare/sync tab's advanced filters: set through its "Filters" link (TrackListForm, ListEditorForm,
// FilterEditorForm), exported and imported as JSON, and the rules by which they leave nodes out of a compare.
public class AdvancedFilterTests
{
    static AdvancedFilterTests() { TestHost.Init(); }

    private static T Get<T>(BrowserTabPage page, string name) => Field<T>(page, name);

    private static EventHandler<NodeEventArgs> Handler(BrowserTabPage page, string name)
    {
        MethodInfo method = typeof(BrowserTabPage).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance);
        return (EventHandler<NodeEventArgs>)Delegate.CreateDelegate(typeof(EventHandler<NodeEventArgs>), page, method);
    }

    // The Compare button's chain (Start2, StartSync, StartInitialization) one step after the other: both sides are
    // read, the filters mark what they leave out, the comparison fills the tab's groups through its own handlers.
    private static void Compare(BrowserTabPage page, ServerEntry entry)
    {
        Assert.True((bool)typeof(BrowserTabPage).GetMethod("ValidateAndLoad", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, null));
        var first = Get<BaseRequest>(page, "firstTask");
        var second = Get<BaseRequest>(page, "secondTask");
        Assert.True(WorkerPool.TryExecute(first), first.ErrorSummary);
        Assert.True(WorkerPool.TryExecute(second), second.ErrorSummary);
        var differ = Get<NodeDiffer>(page, "differ");
        Assert.True(differ.pq_, "the filters set were not taken into the comparison");
        var filters = new SyncOperation(Get<TreeNode2>(page, "leftRoot"), Get<TreeNode2>(page, "rightRoot"), entry.Options, differ) { session = entry.GetLocation() };
        Assert.True(WorkerPool.TryExecute(filters), filters.ErrorSummary);
        var init = new InitOperation(Get<TreeNode2>(page, "leftRoot"), Get<TreeNode2>(page, "rightRoot"), entry.Options)
        {
            session = entry.GetLocation(),
            kl = Handler(page, "HandleLeftNodeClicked"),
            km = Handler(page, "HandleRightNodeClicked"),
            kn = Handler(page, "ExpandNodes")
        };
        Assert.True(WorkerPool.TryExecute(init), init.ErrorSummary);
    }

    // Runs an action on a modal dialog once its own message loop runs, so that the action may open dialogs in turn;
    // a dialog the action left open is closed and reported.
    private static bool Later(Form form, Action action)
    {
        form.BeginInvoke(new Action(() =>
        {
            try { action(); }
            catch (Exception error) { responderErrors.Add(error.ToString()); }
            if (!form.IsDisposed && form.Visible)
            {
                responderErrors.Add(form.GetType().Name + " was left open");
                form.Close();
            }
        }));
        return true;
    }

    // Answers FilterEditorForm: what to test (NameTable), the comparison by its words, the value typed in its editor.
    private static void RespondCondition(string kind, string comparison, string value)
    {
        Respond(f =>
        {
            if (!(f is FilterEditorForm editor)) return false;
            var kinds = Field<ComboBox>(editor, "cmbKind");
            kinds.SelectedIndex = kinds.Items.IndexOf(kind);
            var comparisons = Field<ComboBox>(editor, "cmbComparison");
            comparisons.SelectedIndex = comparisons.Items.IndexOf(comparison);
            Field<FilterBase>(editor, "editor").Control.Text = value;
            return Later(editor, () => Field<Button>(editor, "btnSave").PerformClick());
        });
    }

    [Fact]
    public void FilterSetThroughTheTabsFiltersLinkLeavesMatchingFilesOutOfCompareAndSync()
    {
        EntryStore.AddEntry(ClientSession.FromEndpoint("s3rver", TestHost.S3Endpoint, "S3RVER", "S3RVER"));
        Put("/filtered");
        string local = Path.Combine(TestHost.SettingsFolder, "filter-local");
        Directory.CreateDirectory(Path.Combine(local, "logs"));
        File.WriteAllText(Path.Combine(local, "keep.txt"), "keep");
        File.WriteAllText(Path.Combine(local, "skip.log"), "skip");
        File.WriteAllText(Path.Combine(local, "logs", "inner.txt"), "inner");
        responderErrors.Clear();

        var entry = new ServerEntry { Endpoint = "s3rver", Primary = local, Secondary = "s3:filtered/dir/" };
        using (var page = new BrowserTabPage(entry))
        {
            // Filters > Insert > (name, Add condition: Name matches *.LOG; Add condition: Path matches logs*, Any) > Save
            Respond(f =>
            {
                if (!(f is TrackListForm list)) return false;
                Respond(g =>
                {
                    if (!(g is ListEditorForm editor)) return false;
                    Field<TextBox>(editor, "txtRegex").Text = "Logs";
                    var modes = Field<ComboBox>(editor, "cmbSortOrder");
                    modes.SelectedIndex = modes.Items.IndexOf(ChoiceTable.Names[1]);
                    return Later(editor, () =>
                    {
                        RespondCondition(NameTable.Names[4], "matches", "*.LOG");
                        Field<ToolStripButton>(editor, "tsbtnAdd").PerformClick();
                        RespondCondition(NameTable.Names[0], "matches", "logs*");
                        Field<ToolStripButton>(editor, "tsbtnAdd").PerformClick();
                        Field<Button>(editor, "btnSave").PerformClick();
                    });
                });
                return Later(list, () =>
                {
                    Field<ToolStripButton>(list, "insertButton").PerformClick();
                    Field<ToolStripButton>(list, "saveButton").PerformClick();
                });
            });
            Click(Get<ToolStripItem>(page, "bookmarksMenu"));

            EditorState filter = Assert.Single(entry.Items);
            Assert.Equal("Logs", filter.Title);
            Assert.Equal(1, filter.Mode);
            Assert.Equal(new[] { "4 2 *.LOG", "0 2 logs*" }, filter.Filters.Select(c => c.Kind + " " + c.Comparison + " " + c.Value));

            // the compare lists only what the filter lets through as "Only in source"
            Compare(page, entry);
            Assert.Equal(new[] { "keep.txt" }, Get<TreeNode2>(page, "SizeRules").Children.Select(n => n.Name));

            // and the sync copies only that
            var sync = new PendingOperation(Get<TreeNode2>(page, "leftRoot"), Get<TreeNode2>(page, "rightRoot"), entry, entry.StatusIndex) { session = entry.GetLocation() };
            Assert.True(WorkerPool.TryExecute(sync), sync.ErrorSummary);
            Assert.Equal(new[] { "dir/keep.txt" }, Keys("filtered"));
        }
    }

    [Fact]
    public void FiltersExportedToJsonImportBackTheSame()
    {
        DateTime date = new DateTime(2024, 3, 1, 12, 30, 0, DateTimeKind.Local);
        var filters = new[]
        {
            new EditorState { Title = "Big or old", Mode = 1, Filters = new[] { new FilterState(1, 0, "1048576"), new FilterState(2, 1, date.ToBinary().ToString()) } },
            new EditorState { Title = "Temp folders", Mode = 0, Enabled = false, Filters = new[] { new FilterState(3, 2, "1"), new FilterState(4, 3, "tmp*") } },
            new EditorState { Title = "Cache", Filters = new[] { new FilterState(0, 2, "cache/*") } }
        };
        string file = Path.Combine(TestHost.SettingsFolder, "s3filters-" + Guid.NewGuid().ToString("N") + ".json");
        responderErrors.Clear();

        using (var source = new TrackListForm(filters))
        using (var target = new TrackListForm(null))
        {
            source.Show();
            target.Show();
            Pump();
            foreach (ListViewItem item in Field<ListView>(source, "trackList").Items) item.Selected = true;
            Call(source, "OnMoreDropDownOpening", null, EventArgs.Empty);
            Respond(f => AnswerFileDialog(f, file));
            Click(Field<ToolStripItem>(source, "exportItem"));
            Assert.True(File.Exists(file), "nothing exported");

            Respond(f => AnswerFileDialog(f, file));
            Click(Field<ToolStripItem>(target, "importItem"));

            Assert.Equal(Describe(filters), Describe(target.Tracks));
            Assert.Equal(new[] { true, false, true }, Field<ListView>(target, "trackList").Items.Cast<ListViewItem>().Select(i => i.Checked));
        }
    }

    private static string[] Describe(IEnumerable<EditorState> filters)
    {
        return filters.Select(f => f.Title + "|" + f.Mode + "|" + f.Enabled + "|" + string.Join(";", f.Filters.Select(c =>
            c.Kind + " " + c.Comparison + " " + (c.Kind == 2 ? DateTime.FromBinary(long.Parse(c.Value)).ToUniversalTime().ToString("o") : c.Value)))).ToArray();
    }

    [Fact]
    public void ConditionsAndModesDecideWhichNodesAreLeftOut()
    {
        // an S3 side: dir/b.txt (10 bytes, May 2023), dir/logs/ (folder), dir/logs/a.log (2 KB, January 2024)
        var root = new DirectoryNode("filtered/dir/");
        TreeNode2 small = root.CreateChild("b.txt", false);
        small.Size = 10;
        small.LastModified = new DateTime(2023, 5, 1, 8, 0, 0, DateTimeKind.Local);
        TreeNode2 folder = root.CreateChild("logs", true);
        TreeNode2 big = folder.CreateChild("a.log", false);
        big.Size = 2048;
        big.LastModified = new DateTime(2024, 1, 10, 8, 0, 0, DateTimeKind.Local);
        string day = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Local).ToBinary().ToString();
        string sameDay = new DateTime(2023, 5, 1, 20, 0, 0, DateTimeKind.Local).ToBinary().ToString();

        string[] LeftOut(params EditorState[] filters)
        {
            var differ = new NodeDiffer(filters, null, root);
            return root.Descendants().Where(n => differ.f(n, root)).Select(n => n.Name).OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }
        EditorState One(int kind, int comparison, string value) => new EditorState { Filters = new[] { new FilterState(kind, comparison, value) } };

        // size: larger, smaller, equal, not equal; folders have no size
        Assert.Equal(new[] { "a.log" }, LeftOut(One(1, 0, "1024")));
        Assert.Equal(new[] { "b.txt" }, LeftOut(One(1, 1, "1024")));
        Assert.Equal(new[] { "b.txt" }, LeftOut(One(1, 2, "10")));
        Assert.Equal(new[] { "a.log" }, LeftOut(One(1, 3, "10")));
        // date: after, before, on the same day
        Assert.Equal(new[] { "a.log" }, LeftOut(One(2, 0, day)));
        Assert.Equal(new[] { "b.txt" }, LeftOut(One(2, 1, day)));
        Assert.Equal(new[] { "b.txt" }, LeftOut(One(2, 2, sameDay)));
        // type: folder, not a folder
        Assert.Equal(new[] { "logs" }, LeftOut(One(3, 2, "1")));
        Assert.Equal(new[] { "a.log", "b.txt" }, LeftOut(One(3, 3, "1")));
        // name (without its folder) and path (below the compared root), case-insensitive wildcards
        Assert.Equal(new[] { "a.log" }, LeftOut(One(4, 2, "*.LOG")));
        Assert.Equal(new[] { "b.txt" }, LeftOut(One(4, 2, "?.txt")));
        Assert.Empty(LeftOut(One(4, 2, "logs/a.log")));
        Assert.Equal(new[] { "a.log" }, LeftOut(One(0, 2, "logs/a.log")));
        Assert.Equal(new[] { "a.log", "logs" }, LeftOut(One(0, 2, "logs*")));
        Assert.Equal(new[] { "b.txt", "logs" }, LeftOut(One(0, 3, "logs/*")));
        // all vs any of the conditions; a filter turned off leaves nothing out; any filter that matches leaves a node out
        var txtOrBig = new[] { new FilterState(4, 2, "*.txt"), new FilterState(1, 0, "1024") };
        Assert.Empty(LeftOut(new EditorState { Mode = 0, Filters = txtOrBig }));
        Assert.Equal(new[] { "a.log", "b.txt" }, LeftOut(new EditorState { Mode = 1, Filters = txtOrBig }));
        Assert.Empty(LeftOut(new EditorState { Enabled = false, Filters = new[] { new FilterState(4, 2, "*") } }));
        Assert.Equal(new[] { "a.log", "logs" }, LeftOut(One(3, 2, "1"), One(4, 2, "a.*")));
    }

    // The keys of a bucket, from s3rver's own listing.
    private static string[] Keys(string bucket)
    {
        using (var response = WebRequest.Create(TestHost.S3Endpoint + "/" + bucket).GetResponse())
        {
            var xml = System.Xml.Linq.XDocument.Load(response.GetResponseStream());
            return xml.Descendants().Where(e => e.Name.LocalName == "Key").Select(e => e.Value).OrderBy(k => k, StringComparer.Ordinal).ToArray();
        }
    }
}
