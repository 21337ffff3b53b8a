/*
 * Shows log output in a tab as a one-column list of coloured, icon-tagged lines. Batches raised by
 * Logger.BatchWritten are queued in a locked list, and a timer later moves them into the list
 * view. Each move keeps only the newest 1000 rows and scrolls to the last one. A context menu
 * clears, copies, saves or selects rows, and opens the log directory. Icons and menu images are
 * rebuilt whenever the DPI changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// Tab page that owns the list view, the flush timer and the queue of entries not yet shown.
/// </summary>
sealed class LogTab : TabPage
{
    private ScaledListView listView;
    private CallbackTimer flushTimer;
    /// <summary>
    /// Shared between the logger's event handler and the timer flush, so every access to it locks
    /// on this list itself.
    /// </summary>
    private List<LogEntry> pendingEntries = new List<LogEntry>();

    /// <summary>
    /// Builds a new array on each access. Its order (first, second, third) is the image-index order
    /// that LogItem.GetImageIndex relies on.
    /// </summary>
    private static Image[][] IconSets => new[] { ThemeAssets.FirstIcons, ThemeAssets.SecondIcons, ThemeAssets.ThirdIcons };

    public LogTab()
    {
        // The layout must run before the resize handler is attached, because the handler is
        // attached to the list view that the layout creates.
        InitializeLayout();
        AttachResizeHandler();
        // Logger.BatchWritten is static, so it keeps this tab reachable until Dispose
        // unsubscribes.
        Logger.BatchWritten += this.OnEntriesLogged;
        // Entries reach the screen only on these ticks, about every 100 ms, so a burst of batches
        // is drawn in one update pass.
        this.flushTimer = new CallbackTimer { Interval = 100, Enabled = true, TickCallback = this.OnFlushTimerTick };
    }

    protected override void OnHandleCreated(EventArgs e)
    {
        base.OnHandleCreated(e);
        this.ApplyDpi(ControlDpi.Of(this));
    }

    protected override void OnDpiChangedAfterParent(EventArgs e)
    {
        base.OnDpiChangedAfterParent(e);
        this.ApplyDpi(ControlDpi.Of(this));
    }

    private void ApplyDpi(int dpi)
    {
        // ApplyDpi can run before the layout has created the list view, and then it does nothing.
        if (this.listView == null) return;
        // Rescales the 16-pixel base icons for the given DPI and refills the list's image list
        // from all three icon sets.
        DpiScaling.PopulateImageList(this.listView.SmallImageList, 16, dpi, IconSets);
        DpiScaling.ScaleToolStripItems(this.listView.ContextMenuStrip, 16, dpi);
    }

    public void RefreshItems()
    {
        this.ApplyDpi(ControlDpi.Of(this));

        // Colours are set when an item is created, so existing rows must be recoloured here to
        // pick up a theme change.
        foreach (var item in this.listView.Items.OfType<LogItem>()) item.ApplyColors();

        this.listView.Invalidate();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            Logger.BatchWritten -= this.OnEntriesLogged;
            this.listView?.Dispose();
            this.flushTimer?.Dispose();
        }
        base.Dispose(disposing);
    }

    private void OnEntriesLogged(object sender, LogEventArgs e)
    {
        // Only queues the entries and never touches the list view, so the control is changed only
        // inside FlushPending.
        lock (this.pendingEntries) this.pendingEntries.AddRange(e.Entries);
    }

    private void FlushPending()
    {
        lock (this.pendingEntries)
        {
            if (this.pendingEntries.Any())
            {
                this.listView.BeginUpdate();
                // Every queued entry becomes one LogItem, added in a single AddRange between
                // BeginUpdate and EndUpdate.
                this.listView.Items.AddRange(this.pendingEntries.Select(n => new LogItem(n)).ToArray());
                // Trimming comes after the add, so with 995 rows and 10 new entries the list
                // briefly holds 1005 rows, then the 5 oldest are removed.
                this.TrimItems();
                this.ScrollToEnd();
                this.listView.EndUpdate();

                // The queue is cleared only after the rows are added, while the lock is still
                // held, so no entry that arrives meanwhile is lost.
                this.pendingEntries.Clear();
            }
        }
    }

    /// <summary>
    /// Removes from index 0, the oldest row, until at most 1000 rows remain.
    /// </summary>
    private void TrimItems()
    {
        while (this.listView.Items.Count > 1000) this.listView.Items.RemoveAt(0);
    }

    private void ScrollToEnd()
    {
        // EnsureVisible can throw these two exception types, and they are swallowed so a failed
        // scroll does not stop the flush.
        try
        {
            if (this.listView.Items.Count > 0)
            {
                this.listView.EnsureVisible(this.listView.Items.Count - 1);
            }
        }
        catch (Exception ex) when (ex is NotImplementedException || ex is ArgumentOutOfRangeException)
        {
        }
    }

    private void InitializeLayout()
    {
        this.Text = ResourceStrings.GetString(44679);
        // The list view fills the tab and is kept in the field that the rest of the class uses.
        this.Controls.Add(this.listView = this.CreateListView());
        this.Padding = new Padding(3, 3, 3, 2);
        this.AutoScroll = true;
    }

    private void AttachResizeHandler()
    {
        this.listView.SizeChanged += this.OnListViewSizeChanged;
    }

    private ScaledListView CreateListView()
    {
        return new ScaledListView
        {
            GridLines = true,
            HeaderStyle = ColumnHeaderStyle.None,
            SmallImageList = this.CreateImageList(),
            Sorting = SortOrder.None,
            KeepItemForeColor = true,
            AutoArrange = false,
            HideSelection = false,
            ContextMenuStrip = this.CreateContextMenu(),
            ShowItemToolTips = true,
            ItemPadding = 2,
            ColumnHeaders = new[] { new ColumnHeader() },
            Dock = DockStyle.Fill,
            UseCompatibleStateImageBehavior = false,
            View = View.Details,
        };
    }

    private ImageList CreateImageList()
    {
        var images = new ImageList { ImageSize = new Size(16, 16), ColorDepth = ColorDepth.Depth32Bit, TransparentColor = Color.Transparent };
        // Starts with the first image of each set, one per entry kind, before ApplyDpi replaces
        // them with scaled ones.
        images.Images.AddRange(IconSets.Select(n => n[0]).ToArray());
        return images;
    }

    private ContextMenuStrip CreateContextMenu()
    {
        var obj = new ContextMenu();
        var obj1 = obj;
        // Nine slots, with separators at indexes 1, 4 and 7.
        var items = new ToolStripItem[9];
        var array = items;

        int num = 0;
        // The first five commands start disabled. OnContextMenuOpening enables them according to
        // the list's current state each time the menu opens.
        AppMenuItem menuItem1 = new AppMenuItem
        {
            Text = ResourceStrings.GetString(44743),
            Name = ResourceStrings.GetString(44571),
            ShortcutKeys = Keys.Control | Keys.L,
            ImagesProvider = () => ImageArrayCatalog.ImageArray17,
            Enabled = false,
            ClickHandler = OnClearClick
        };
        array[num] = menuItem1;

        items[1] = new ToolStripSeparator();
        
        num = 2;
        items[num] = new AppMenuItem
        {
            Text = ResourceStrings.GetString(44460),
            Name = ResourceStrings.GetString(44506),
            ShortcutKeys = Keys.Control | Keys.Shift | Keys.C,
            ImagesProvider = () => ImageArrayCatalog.ImageArray01,
            Enabled = false,
            ClickHandler = OnCopyAllClick
        };
        
        num = 3;
        items[num] = new AppMenuItem
        {
            Text = ResourceStrings.GetString(44482),
            Name = ResourceStrings.GetString(44531),
            ShortcutKeys = Keys.Control | Keys.C,
            ImagesProvider = () => ImageArrayCatalog.ImageArray01,
            Enabled = false,
            ClickHandler = OnCopySelectionClick
        };
        
        items[4] = new ToolStripSeparator();
        
        num = 5;
        items[num] = new AppMenuItem
        {
            Text = ResourceStrings.GetString(44517),
            Name = ResourceStrings.GetString(44307),
            ShortcutKeys = Keys.Control | Keys.S,
            ImagesProvider = () => ImageArrayCatalog.ImageArray36,
            Enabled = false,
            ClickHandler = OnSaveAsClick
        };
        
        num = 6;
        items[num] = new AppMenuItem
        {
            Text = ResourceStrings.GetString(44315),
            Name = ResourceStrings.GetString(44126),
            ShortcutKeys = Keys.Control | Keys.A,
            ImagesProvider = () => ImageArrayCatalog.ImageArray23,
            Enabled = false,
            ClickHandler = OnSelectAllClick
        };
        
        items[7] = new ToolStripSeparator();
        
        num = 8;
        // The only command that is always enabled, since it does not depend on the list's
        // contents.
        items[num] = new AppMenuItem()
        {
            Text = ResourceStrings.GetString(44105),
            ShortcutKeys = Keys.E | Keys.Control,
            ImagesProvider = () => ImageArrayCatalog.ImageArray33,
            Enabled = true,
            ClickHandler = (sender, e) => Logger.OpenLogDirectory()
        };
        obj1.MenuItems = items;
        obj.OpeningHandler = OnContextMenuOpening;
        return obj;
    }

    /// <summary>
    /// Joins each item's full MessageText, not the shortened display Text, and appends a resource
    /// string after every line. The null separator adds nothing between items.
    /// </summary>
    private string JoinLines(IEnumerable<ListViewItem> items) => string.Join(null, items.Cast<LogItem>().Select(n => n.MessageText + ResourceStrings.GetString(40912)));

    private string GetAllText() => this.JoinLines(this.listView.AllItems);

    private void SaveToFile()
    {
        using (var d = new SaveFileDialog
        {
            Filter = ResourceStrings.GetString(38408)
        })
        {
            // Writes only when the dialog returns OK, and replaces any existing file with UTF-8
            // text of all rows.
            if (DialogResult.OK == d.ShowDialog()) File.WriteAllText(d.FileName, this.GetAllText(), Encoding.UTF8);
        }
    }

    private void OnFlushTimerTick(object sender, EventArgs e) => this.FlushPending();

    /// <summary>
    /// Keeps the single column as wide as the list, minus two vertical scrollbar widths.
    /// </summary>
    private void OnListViewSizeChanged(object sender, EventArgs e) => this.listView.Columns[0].Width = this.listView.Width - SystemInformation.VerticalScrollBarWidth * 2;

    private void OnClearClick(object sender, EventArgs e) => this.listView.Items.Clear();

    private void OnCopyAllClick(object sender, EventArgs e) => ClipboardHelper.CopyText(this.GetAllText());

    private void OnCopySelectionClick(object sender, EventArgs e) => ClipboardHelper.CopyText(this.JoinLines(this.listView.SelectedItemArray));

    private void OnSaveAsClick(object sender, EventArgs e) => this.SaveToFile();

    private void OnSelectAllClick(object sender, EventArgs e) => this.listView.SelectAll();

    private void OnContextMenuOpening(object sender, CancelEventArgs e)
    {
        // These flags are recomputed every time the menu opens, so they reflect the list at that
        // moment. One item depends on the selection and the others depend on whether there are any
        // rows.
        listView.ContextMenuStrip.Items[ResourceStrings.GetString(39074)].Enabled = listView.HasItems;
        listView.ContextMenuStrip.Items[ResourceStrings.GetString(40861)].Enabled = listView.HasItems;
        listView.ContextMenuStrip.Items[ResourceStrings.GetString(38987)].Enabled = listView.HasSelection;
        listView.ContextMenuStrip.Items[ResourceStrings.GetString(38952)].Enabled = listView.HasItems;
        listView.ContextMenuStrip.Items[ResourceStrings.GetString(39143)].Enabled = listView.HasItems;
    }

    /// <summary>
    /// List row that keeps the full entry text for copy and save, and shows a shortened form.
    /// </summary>
    private class LogItem : ListViewItem
    {
        private readonly int kind;
        private readonly string text;

        public string MessageText => this.text;

        public LogItem(LogEntry entry)
        {
            this.text = entry.ToString();
            // Drops the first four characters when the text is longer than four. A 10-character
            // entry shows its last 6, and a 4-character entry is shown unchanged.
            this.Text = this.MessageText.Length > 4 ? this.MessageText.Substring(4) : this.MessageText;
            kind = entry.Kind;
            ImageIndex = this.GetImageIndex(kind);
            this.ApplyColors();
        }

        public void ApplyColors()
        {
            // The base colour follows the dark-theme setting. Kinds 2 and 3 then override it with
            // the theme's primary or secondary colour.
            this.ForeColor = AppSettings.Instance.UsesDarkTheme ? ThemeColors.TextColor : SystemColors.ControlText;
            if (2 == this.kind) this.ForeColor = ThemeAssets.PrimaryColor;
            if (3 == this.kind) this.ForeColor = ThemeAssets.SecondaryColor;
        }

        /// <summary>
        /// Kind 2 maps to index 1 and kind 3 to index 2. Every other kind, including 0, 1 and
        /// negative values, uses index 0.
        /// </summary>
        private int GetImageIndex(int entryKind)
        {
            switch (entryKind)
            {
                case 2: return 1;
                case 3: return 2;
                default: return 0;
            }
        }
    }
}
