/*
 * Lets the user browse containers and the folders inside them as a tree and pick one location.
 * Nodes load lazily: PopulateTree adds container nodes when the form is first shown, and expanding
 * a node whose only child is a PlaceholderNode starts a background job (DataLoadJob for a
 * container, PageWalker for a folder). The job callbacks re-post themselves to the UI thread and
 * fill in children. While a job runs, SetBusy disables the tree and buttons. pendingLocation is
 * walked down one level at a time by SelectPendingPath as each level loads, and the result is read
 * back from the chosen node through SelectedLocation and SelectedContainer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

internal partial class BrowserForm2 : StatusDialog {
    /// <summary>
    /// Passed to the base constructor and also returned by BaseMinimumSize.
    /// </summary>
    private static readonly Size MinimumFormSize = new Size(450, 550);

    /// <summary>
    /// Given to the base dialog through ButtonImages; the first entry is the same image the
    /// designer puts in the logo box.
    /// </summary>
    private static readonly Image[] LogoImages = new Image[] {
        cylelin.ui.Properties.Resources.Image122,
        cylelin.ui.Properties.Resources.Image123,
        cylelin.ui.Properties.Resources.Image124,
        cylelin.ui.Properties.Resources.Image125,
        cylelin.ui.Properties.Resources.Image126,
        cylelin.ui.Properties.Resources.Image119,
        cylelin.ui.Properties.Resources.Image120,
        cylelin.ui.Properties.Resources.Image121
    };

    // Path that is still to be selected once its parent nodes are loaded.
    private NameValueEntry pendingLocation;
    /// <summary>
    /// The container whose node is selected and expanded at start; SelectPendingPath only acts
    /// inside a container with the same Title.
    /// </summary>
    private readonly ConfigItem3 initialContainer;
    // 0 = all containers, 1 = a single container, 2 = a single container showing only the pending path.
    private readonly int mode;

    /// <summary>
    /// When set, OnPageFetched also adds non-folder items as IconTreeNode leaves and no longer
    /// skips pages that contain no folders.
    /// </summary>
    public bool isFolderPicker;
    /// <summary>
    /// When set, OK is enabled only while the selection is an IconTreeNode.
    /// </summary>
    public bool allowCreate;
    /// <summary>
    /// When set, OK is enabled only while the selection is a RootNode.
    /// </summary>
    public bool allowDelete;

    // Node chosen when OK was clicked (Mono's TreeView forgets its selection once the dialog has closed).
    private TreeNode chosenNode;

    /// <summary>
    /// Falls back to the live selection while the dialog is still open, before OK has stored
    /// chosenNode.
    /// </summary>
    public NameValueEntry SelectedLocation {
        get { return GetLocation(chosenNode ?? folderTree.SelectedNode); }
    }

    /// <summary>
    /// Null when no node is selected or the node has no BucketNode ancestor.
    /// </summary>
    public ConfigItem3 SelectedContainer {
        get {
            BucketNode node = FindBucketNode(chosenNode ?? folderTree.SelectedNode);
            return node == null ? null : node.Container;
        }
    }

    /// <summary>
    /// The public constructors chain here, so the DPI image list is set and the event handlers are
    /// attached exactly once, in that order.
    /// </summary>
    protected BrowserForm2() : base(MinimumFormSize, null) {
        InitializeComponent();
        OnStart();
        OnStop();
    }

    /// <summary>
    /// true maps to mode 1 (the whole container) and false to mode 2 (only the pending path); the
    /// container is always EntryStore.Current.
    /// </summary>
    public BrowserForm2(NameValueEntry location, bool browseContainer)
        : this(EntryStore.Current, location, browseContainer ? 1 : 2) {
    }

    public BrowserForm2(ConfigItem3 container, NameValueEntry location, int mode) : this() {
        this.initialContainer = container;
        this.pendingLocation = location;
        this.mode = mode;
        // The tree is filled on Shown, when the window handle exists, which BeginInvoke in the job
        // callbacks needs.
        Shown += OnShown;
    }

    private void PopulateTree() {
        // Mode 0 lists every entry; other modes list only the initial container, or nothing when
        // it is null.
        ConfigItem3[] containers = mode == 0
            ? EntryStore.Entries
            : initialContainer == null ? Array.Empty<ConfigItem3>() : new ConfigItem3[] { initialContainer };

        foreach (ConfigItem3 container in containers) {
            BucketNode node = new BucketNode(container);
            folderTree.Nodes.Add(node);
            // In mode 2 the bucket's default children are replaced by one FolderNode for the
            // pending key; a pending entry with no name leaves the bucket empty.
            if (mode != 2) continue;
            node.Nodes.Clear();
            if (pendingLocation != null && !pendingLocation.HasNoName)
                node.Nodes.Add(new FolderNode(pendingLocation.Key, true));
        }

        // Matched by Title rather than by reference. Expanding it raises AfterExpand, which may
        // start loading it.
        BucketNode initial = folderTree.Nodes.OfType<BucketNode>().FirstOrDefault(IsInitialContainer);
        if (initial != null) {
            folderTree.SelectedNode = initial;
            initial.Expand();
            if (mode == 2) SelectPendingPath(initial);
        }
        RefreshAllForms();
    }

    /// <summary>
    /// Old children are removed before the load, and the node travels in Tag so the callback knows
    /// where to put results.
    /// </summary>
    private void LoadContainer(BucketNode node) {
        node.Nodes.Clear();
        RunBackgroundTask(new DataLoadJob { session = node.Container, Tag = node, Completed = OnContainerLoaded });
    }

    /// <summary>
    /// Clears the shared static sessionBlocked flag before every job. It is virtual, so a subclass
    /// can run requests differently.
    /// </summary>
    protected virtual void RunBackgroundTask(BaseRequest request) {
        BaseRequest.sessionBlocked = false;
        SetBusy(true);
        BackgroundRunner.RunAsync(request);
    }

    /// <summary>
    /// May be called from a worker thread: it re-posts itself via BeginInvoke and does nothing once
    /// the form is disposed.
    /// </summary>
    private void OnContainerLoaded(object sender, EventArgs e) {
        if (IsDisposed || Disposing) return;
        if (InvokeRequired) {
            BeginInvoke(new Action(() => OnContainerLoaded(sender, e)));
            return;
        }

        SetBusy(false);
        DataLoadJob job = (DataLoadJob)sender;
        BucketNode node = (BucketNode)job.Tag;
        folderTree.BeginUpdate();
        node.Nodes.Clear();

        if (job.IsSucceeded) {
            // A null Data becomes an empty array; entries that are null or have an empty Note are
            // dropped.
            CatalogEntry[] entries = job.Data?.Entries ?? new CatalogEntry[0];
            node.Nodes.AddRange(entries
                .Where(x => x != null && !string.IsNullOrEmpty(x.Note))
                .Select(x => new FolderNode(x.Note, true))
                .ToArray());
        } else if (job.IsFailed) {
            // The error is suppressed only when the status text equals one particular resource
            // string and the session already has children, which are listed below anyway.
            if (!(ResourceStrings.GetString(34402) == job.statusText && job.session.Children.Any()))
                ErrorReporter.ShowErrorWithStatus(job, statusLabel);
        }

        // Session children are appended after both success and failure, unless the job is waiting
        // or paused.
        if (!job.IsWaiting && !job.IsPaused)
            node.Nodes.AddRange(job.session.Children.Select(x => new kb(x)).ToArray());

        // With nothing to show, the placeholder is restored and the node collapsed, so the next
        // expand retries the load through OnTreeAfterExpand.
        if (!job.IsSucceeded && node.Nodes.Count == 0) {
            node.Nodes.Add(new PlaceholderNode());
            node.Collapse();
        } else {
            SelectPendingPath(node);
        }

        folderTree.EndUpdate();
        RefreshAllForms();
    }

    /// <summary>
    /// A folder node runs a PageWalker over its path key and value within the container of its
    /// bucket; pages stream into OnPageFetched and completion goes to OnFolderLoaded.
    /// </summary>
    protected virtual void ExpandNode(TreeNode node) {
        BucketNode bucket = node as BucketNode;
        if (bucket != null) {
            LoadContainer(bucket);
            return;
        }

        node.Nodes.Clear();
        NameValueEntry location = GetLocation(node);
        RunBackgroundTask(new PageWalker(location.Key, location.Value, ResourceStrings.GetString(35740)) {
            session = FindBucketNode(node).Container,
            Tag = node,
            PageFetched = OnPageFetched,
            Completed = OnFolderLoaded
        });
    }

    private void OnPageFetched(object sender, PairEventArgs e) {
        if (IsDisposed || Disposing) return;
        if (InvokeRequired) {
            BeginInvoke(new Action(() => OnPageFetched(sender, e)));
            return;
        }

        // The status bar shows each page's display name even when the page adds nothing to the
        // tree.
        StatusLabel.Text = e.First.DisplayName;
        if (!isFolderPicker && !e.Second.Items.Any(x => x.IsFolder)) return;

        TreeNode node = (TreeNode)e.First.Tag;
        folderTree.BeginUpdate();
        Cookie[] items = e.Second.Items;
        for (int i = 0; i < items.Length; i++) {
            Cookie item = items[i];
            // The query prefix is removed, then the cursor's first character is trimmed from both
            // ends unless the name equals the cursor exactly. Empty results are skipped.
            string name = item.WithoutPrefix(e.First.Query);
            if (name != e.First.Cursor)
                name = name.Trim(e.First.Cursor[0]);
            if (string.IsNullOrEmpty(name)) continue;

            if (item.IsFolder)
                node.Nodes.Add(new RootNode(name, true));
            else if (isFolderPicker)
                node.Nodes.Add(new IconTreeNode(name));
        }
        folderTree.EndUpdate();
    }

    private void OnFolderLoaded(object sender, EventArgs e) {
        if (IsDisposed || Disposing) return;
        if (InvokeRequired) {
            BeginInvoke(new Action(() => OnFolderLoaded(sender, e)));
            return;
        }

        SetBusy(false);
        PageWalker walker = (PageWalker)sender;
        TreeNode node = (TreeNode)walker.Tag;
        // On failure the error is reported only for IsFailed, and the placeholder is restored so a
        // later expand retries.
        if (!walker.IsSucceeded) {
            if (walker.IsFailed)
                ErrorReporter.ShowErrorWithStatus(walker, statusLabel);
            node.Nodes.Clear();
            node.Nodes.Add(new PlaceholderNode());
            node.Collapse();
            return;
        }

        // Continues the pending path into the newly loaded level; the loaded node is selected only
        // when nothing is selected yet.
        SelectPendingPath(node);
        if (folderTree.SelectedNode == null)
            folderTree.SelectedNode = node;
        node.EnsureVisible();
    }

    // Creates a new folder below the selected node.
    protected virtual void RefreshDisplay() {
        if (folderTree.SelectedNode == null || SelectedLocation.HasNoName) return;

        ConfigItem3 container = SelectedContainer;
        // The container is captured before the dialog opens. After OK, the selected node is
        // reloaded so a newly created child appears.
        using (ObjectKeyDialog dialog = new ObjectKeyDialog(SelectedLocation,
                   (key, name) => new StepExecutor(key, name) { session = container })) {
            if (dialog.ShowDialog() == DialogResult.OK && folderTree.SelectedNode != null)
                ExpandNode(folderTree.SelectedNode);
        }
    }

    protected override void OnStart() {
        folderTree.ImageList = IconCache.GetImageList(ControlDpi.Of(this));
    }

    protected override void OnStop() {
        FormClosing += OnFormClosing;
        helpLinkLabel.Click += OnHelpClicked;
        newFolderButton.Click += OnNewFolderClicked;
        okButton.Click += OnOkClicked;
        cancelButton.Click += OnCancelClicked;
        folderTree.MouseUp += OnTreeMouseUp;
        folderTree.AfterSelect += OnTreeAfterSelect;
        folderTree.AfterExpand += OnTreeAfterExpand;
    }

    /// <summary>
    /// After enabling, RefreshAllForms narrows OK and new-folder to what the selection allows, and
    /// focus returns to the tree.
    /// </summary>
    protected override void SetBusy(bool busy) {
        busyPictureBox.Visible = busy;
        pathTextBox.Enabled = !busy;
        folderTree.Enabled = !busy;
        newFolderButton.Enabled = !busy;
        okButton.Enabled = !busy;
        if (okButton.Enabled)
            RefreshAllForms();
        if (!busy)
            folderTree.Select();
    }

    // Updates the enabled state of the buttons for the selected node.
    protected virtual void RefreshAllForms() {
        TreeNode node = folderTree.SelectedNode;
        // OK needs an enabled tree and a selection that is neither a bucket nor a placeholder;
        // new-folder also needs a BranchNode and is computed before the allowCreate/allowDelete
        // narrowing.
        okButton.Enabled = folderTree.Enabled && node != null
            && !(node is BucketNode) && !(node is PlaceholderNode);
        newFolderButton.Enabled = okButton.Enabled && node is BranchNode;

        if (allowCreate)
            okButton.Enabled &= folderTree.SelectedNode != null && folderTree.SelectedNode is IconTreeNode;
        if (allowDelete)
            okButton.Enabled &= folderTree.SelectedNode != null && folderTree.SelectedNode is RootNode;
    }

    protected override ToolStripStatusLabel StatusLabel {
        get { return statusLabel; }
    }

    protected override PictureBox LogoBox {
        get { return logoPictureBox; }
    }

    protected override Image[] ButtonImages {
        get { return LogoImages; }
    }

    protected override PictureBox FooterLogo {
        get { return busyPictureBox; }
    }

    protected override Size BaseMinimumSize {
        get { return MinimumFormSize; }
    }

    protected override void ApplyDpiScaling(int dpi) {
        base.ApplyDpiScaling(dpi);
        folderTree.ImageList = IconCache.GetImageList(dpi);
        // The 19-pixel indent is scaled for the given DPI.
        folderTree.Indent = DpiScaling.ScaleValue(19, dpi);
    }

    /// <summary>
    /// Walks up the parents until it reaches a BucketNode; returns null when there is none.
    /// </summary>
    private static BucketNode FindBucketNode(TreeNode node) {
        while (node != null && !(node is BucketNode))
            node = node.Parent;
        return node as BucketNode;
    }

    /// <summary>
    /// Texts are pushed from the node upward and stop at the bucket, so the stack yields them root
    /// first. Bucket &gt; "a" &gt; "b" joins to "a", separator, "b".
    /// </summary>
    private static NameValueEntry GetLocation(TreeNode node) {
        Stack<string> parts = new Stack<string>();
        for (TreeNode current = node; current != null && !(current is BucketNode); current = current.Parent)
            parts.Push(current.Text);
        return new NameValueEntry(string.Join(ResourceStrings.GetString(35442), parts));
    }

    private void SelectPendingPath(TreeNode parent) {
        if (pendingLocation == null) return;
        // Acts only inside the initial container, compared by Title.
        if (FindBucketNode(parent)?.Container.Title != initialContainer?.Title) return;

        string target = pendingLocation.FullText.TrimEnd(ResourceStrings.GetString(94963)[0]);
        // The longest path is tried first, so when several siblings lie on the target the most
        // specific one wins.
        TreeNode match = parent.Nodes.Cast<TreeNode>()
            .Where(n => !(n is PlaceholderNode))
            .OrderByDescending(n => GetLocation(n).FullText.Length)
            .FirstOrDefault(n => IsOnPath(n, target));
        // Nothing on this level matches, so the pending path is dropped instead of being retried.
        if (match == null) {
            pendingLocation = null;
            return;
        }

        folderTree.SelectedNode = match;
        if (GetLocation(match).FullText.TrimEnd(ResourceStrings.GetString(94963)[0]) == target)
            pendingLocation = null;
        // Expanding may start a load whose completion calls back here; the method recurses now
        // only when the children are already real nodes.
        match.Expand();
        if (match.Nodes.Count > 0 && !(match.Nodes[0] is PlaceholderNode))
            SelectPendingPath(match);
    }

    /// <summary>
    /// True when the node's path equals the target or the target continues below it after the
    /// separator. A target of "x", separator, "y" matches node "x" but not node "xy"; the
    /// comparison is ordinal.
    /// </summary>
    private static bool IsOnPath(TreeNode node, string target) {
        string separator = ResourceStrings.GetString(34786);
        string path = GetLocation(node).FullText.TrimEnd(separator[0]);
        return target == path || target.StartsWith(path + separator, StringComparison.Ordinal);
    }

    private void OnShown(object sender, EventArgs e) {
        PopulateTree();
    }

    private bool IsInitialContainer(BucketNode node) {
        return node.Container.Title == initialContainer?.Title;
    }

    private void OnFormClosing(object sender, FormClosingEventArgs e) {
        BackgroundRunner.n();
    }

    private void OnHelpClicked(object sender, EventArgs e) {
        ShowHelpTopic(Endpoints.ReportLinks.Exports.Xml);
    }

    private void OnNewFolderClicked(object sender, EventArgs e) {
        RefreshDisplay();
    }

    private void OnOkClicked(object sender, EventArgs e) {
        chosenNode = folderTree.SelectedNode;
        CloseWithResult(DialogResult.OK);
    }

    private void OnCancelClicked(object sender, EventArgs e) {
        BackgroundRunner.n();
        CloseWithResult(DialogResult.Cancel);
    }

    private void OnTreeMouseUp(object sender, MouseEventArgs e) {
        if (e.Button != MouseButtons.Right) return;
        TreeNode node = folderTree.GetNodeAt(e.X, e.Y);
        // GetNodeAt can return a node for a click beside its label; the bounds check ignores such
        // clicks.
        if (node == null || !node.Bounds.Contains(e.X, e.Y)) return;
        folderTree.SelectedNode = node;
    }

    private void OnTreeAfterSelect(object sender, TreeViewEventArgs e) {
        // Selecting a placeholder moves the selection to its parent, which raises AfterSelect
        // again for that parent.
        if (e.Node is PlaceholderNode) {
            folderTree.SelectedNode = e.Node.Parent;
            return;
        }
        pathTextBox.Text = SelectedLocation.FullText;
        RefreshAllForms();
    }

    private void OnTreeAfterExpand(object sender, TreeViewEventArgs e) {
        // A lone placeholder child marks a level that is not loaded yet.
        if (e.Node.Nodes.Count == 1 && e.Node.Nodes[0] is PlaceholderNode)
            ExpandNode(e.Node);
    }

    /// <summary>
    /// One top-level node per container. Image index 5 is used both selected and unselected, and
    /// the node's Text comes from the container's Label.
    /// </summary>
    private class BucketNode : BranchNode {
        private readonly ConfigItem3 container;

        public ConfigItem3 Container {
            get { return container; }
        }

        public BucketNode(ConfigItem3 container) : base(container.Label, true) {
            this.container = container;
            ImageIndex = 5;
            SelectedImageIndex = ImageIndex;
        }
    }
}
