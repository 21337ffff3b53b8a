/// <summary>
/// Shows a flat list of named entries as a tree view with an icon on each node, and reports
/// selection to its owner through two delegate fields. Callers fill it with AddRootItems or
/// AddChildItems, then pick a node with SelectNodeByKey, and may later swap icons with
/// UpdateImageIndexes. The two add methods differ only in the image index given to new nodes. Node
/// text and node key are both the entry's FullText, so key lookups, SelectedItem and the handler
/// arguments all work from that one string. Icons and indent are rebuilt for the control's DPI when
/// its handle is created and again whenever the DPI changes.
/// </summary>
internal sealed class IconTreeView : System.Windows.Forms.TreeView {
    /// <summary>
    /// Four rows of eight images, passed together to the DPI helper; the nodes in this class only
    /// ever use image indexes 0 to 3, as many as there are rows.
    /// </summary>
    private static readonly System.Drawing.Image[][] NodeImages = new System.Drawing.Image[][] {
        new System.Drawing.Image[] {
            cylelin.ui.Properties.Resources.Image1133, 
            cylelin.ui.Properties.Resources.Image1143, 
            cylelin.ui.Properties.Resources.Image1153, 
            cylelin.ui.Properties.Resources.Image1163, 
            cylelin.ui.Properties.Resources.Image1173, 
            cylelin.ui.Properties.Resources.Image1183, 
            cylelin.ui.Properties.Resources.Image1193, 
            cylelin.ui.Properties.Resources.Image1203
        }, 
        new System.Drawing.Image[] {
            cylelin.ui.Properties.Resources.Image1293, 
            cylelin.ui.Properties.Resources.Image1303, 
            cylelin.ui.Properties.Resources.Image1313, 
            cylelin.ui.Properties.Resources.Image1323, 
            cylelin.ui.Properties.Resources.Image1333, 
            cylelin.ui.Properties.Resources.Image1343, 
            cylelin.ui.Properties.Resources.Image1353, 
            cylelin.ui.Properties.Resources.Image1363
        }, 
        new System.Drawing.Image[] {
            cylelin.ui.Properties.Resources.Image1213, 
            cylelin.ui.Properties.Resources.Image1223, 
            cylelin.ui.Properties.Resources.Image1233, 
            cylelin.ui.Properties.Resources.Image1243, 
            cylelin.ui.Properties.Resources.Image1253, 
            cylelin.ui.Properties.Resources.Image1263, 
            cylelin.ui.Properties.Resources.Image1273, 
            cylelin.ui.Properties.Resources.Image1283
        }, 
        new System.Drawing.Image[] {
            cylelin.ui.Properties.Resources.Image1373, 
            cylelin.ui.Properties.Resources.Image1383, 
            cylelin.ui.Properties.Resources.Image1393, 
            cylelin.ui.Properties.Resources.Image1403, 
            cylelin.ui.Properties.Resources.Image1413, 
            cylelin.ui.Properties.Resources.Image1423, 
            cylelin.ui.Properties.Resources.Image1433, 
            cylelin.ui.Properties.Resources.Image1443
        }
    };
    /// <summary>
    /// Public delegate fields rather than events, so assigning one replaces every earlier handler;
    /// it receives the selected node's text.
    /// </summary>
    public ActionHandler ItemSelectedHandler;
    /// <summary>
    /// Called after each selection change and also after every mouse-up, so a single click can call
    /// it twice.
    /// </summary>
    public System.EventHandler SelectionChangedHandler;

    /// <summary>
    /// Never returns null: with no selection it wraps a null text, so callers must test the entry,
    /// not the reference.
    /// </summary>
    public NameValueEntry SelectedItem {
        get {
            var node = this.SelectedNode;
            string text;
            if (node == null) {
                text = null;
            } else {
                text = node.Text;
            }
            return new NameValueEntry(text);
        }
    }

