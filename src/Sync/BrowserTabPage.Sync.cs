// BrowserTabPage (compare/sync tab): its layout and tool bar, the grid filling, and the helpers of the batch actions on the selected rows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

internal sealed partial class BrowserTabPage : TabPage
{
    private sealed partial class ChildEnumerator
    {
        private int state;
        private bool current;
        private readonly int threadId;
        public BrowserTabPage Owner;
        private TreeNode2 node;
        public TreeNode2 Node;
        private BranchInfo branch;
        public BranchInfo Branch;
        private bool done;
        public bool Done;
        private bool reverse;
        public bool Reverse;
        private BranchInfo alternate;
        public BranchInfo Alternate;
        private List<TreeNode2> collected;
        public List<TreeNode2> Collected;
        private HashSet<TreeNode2> results;
        private TreeNode2[] items;
        private int index;
        private TreeNode2 currentItem;
        private IEnumerator<bool> inner;
        private bool matched;

        public ChildEnumerator(int initialState)
        {
            this.state = initialState;
            this.threadId = Environment.CurrentManagedThreadId;
        }

        void IDisposable.Dispose()
        {
            if (this.state == -3 || this.state == 1)
            {
                this.ReleaseInnerIterator();
            }
            this.inner = null;
            this.items = null;
            this.currentItem = null;
            this.state = -2;
        }
    }

    /// <summary>The lines of GetCriteriaLines for one entry.</summary>
    private sealed class LineEnumerator : IEnumerable<string>
    {
        public BrowserTabPage Owner;
        public ItemSet Range;

        public LineEnumerator(int initialState)
        {
        }