    /// <summary>
    /// Counts top-level nodes only, which is where AddItems puts every node.
    /// </summary>
    public bool HasItems {
        get {
            return this.Nodes.Count > 0;
        }
    }

    public IconTreeView()
    {
        this.Dock = System.Windows.Forms.DockStyle.Fill;
        // Keeps the selected node highlighted while the control does not have focus.
        this.HideSelection = false;
        // 32-bit depth keeps the images' alpha channel; the list starts empty and is filled by
        // ApplyDpiScaling.
        this.ImageList = new System.Windows.Forms.ImageList() {
            ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit
        };
    }

    protected override void OnHandleCreated(System.EventArgs e)
    {
        base.OnHandleCreated(e);
        // Scaling needs the handle's DPI, so the image list is first filled here rather than in
        // the constructor.
        this.ApplyDpiScaling();
    }

    protected override void OnDpiChangedAfterParent(System.EventArgs e)
    {
        base.OnDpiChangedAfterParent(e);
        this.ApplyDpiScaling();
    }

    private void ApplyDpiScaling()
    {
        // Rebuilds the image list from all four rows at a base size of 16, and scales the base
        // indent of 19 with the same DPI so icons and indentation stay in proportion.
        DpiScaling.PopulateImageList(this.ImageList, 16, ControlDpi.Of(this), NodeImages);
        this.Indent = DpiScaling.ScaleValue(19, ControlDpi.Of(this));
    }

    public void AddRootItems(NameValueEntry[] items)
    {
        this.AddItems(items, 0);
    }

    public void AddChildItems(NameValueEntry[] items)
    {
        // Still adds at the top level, not under any node; the 1 only chooses the image index.
        this.AddItems(items, 1);
    }

    /// <summary>
    /// Appends to the top level of the tree; level becomes both the normal and the selected image
    /// index of each new node.
    /// </summary>
    private void AddItems(NameValueEntry[] items, int level)
    {
        var factory = new IconTreeView.NodeFactory();
        factory.Level = level;
        // Suppresses redraw so the whole batch repaints once, at EndUpdate.
        this.BeginUpdate();
        var nodes = this.Nodes;
        NameValueEntry[] source = items;
        // A null array adds nothing instead of throwing.
        if (items == null) {
            source = new NameValueEntry[0];
        }
        // The filter delegate is built on the first call and kept in a static field for reuse.
        System.Func<NameValueEntry, bool> filter = IconTreeView.SelectableItemFilter.filterCache;
        if (filter == null) {
            filter = new System.Func<NameValueEntry, bool>(IconTreeView.SelectableItemFilter.Instance.IsSelectable);
            IconTreeView.SelectableItemFilter.filterCache = filter;
        }
        // Null entries and entries whose HasNoName is true are dropped; the rest keep their order,
        // and duplicates become separate nodes.
        nodes.AddRange(System.Linq.Enumerable.ToArray<System.Windows.Forms.TreeNode>(System.Linq.Enumerable.Select<NameValueEntry, System.Windows.Forms.TreeNode>(System.Linq.Enumerable.Where<NameValueEntry>((System.Collections.Generic.IEnumerable<NameValueEntry>)source, filter), new System.Func<NameValueEntry, System.Windows.Forms.TreeNode>(factory.CreateNode))));
        this.EndUpdate();
    }

    public void ClearItems()
    {
        this.BeginUpdate();
        this.Nodes.Clear();
        this.EndUpdate();
    }

    public void SelectNodeByKey(string key)
    {
        // With no nodes there is nothing to select, so the selection is left unchanged.
        if (!this.HasItems) {
            return;
        }
        // Falls back to the first node when there is only one node, no key, or no node with that
        // key; for example, with nodes A and B, key C selects A. TreeNodeCollection matches keys
        // without regard to case.
        if (this.Nodes.Count == 1 || string.IsNullOrEmpty(key) || !this.Nodes.ContainsKey(key)) {
            this.SelectedNode = this.Nodes[0];
            return;
        }
        // When this changes the selection, OnAfterSelect runs and both handlers are called.
        this.SelectedNode = this.Nodes[key];
    }