        public IEnumerator<string> GetEnumerator()
        {
            return Owner.GetCriteriaLines(Range).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>The paths a row can be found under: the node's and its counterpart's.</summary>
    private sealed class CandidateEnumerator : IEnumerable<string>
    {
        public TreeNode2 Node;

        public CandidateEnumerator(int initialState)
        {
        }

        public IEnumerator<string> GetEnumerator()
        {
            return GetCandidateNames(Node).Concat(GetCandidateNames(Node?.Counterpart)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>The requests of BuildExecutionSteps for the entries.</summary>
    private sealed class ResultGroupIterator : IEnumerable<ExecutionStep>
    {
        public List<ItemSet> Entries;
        public ConfigItem3 Options;

        public ResultGroupIterator(int initialState)
        {
        }

        public IEnumerator<ExecutionStep> GetEnumerator()
        {
            return BuildExecutionSteps(Entries, Options).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>Key of a group of records: the bucket, and whether the records can go in one multi-object delete.</summary>
    private sealed class BatchKey
    {
        public string First;
        public bool Second;

        public override bool Equals(object obj)
        {
            BatchKey other = obj as BatchKey;
            return other != null && other.Second == Second && string.Equals(other.First, First, StringComparison.Ordinal);
        }

        public override int GetHashCode()
        {
            return (First ?? string.Empty).GetHashCode() ^ Second.GetHashCode();
        }
    }

    /// <summary>Groups the records of a batch by bucket.</summary>
    private sealed class GroupingContext
    {
        public ConfigItem3 Options;

        public BatchKey BuildPair(RecordItem record)
        {
            if (record.Value == null)
            {
                return new BatchKey { First = string.Empty, Second = false };
            }
            bool batch = Options != null && Options.isNullable && !XmlStringExtensions.ContainsInvalidChars(record.Value.RawValue);
            return new BatchKey { First = record.Value.Key, Second = batch };
        }
    }

    /// <summary>The delegates the batch actions and the tool bar use.</summary>
    private sealed class DelegateCache
    {
        public static readonly DelegateCache Instance = new DelegateCache();

        public static Func<ToolStripLabel, bool> IsNotByLabel;

        /// <summary>A plain label (not one of the link labels).</summary>
        public bool IsNotBy(ToolStripLabel label)
        {
            return !label.IsLink;
        }

        /// <summary>One record per side the entry acts on.</summary>
        public IEnumerable<RecordItem> ExpandRows(ItemSet set)
        {
            if (set.IsVisible && set.Criteria.HasLabel)
            {
                yield return new RecordItem { Parent = set, IsPrimary = true, Text = set.Criteria.Label, Value = set.Criteria.LabelEnabled ? new NameValueEntry(set.Criteria.Label) : null };
            }
            if (set.IsChecked && set.Criteria.HasTarget)
            {
                yield return new RecordItem { Parent = set, IsPrimary = false, Text = set.Criteria.Target, Value = set.Criteria.TargetEnabled ? new NameValueEntry(set.Criteria.Target) : null };
            }
        }

        public string GetRowKey(RecordItem record)
        {
            return record.Value.RawValue;
        }

        public Cookie ToAce(IGrouping<string, RecordItem> group)
        {
            return new Cookie(group.Key);
        }

        public IEnumerable<RecordItem> GroupRowsOf(IGrouping<string, RecordItem> group)
        {
            return group;
        }

        /// <summary>Number of sides the entry acts on.</summary>
        public int CountFlags(ItemSet set)
        {
            return (set.IsVisible ? 1 : 0) + (set.IsChecked ? 1 : 0);
        }

        public int CountItemFlags(ItemSet set)
        {
            return CountFlags(set);
        }

        public string GetLabelText(RecordItem record)
        {
            return record.Text;
        }

        public Image[] LoadImages()
        {
            return ImageArrayCatalog.ImageArray09;
        }
    }

    /// <summary>Polls the batch worker from the UI thread, then applies its result to the groups.</summary>
    private sealed class ProgressPoller
    {
        public BrowserTabPage Owner;
        public List<ItemSet> Items;
        public string ProgressPrefix;
        public CacheWorker Worker;
        public bool IsStarted;
        public bool HasChanges;
        public string LastStatus;

        public void OnTick(object sender, EventArgs e)
        {
            if (!Worker.IsFinished2)
            {
                string status = Worker.Status;
                if (status != null && status != LastStatus)
                {
                    LastStatus = status;
                    Owner.SetStatus(status);
                }
                return;
            }
            if (!IsStarted)
            {
                IsStarted = true;
                Owner.stateMachine = Owner.EnumerateResults(Items).GetEnumerator();
            }
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < 10)
            {
                if (!Owner.stateMachine.MoveNext())
                {
                    Owner.EndOperation(this);
                    return;
                }
                HasChanges |= Owner.stateMachine.Current;
            }
        }
    }

    /// <summary>Whether a row has the side(s) an action level needs.</summary>
    private sealed class LevelFilter
    {
        public BrowserTabPage Host;
        public int Level;

        public bool Accepts(RowItem row)
        {
            return row != null && row.Item != null && Host.GetFlag(Host.BuildComparison(row.Item), Level);
        }
    }

    /// <summary>Turns the selected rows into the entries of an action level (0 source side, 1 target side, 2 both).</summary>
    private sealed class EntryBuildState
    {
        public BrowserTabPage Host;
        public int Mode;

        public ItemSet ToEntry(RowItem row)
        {
            return new ItemSet { Entry = row, Criteria = Host.BuildComparison(row.Item) };
        }

        public ItemSet ApplyMode(ItemSet entry)
        {
            entry.IsVisible = (0 == Mode || 2 == Mode) && entry.Criteria.HasLabel;
            entry.IsChecked = (1 == Mode || 2 == Mode) && entry.Criteria.HasTarget;
            return entry;
        }
    }

    /// <summary>Ends a batch action: stops polling, enables the page and shows the changed groups.</summary>
    private void EndOperation(ProgressPoller poller)
    {
        progressTimer?.Stop();
        progressTimer?.Dispose();
        progressTimer = null;
        stateMachine?.Dispose();
        stateMachine = null;
        activeJob = null;
        SetControlsEnabled(false, true);
        if (poller == null)
        {
            return;
        }
        SetStatus(poller.Worker.Error ?? (poller.Worker.IsCancelRequested ? ResourceStrings.GetString(58963) : ResourceStrings.GetString(58700)));
        if (poller.HasChanges)
        {
            ReloadView(poller.ProgressPrefix);
        }
    }

    /// <summary>The paths a node may have on disk: its own and its counterpart's.</summary>
    private IEnumerable<string> EnumeratePaths(TreeNode2 node)
    {
        return GetNodeNames(node);
    }

    private ToolStripItem[] RadioButtons()
    {
        return new ToolStripItem[] { cutButton, allFilterButton, copyButton, moveButton, dateColumn, helpButton };
    }

    /// <summary>Checks button (and unchecks the others); null unchecks all and empties the grid.</summary>
    private void SetCheckedButton(ToolButton button)
    {
        foreach (ToolButton item in RadioButtons().OfType<ToolButton>())
        {
            item.Checked = item == button;
        }
        if (button == null && fileList != null)
        {
            shownNode = null;
            fileList.SelectedNodes.Clear();
            fileList.FocusedNode = null;
            fileList.Nodes.Clear();
        }
    }

    /// <summary>Shows the nodes of a group (or of the source tree) in the grid.</summary>
    private void HandleItemSelection(TreeNode2 node, ToolButton button)
    {
        if (FilterActive || node == null)
        {
            return;
        }
        SetCheckedButton(button);
        HidePreview();
        shownNode = node;
        shownVersion = node.Version;
        fileList.SelectedNodes.Clear();
        fileList.FocusedNode = null;
        fileList.Nodes.Clear();
        AddRows(fileList.Nodes, node, 0);
        fileList.Resort();
        StartRefreshTimer();
    }

    private void AddRows(EntryCollection rows, TreeNode2 node, int level)
    {
        foreach (TreeNode2 child in node.Children.OrderBy(item => item.IsFolder ? 0 : 1).ThenBy(item => item.Name, StringComparer.OrdinalIgnoreCase))
        {
            RowItem row = new RowItem(child);
            row.SortIndex = child.IsFolder ? IconCache.KindFour : IconCache.GetIconIndex(child.Name);
            rows.Add(row);
            if (child.aj)
            {
                AddRows(row.Nodes, child, level + 1);
            }
        }
    }

    /// <summary>The group the grid shows, and its Version then.</summary>
    private TreeNode2 shownNode;
    private int shownVersion;

    /// <summary>Updates the group buttons and shows the checked group again when its nodes changed.</summary>
    private void RefreshView()
    {
        if (IsDisposed || Disposing || fileList == null)
        {
            return;
        }
        UpdateButtonText(cutButton, leftRoot);
        UpdateButtonText(allFilterButton, SizeRules);
        UpdateButtonText(copyButton, PathRules);
        UpdateButtonText(moveButton, TypeRules);
        UpdateButtonText(dateColumn, DateRules);
        UpdateButtonText(helpButton, FlagRules);
        UpdateRunButtonState();
        ToolButton button = GetCheckedRadio();
        TreeNode2 node = GetNodeForRadio(button);
        if (node != null && (node != shownNode || node.Version != shownVersion))
        {
            HandleItemSelection(node, button);
        }
        else
        {
            fileList.RefreshRows();
        }
        StartRefreshTimer();
    }

    private static void UpdateButtonText(ToolButton button, TreeNode2 node)
    {
        if (button == null)
        {
            return;
        }
        string text = button.Tag as string ?? button.Text;
        button.Tag = text;
        button.Text = node == null || node.Children.Length == 0 ? text : text + " (" + node.Children.Length + ")";
    }

    /// <summary>Sizes the grid columns: the name column takes the free width.</summary>
    private void ResizeColumns()
    {
        if (fileList == null)
        {
            return;
        }
        fileList.Columns.FreezeColumnUpdate();
        foreach (ColumnItem column in fileList.Columns)
        {
            column.Height = DpiScaling.ScaleValue(4 == column.DisplayRow ? 24 : 100, dpi);
        }
        ColumnItem name = GetRootFolder();
        if (name != null)
        {
            name.IsSortable = true;
            name.DisplayIndex = DpiScaling.ScaleValue(150, dpi);
            name.Weight = 100f;
        }
        fileList.Columns.UnFreezeColumnUpdate();
        fileList.RefreshRows();
    }

    /// <summary>Stacks title, path pickers, tool bar and grid.</summary>
    private void LayoutControls()
    {
        if (fileList == null || topPanel == null || buttonBar == null)
        {
            return;
        }
        int margin = DpiScaling.ScaleValue(3, dpi);
        int width = Math.Max(0, ClientSize.Width - margin * 2);
        int top = margin;
        if (titleLabel != null)
        {
            titleLabel.SetBounds(margin, top, width, titleLabel.Height);
            top = titleLabel.Bottom + margin;
        }
        topPanel.SetBounds(margin, top, width, topPanel.Height);
        top = topPanel.Bottom + margin;
        buttonBar.SetBounds(margin, top, width, buttonBar.PreferredSize.Height);
        top = buttonBar.Bottom + margin;
        fileList.SetBounds(margin, top, width, Math.Max(0, ClientSize.Height - top - margin));
    }

    private ToolButton CreateRadioButton(string text, EventHandler handler)
    {
        return new ToolButton { Text = text, CheckOnClick = false, DisplayStyle = ToolStripItemDisplayStyle.ImageAndText, a = handler };
    }

    /// <summary>The tool bar: compare, synchronize and stop; the groups to show; the options and filter links.</summary>
    private ButtonBar BuildToolbar()
    {
        openButton = new ToolButton { Text = "Compare", Image = Icons2.IconSet5[0], a = HandleExport };
        backButton = new ToolButton { Text = ResourceStrings.GetString(58635), Image = ImageArrayCatalog.ImageArray25[0], Enabled = false, a = HandlePrint };
        stopButton = new ToolButton { Text = "Stop", Image = ImageArrayCatalog.ImageArray45[0], Enabled = false, a = HandleRefreshList };
        cutButton = CreateRadioButton("Source", HandleNameRuleChanged);
        cutButton.Image = Icons2.IconSet11[0];
        allFilterButton = CreateRadioButton("Only in source", HandleSizeRuleChanged);
        allFilterButton.Image = ImageArrayCatalog.ImageArray06[0];
        copyButton = CreateRadioButton("Changed", HandlePathRuleChanged);
        copyButton.Image = ImageArrayCatalog.ImageArray09[0];
        moveButton = CreateRadioButton("Only in target", HandleTypeRuleChanged);
        moveButton.Image = ImageArrayCatalog.ImageArray17[0];
        dateColumn = CreateRadioButton("Errors", HandleDateRuleChanged);
        dateColumn.Image = Icons2.IconSet12[0];
        helpButton = CreateRadioButton(ResourceStrings.GetString(57886), HandleFlagRuleChanged);
        helpButton.Image = ImageSets.FirstImages[0];
        exportMenu = new ToolStripLabel { Text = "Options", IsLink = true };
        exportMenu.Click += HandleClearFilter;
        bookmarksMenu = new ToolStripLabel { Text = "Filters", IsLink = true };
        bookmarksMenu.Click += HandleCloseView;
        return new ButtonBar
        {
            Dock = DockStyle.None,
            GripStyle = ToolStripGripStyle.Hidden,
            Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
            a = new ToolStripItem[]
            {
                openButton,
                backButton,
                stopButton,
                new ToolStripSeparator(),
                new ToolStripLabel { Text = "Show:" },
                cutButton,
                allFilterButton,
                copyButton,
                moveButton,
                dateColumn,
                helpButton,
                new ToolStripSeparator(),
                exportMenu,
                bookmarksMenu
            }
        };
    }
}