    /// <summary>
    /// A null config changes nothing. Only top-level nodes whose text TrackLookup.HasName accepts
    /// are touched: index 3 if config.Children contains the text, otherwise 2. Other nodes keep
    /// their current index.
    /// </summary>
    public void UpdateImageIndexes(ConfigItem3 config)
    {
        if ((ConfigItem3)null == config) {
            return;
        }
        System.Collections.IEnumerator enumerator = this.Nodes.GetEnumerator();
        try {
            while (enumerator.MoveNext()) {
                System.Windows.Forms.TreeNode node = (System.Windows.Forms.TreeNode)enumerator.Current;
                if (TrackLookup.HasName(node.Text)) {
                    // The membership test uses NameValueEntry equality between a new entry built
                    // from the node text and each child.
                    var isUsed = System.Linq.Enumerable.Contains<NameValueEntry>((System.Collections.Generic.IEnumerable<NameValueEntry>)config.Children, new NameValueEntry(node.Text));
                    node.ImageIndex = isUsed ? 3 : 2;
                    node.SelectedImageIndex = isUsed ? 3 : 2;
                }
            }
        } finally {
            // Disposes the enumerator if it implements IDisposable, as foreach would.
            System.IDisposable disposable = enumerator as System.IDisposable;
            if (disposable != null) {
                disposable.Dispose();
            }
        }
    }

    protected override void OnAfterSelect(System.Windows.Forms.TreeViewEventArgs e)
    {
        base.OnAfterSelect(e);
        // Each delegate is copied to a local before the null test, so reassigning the field
        // between the test and the call cannot lead to calling null.
        ActionHandler itemSelected = this.ItemSelectedHandler;
        if (itemSelected != null) {
            itemSelected.Invoke(this, new NameEventArgs() { Name = e.Node.Text });
        }
        System.EventHandler selectionChanged = this.SelectionChangedHandler;
        if (selectionChanged == null) {
            return;
        }
        selectionChanged.Invoke(this, System.EventArgs.Empty);
    }

    protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
    {
        base.OnMouseUp(e);
        // A right-click selects the node under the pointer before its menu opens, so menu actions
        // apply to that node.
        if (e.Button == System.Windows.Forms.MouseButtons.Right) {
            System.Windows.Forms.TreeNode node = this.GetNodeAt(e.X, e.Y);
            // Only a click inside the node's Bounds counts. This branch requires ContextMenuStrip
            // to be set.
            if (node != null && node.Bounds.Contains(e.Location)) {
                this.SelectedNode = node;
                this.ContextMenuStrip.Show((System.Windows.Forms.Control)this, e.X, e.Y);
            }
        }
        // Called after every mouse-up, whatever the button and whether or not the selection moved.
        System.EventHandler selectionChanged = this.SelectionChangedHandler;
        if (selectionChanged == null) {
            return;
        }
        selectionChanged.Invoke(this, System.EventArgs.Empty);
    }

    [System.Serializable]
    private sealed class SelectableItemFilter {
        public static readonly IconTreeView.SelectableItemFilter Instance = new IconTreeView.SelectableItemFilter();
        public static System.Func<NameValueEntry, bool> filterCache;

        public SelectableItemFilter()
        {
        }

        internal bool IsSelectable(NameValueEntry item)
        {
            // Accepts only non-null entries that have a name.
            return (NameValueEntry)null != item && !item.HasNoName;
        }
    }

    private sealed class NodeFactory {
        public int Level;

        public NodeFactory()
        {
        }

        /// <summary>
        /// FullText serves as both the text and the key, so SelectNodeByKey finds the node by the
        /// same string it displays.
        /// </summary>
        internal System.Windows.Forms.TreeNode CreateNode(NameValueEntry item)
        {
            return new System.Windows.Forms.TreeNode(item.FullText, Level, Level) {
                Name = item.FullText
            };
        }
    }
}
