/*
 * Shows an editable list of stored entries of one kind (`EntryKind`) and saves them back when the
 * user confirms. The constructor builds the designer controls, adds a list view sized from them,
 * wires events and then loads matching entries from `RuleStore`. Each row's `Tag` holds its
 * `StorageEntry`, which display, check-box toggling, editing, sorting and copying all read.
 * Toolbar buttons, drop-down items and context-menu items share one set of handlers, and
 * `UpdateActions` keeps their enabled state in step with the selection and clipboard. Subclasses
 * supply the extra columns, row cells, create/edit dialogs, texts and images.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

internal abstract partial class ItemListForm : MainForm6
{
    #region Constants
    /// <summary>
    /// Passed to the base constructor and also returned as `BaseMinimumSize`, so the form starts at
    /// and cannot shrink below this size.
    /// </summary>
    private static readonly Size VIEW_SIZE = new Size(700, 520);
    #endregion Constants

    /// <summary>
    /// Built in code by `CreateListView` rather than by the designer, so it only exists after
    /// `InitializeView` has run.
    /// </summary>
    private ListViewTags<StorageEntry> mListView;
    /// <summary>
    /// Created in `HookHandlers` and disposed and set to null in `DoOnClose`.
    /// </summary>
    private CallbackTimer mTimer;
    /// <summary>
    /// Kept as fields so that `UpdateActions` can copy each toolbar item's enabled state onto its
    /// context-menu twin. All six are assigned in `CreateContextMenu`.
    /// </summary>
    private AppMenuItem mContextEdit;
    private AppMenuItem mContextDel;
    private AppMenuItem mContextMoveUp;
    private AppMenuItem mContextMoveDown;
    private AppMenuItem mContextCopy;
    private AppMenuItem mContextPaste;

    /// <summary>
    /// Called by `DisplayItem` after the cells for Primary and Secondary have been added, so a
    /// subclass appends the cells for the columns it returns from `GetColumnHeaders`.
    /// </summary>
    protected abstract void FillRow(ListViewItem anItem);
    /// <summary>
    /// On true the new entry is appended as a row; on false nothing changes.
    /// </summary>
    protected abstract bool TryCreateEntry(out StorageEntry anEntry);
    /// <summary>
    /// The entry may be replaced through the `ref`. On true the row's `Tag` takes the result and
    /// the row is redrawn.
    /// </summary>
    protected abstract bool TryEditEntry(ref StorageEntry anEntry);
    protected abstract ColumnHeader[] GetColumnHeaders();
    /// <summary>
    /// Filters entries when loading and pasting, and picks which stored rules `SaveEntries`
    /// replaces.
    /// </summary>
    protected abstract int EntryKind { get; }
    protected abstract Image DefaultImage { get; }
    protected abstract string DialogTitle { get; }
    protected abstract string HeaderText { get; }
    protected abstract string DescriptionText { get; }
    protected abstract string HelpTopic { get; }

    /// <summary>
    /// Returned through `ButtonImages`; the default of null is what the base form receives unless a
    /// subclass overrides it.
    /// </summary>
    protected virtual Image[] DefaultImages
    {
        get { return null; }
    }

    #region Constructor
    /// <summary>
    /// The order matters: `InitializeView` needs the designer controls to size the list view,
    /// `HookHandlers` needs `mListView` to exist, and `LoadEntries` adds rows only after the
    /// handlers are attached.
    /// </summary>
    public ItemListForm() : base(VIEW_SIZE)
    {
        InitializeComponent();
        InitializeView();
        HookHandlers();
        LoadEntries();
    }
    #endregion

    #region Subscribers
    /// <summary>
    /// `BeginUpdate`/`EndUpdate` stops the list repainting once for every added row.
    /// </summary>
    private void LoadEntries()
    {
        mListView.BeginUpdate();
        CommonExtensions.ForEach(RuleStore.LoadRules().Where(anEntry => EntryKind == anEntry.Kind), AddEntry);
        mListView.EndUpdate();
    }
    /// <summary>
    /// `Checked` is set from `IsEnabled`, and `OnItemChecked` writes that same value back into the
    /// entry, so the entry is left unchanged.
    /// </summary>
    private void AddEntry(StorageEntry anEntry)
    {
        DisplayItem(mListView.Items.Add(new ListViewItem
                                        {
                                            Tag = anEntry,
                                            Checked = anEntry.IsEnabled,
                                        }));
    }
    #endregion Subscribers
    #region Methods

    /// <summary>
    /// Rebuilds every cell of a row from its `Tag`, so it serves both new rows and rows changed by
    /// editing. An empty Primary or Secondary shows a placeholder text instead of its pattern.
    /// Disabled entries are drawn in gray text.
    /// </summary>
    private void DisplayItem(ListViewItem anItem)
    {
        var entry = (StorageEntry)anItem.Tag;

        anItem.SubItems.Clear();
        anItem.SubItems.Add(entry.Primary.IsEmpty() ? ResourceStrings.GetString(27997) : entry.Primary.Pattern);
        anItem.SubItems.Add(entry.Secondary.IsEmpty() ? ResourceStrings.GetString(27815) : entry.Secondary.Pattern);

        FillRow(anItem);

        anItem.Checked = entry.IsEnabled;
        anItem.ForeColor = entry.IsEnabled ? SystemColors.WindowText : SystemColors.GrayText;
    }

    /// <summary>
    /// Hands `mListView.Scrolled` to the store together with `EntryKind`. It is called only from
    /// the OK button.
    /// </summary>
    private void SaveEntries()
    {
        RuleStore.ReplaceRulesOfKind(mListView.Scrolled, EntryKind);
    }

    /// <summary>
    /// Without a license the list is capped at five rows. With 4 rows the add goes ahead, giving 5;
    /// with 5 rows the message is shown and no dialog opens.
    /// </summary>
    private void AddNewEntry()
    {
        if (!AppState.IsLicensed && mListView.Items.Count >= 5)
        {
            MessageDialog.Show(ResourceStrings.GetString(27819), ResourceStrings.GetString(27890));
            return;
        }
        StorageEntry entry;
        if (TryCreateEntry(out entry))
        {
            AddEntry(entry);
        }
    }

    /// <summary>
    /// Uses only the first selected item. The Edit actions are enabled only for a single selection,
    /// and the double-click handler goes through `mButtonEdit.PerformClick`, which respects that
    /// enabled state.
    /// </summary>
    private void EditSelectedEntry()
    {
        if (!mListView.HasSelection)
        {
            return;
        }
        var item = mListView.SelectedItems[0];
        var entry = item.Tag as StorageEntry;
        if (TryEditEntry(ref entry))
        {
            item.Tag = entry;
            DisplayItem(item);
        }
    }

    /// <summary>
    /// Serializes `mListView.ItemsAdded` and places the result on the clipboard as text.
    /// </summary>
    private void CopySelectedEntries()
    {
        ClipboardHelper.CopyText(RuleStore.Serialize(mListView.ItemsAdded));
    }

    /// <summary>
    /// Entries of another kind are dropped, and each remaining entry is appended at the end as a
    /// new row.
    /// </summary>
    private void PasteEntries()
    {
        CommonExtensions.ForEach(RuleStore.Deserialize(ClipboardHelper.PasteText()).Where(anEntry => EntryKind == anEntry.Kind), AddEntry);
    }

    /// <summary>
    /// Replaces the designer's placeholder icon and texts with the subclass values before the list
    /// view is added.
    /// </summary>
    private void InitializeView()
    {
        mPictureBoxIcon.Image = DefaultImage;
        Text = DialogTitle;
        mLabelHeader.Text = HeaderText;
        mLabelDescription.Text = DescriptionText;
        Controls.Add(mListView = CreateListView());
    }

    /// <summary>
    /// The list fills the gap between the separator and the toolbar. With the designer layout the
    /// toolbar top is 459 (client height 491, bottom padding 3, toolbar height 29), so the height
    /// is 459 - 105 - 9 = 345 and the width is the separator's 754. `LayoutListView` later
    /// recomputes these bounds for the current DPI.
    /// </summary>
    private ListViewTags<StorageEntry> CreateListView()
    {
        var ret = new ListViewTags<StorageEntry>();
        ret.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        ret.CheckBoxes = true;
        ret.FullRowSelect = true;
        ret.GridLines = true;
        ret.HeaderStyle = ColumnHeaderStyle.Clickable;
        ret.HideSelection = false;
        ret.Location = new Point(10, 105);
        ret.Margin = new Padding(0, 0, 0, 20);
        ret.ShowItemToolTips = true;
        ret.Width = mSeparatorLine.Width;
        ret.Height = mToolstrip.Top - 105 - 9;
        ret.TabIndex = 0;
        ret.UseCompatibleStateImageBehavior = false;
        ret.View = View.Details;
        // Three fixed columns come first and the subclass columns follow. `ResizeColumns` keeps
        // the 30-pixel first column at its width, and `ColumnSorter` sorts that column by
        // `IsEnabled`.
        ret.ColumnHeaders = new[]
                            {
                                new ColumnHeader { Name = ResourceStrings.GetString(27663), Text = ResourceStrings.GetString(27729), Width = 30 },
                                new ColumnHeader { Name = ResourceStrings.GetString(27743), Text = ResourceStrings.GetString(21414), Width = 115 },
                                new ColumnHeader { Name = ResourceStrings.GetString(21423), Text = ResourceStrings.GetString(21458), Width = 150 }
                            }.Concat(GetColumnHeaders()).ToArray();
        ret.ContextMenuStrip = CreateContextMenu();
        return ret;
    }

    /// <summary>
    /// Context-menu items call `PerformClick` on the matching toolbar items, so every path reaches
    /// one handler here.
    /// </summary>
    private void HookHandlers()
    {
        Shown += (object a, EventArgs b) => ResizeColumns();
        FormClosed += DoOnClose;
        mHelpLink.Click += (object a, EventArgs b) => ShowHelpTopic(HelpTopic);
        mListView.SelectedIndexChanged += (object a, EventArgs b) => UpdateActions();
        mListView.SizeChanged += (object a, EventArgs b) => ResizeColumns();
        mListView.ItemChecked += OnItemChecked;
        mListView.ColumnClick += (object a, ColumnClickEventArgs b) => SortByColumn(b.Column);
        // Polls once a second so that Paste becomes enabled when the clipboard changes outside
        // this form, which raises no event here.
        mTimer = new CallbackTimer { Interval = 1000, Enabled = true, TickCallback = (object a, EventArgs b) => UpdateActions() };
        mListView.MouseDoubleClick += (object a, MouseEventArgs b) => mButtonEdit.PerformClick();
        mButtonAdd.Click += (object a, EventArgs b) => AddNewEntry();
        mButtonEdit.Click += (object a, EventArgs b) => EditSelectedEntry();
        mButtonDel.Click += (object a, EventArgs b) => mListView.RemoveSelectedItems();
        mOperationDropDownButton.DropDownOpening += (object a, EventArgs b) => UpdateActions();
        mMenuMoveUp.Click += (object a, EventArgs b) => mListView.MoveSelectedUp();
        mMenuMoveDown.Click += (object a, EventArgs b) => mListView.MoveSelectedDown();
        mMenuSelectAll.Click += (object a, EventArgs b) => mListView.SelectAll();
        mMenuInvertSelection.Click += (object a, EventArgs b) => mListView.InvertSelection();
        mMenuCopy.Click += (object a, EventArgs b) => CopySelectedEntries();
        mMenuPaste.Click += (object a, EventArgs b) => PasteEntries();
        // Only OK saves. Cancel closes without calling `SaveEntries`.
        mButtonOk.Click += (object a, EventArgs b) =>
        {
            SaveEntries();
            CloseWithResult(DialogResult.OK);
        };
        mButtonCancel.Click += (object a, EventArgs b) => CloseWithResult(DialogResult.Cancel);
    }

    /// <summary>
    /// Each toolbar and menu image is rescaled from a 16-pixel base. The list view is laid out
    /// again afterwards because its bounds come from DPI-scaled margins and the toolbar's position.
    /// </summary>
    protected override void ApplyDpiScaling(int aDpi)
    {
        base.ApplyDpiScaling(aDpi);
        DpiScaling.ScaleToolStripIconSize(mToolstrip, 16, aDpi);
        DpiScaling.ScaleToolStripItemImage(mButtonAdd, 16, aDpi, ImageArrayCatalog.ImageArray06);
        DpiScaling.ScaleToolStripItemImage(mButtonEdit, 16, aDpi, ImageArrayCatalog.ImageArray09);
        DpiScaling.ScaleToolStripItemImage(mButtonDel, 16, aDpi, ImageArrayCatalog.ImageArray17);
        DpiScaling.ScaleToolStripItemImage(mButtonCancel, 16, aDpi, ImageArrayCatalog.ImageArray45);
        DpiScaling.ScaleToolStripItemImage(mButtonOk, 16, aDpi, ImageArrayCatalog.ImageArray44);
        DpiScaling.ScaleToolStripItemImage(mOperationDropDownButton, 16, aDpi, ImageArrayCatalog.ImageArray21);
        DpiScaling.ScaleToolStripItemImage(mMenuCopy, 16, aDpi, ImageArrayCatalog.ImageArray01);
        DpiScaling.ScaleToolStripItemImage(mMenuPaste, 16, aDpi, ImageArrayCatalog.ImageArray22);
        DpiScaling.ScaleToolStripItemImage(mMenuMoveUp, 16, aDpi, ImageArrayCatalog.ImageArray29);
        DpiScaling.ScaleToolStripItemImage(mMenuMoveDown, 16, aDpi, ImageArrayCatalog.ImageArray30);
        DpiScaling.ScaleToolStripItemImage(mMenuSelectAll, 16, aDpi, ImageArrayCatalog.ImageArray23);
        DpiScaling.ScaleToolStripItemImage(mMenuInvertSelection, 16, aDpi, ImageArrayCatalog.ImageArray24);
        DpiScaling.ScaleToolStripIconSize(mOperationDropDownButton.DropDown, 16, aDpi);
        DpiScaling.ScaleToolStripItems(mListView.ContextMenuStrip, 16, aDpi);
        LayoutListView(aDpi);
    }

    protected override PictureBox LogoBox
    {
        get { return mPictureBoxIcon; }
    }

    protected override Image[] ButtonImages
    {
        get { return DefaultImages; }
    }

    protected override Size BaseMinimumSize
    {
        get { return VIEW_SIZE; }
    }

    /// <summary>
    /// The first column stays fixed and the rest share the remaining width equally. Example: client
    /// width 754, first column 30 and a 17-pixel scroll bar leave 707; with four other columns each
    /// gets 707 / 4 = 176 by integer division. There are always at least three columns, so the
    /// divisor is never zero.
    /// </summary>
    private void ResizeColumns()
    {
        int availableWidth = mListView.ClientSize.Width - mListView.Columns[0].Width - SystemInformation.VerticalScrollBarWidth;
        CommonExtensions.ForEach(mListView.Columns.Cast<ColumnHeader>().Skip(1), (ColumnHeader aColumn) => aColumn.Width = availableWidth / (mListView.Columns.Count - 1));
    }

    /// <summary>
    /// Margins of 10, 105, 10 and 9 pixels are scaled to the DPI. `Math.Max` keeps the width and
    /// height at zero rather than negative when the form is too small.
    /// </summary>
    private void LayoutListView(int aDpi)
    {
        int left = DpiScaling.ScaleValue(10, aDpi);
        int top = DpiScaling.ScaleValue(105, aDpi);
        int right = DpiScaling.ScaleValue(10, aDpi);
        int bottom = DpiScaling.ScaleValue(9, aDpi);
        mListView.Bounds = new Rectangle(left, top, Math.Max(0, ClientSize.Width - left - right), Math.Max(0, mToolstrip.Top - top - bottom));
    }

    /// <summary>
    /// The sorter is created on the first header click and then reused, so each column keeps its
    /// own sort direction between clicks.
    /// </summary>
    private void SortByColumn(int aColumn)
    {
        if (mListView.ListViewItemSorter == null)
        {
            mListView.ListViewItemSorter = new ColumnSorter();
        }
        var sorter = mListView.ListViewItemSorter as ColumnSorter;
        sorter.SortColumn = aColumn;
        mListView.Sort();
        ListViewExtensions.ApplySortIndicator(mListView, sorter.SortColumn, sorter.CurrentSortOrder);
    }

    /// <summary>
    /// Edit needs exactly one selected row; Delete, Move and Copy need at least one. Paste is
    /// enabled only if the clipboard text deserializes; the parsed entries are thrown away.
    /// </summary>
    private void UpdateActions()
    {
        mButtonEdit.Enabled = mListView.HasSingleSelection;
        mContextEdit.Enabled = mButtonEdit.Enabled;
        mButtonDel.Enabled = mListView.HasSelection;
        mContextDel.Enabled = mButtonDel.Enabled;
        mMenuMoveUp.Enabled = mListView.HasSelection;
        mContextMoveUp.Enabled = mMenuMoveUp.Enabled;
        mMenuMoveDown.Enabled = mListView.HasSelection;
        mContextMoveDown.Enabled = mMenuMoveDown.Enabled;
        mMenuCopy.Enabled = mListView.HasSelection;
        mContextCopy.Enabled = mMenuCopy.Enabled;
        StorageEntry[] pasted;
        mMenuPaste.Enabled = RuleStore.TryDeserialize(ClipboardHelper.PasteText(), out pasted);
        mContextPaste.Enabled = mMenuPaste.Enabled;
    }

    /// <summary>
    /// Each item mirrors a toolbar action and forwards to it through `PerformClick`, so a disabled
    /// toolbar item also blocks its menu item. Add, Select All, Invert Selection, Save and Cancel
    /// have no field because their enabled state never changes.
    /// </summary>
    private ContextMenuStrip CreateContextMenu()
    {
        var ret = new global::ContextMenu();
        ret.MenuItems = new ToolStripItem[]
                        {
                            new AppMenuItem { Text = ResourceStrings.GetString(21202), Images = ImageArrayCatalog.ImageArray06, ShortcutKeys = Keys.Insert, ClickHandler = (object a, EventArgs b) => mButtonAdd.PerformClick() },
                            mContextEdit = new AppMenuItem { Text = ResourceStrings.GetString(21187), Enabled = false, Images = ImageArrayCatalog.ImageArray09, ShortcutKeys = Keys.F2, ClickHandler = (object a, EventArgs b) => mButtonEdit.PerformClick() },
                            mContextDel = new AppMenuItem { Text = ResourceStrings.GetString(21246), Enabled = false, Images = ImageArrayCatalog.ImageArray17, ShortcutKeys = Keys.Delete, ClickHandler = (object a, EventArgs b) => mButtonDel.PerformClick() },
                            new ToolStripSeparator(),
                            mContextMoveUp = new AppMenuItem { Text = ResourceStrings.GetString(21224), Enabled = false, Images = ImageArrayCatalog.ImageArray29, ShortcutKeys = Keys.Control | Keys.Up, ClickHandler = (object a, EventArgs b) => mMenuMoveUp.PerformClick() },
                            mContextMoveDown = new AppMenuItem { Text = ResourceStrings.GetString(20993), Enabled = false, Images = ImageArrayCatalog.ImageArray30, ShortcutKeys = Keys.Control | Keys.Down, ClickHandler = (object a, EventArgs b) => mMenuMoveDown.PerformClick() },
                            new ToolStripSeparator(),
                            new AppMenuItem { Text = ResourceStrings.GetString(21048), Images = ImageArrayCatalog.ImageArray23, ShortcutKeys = Keys.Control | Keys.A, ClickHandler = (object a, EventArgs b) => mMenuSelectAll.PerformClick() },
                            new AppMenuItem { Text = ResourceStrings.GetString(21037), Images = ImageArrayCatalog.ImageArray24, ShortcutKeys = Keys.Control | Keys.I, ClickHandler = (object a, EventArgs b) => mMenuInvertSelection.PerformClick() },
                            new ToolStripSeparator(),
                            mContextCopy = new AppMenuItem { Text = ResourceStrings.GetString(21084), Enabled = false, ImagesProvider = () => ImageArrayCatalog.ImageArray01, ShortcutKeys = Keys.Control | Keys.C, ClickHandler = (object a, EventArgs b) => mMenuCopy.PerformClick() },
                            mContextPaste = new AppMenuItem { Text = ResourceStrings.GetString(21115), Enabled = false, ImagesProvider = () => ImageArrayCatalog.ImageArray22, ShortcutKeys = Keys.Control | Keys.V, ClickHandler = (object a, EventArgs b) => mMenuPaste.PerformClick() },
                            new ToolStripSeparator(),
                            new AppMenuItem { Text = ResourceStrings.GetString(20880), Images = ImageArrayCatalog.ImageArray44, ShortcutKeys = Keys.Control | Keys.S, ClickHandler = (object a, EventArgs b) => mButtonOk.PerformClick() },
                            new AppMenuItem { Text = ResourceStrings.GetString(20899), Images = ImageArrayCatalog.ImageArray45, ShortcutKeys = Keys.Control | Keys.Escape, ClickHandler = (object a, EventArgs b) => mButtonCancel.PerformClick() }
                        };
        // Refreshes the enabled states just before the menu is shown, so they do not wait for the
        // next timer tick.
        ret.OpeningHandler = (object a, CancelEventArgs b) => UpdateActions();
        return ret;
    }

    /// <summary>
    /// Disposes `mContainer` only when it is set and managed resources are being released, then
    /// lets the base form dispose the rest.
    /// </summary>
    protected override void Dispose(bool hasManagedResources)
    {
        if (hasManagedResources && (null != mContainer))
        {
            mContainer.Dispose();
        }
        base.Dispose(hasManagedResources);
    }
    #endregion Methods

    #region Event handlers

    /// <summary>
    /// Stops the polling timer so that `UpdateActions` does not run after the form has closed.
    /// Setting the field to null makes a second call do nothing.
    /// </summary>
    private void DoOnClose(object a, FormClosedEventArgs b)
    {
        if (null != mTimer)
        {
            mTimer.Dispose();
        }
        mTimer = null;
    }

    /// <summary>
    /// Writes the check state straight into the entry in the row's `Tag` and grays the row out when
    /// it is unchecked, matching what `DisplayItem` draws.
    /// </summary>
    private static void OnItemChecked(object sender, ItemCheckedEventArgs e)
    {
        ((StorageEntry)e.Item.Tag).IsEnabled = e.Item.Checked;
        e.Item.ForeColor = e.Item.Checked ? SystemColors.WindowText : SystemColors.GrayText;
    }
    #endregion Event handlers

    /// <summary>
    /// Remembers a direction for each column in `sortOrders`. Setting `SortColumn` flips that
    /// column's direction: a column not yet seen is added as Ascending and at once flipped, so the
    /// first click on any column sorts descending and the second ascending. The constructor seeds
    /// column 0 as Ascending, so column 0 behaves the same way.
    /// </summary>
    private class ColumnSorter : IComparer
    {
        private int sortColumn;
        public Dictionary<int, SortOrder> sortOrders = new Dictionary<int, SortOrder>();

        public ColumnSorter()
        {
            sortOrders.Add(sortColumn, SortOrder.Ascending);
        }

        public int SortColumn
        {
            get { return sortColumn; }
            set
            {
                sortColumn = value;
                if (!sortOrders.ContainsKey(sortColumn))
                {
                    sortOrders.Add(sortColumn, SortOrder.Ascending);
                }
                if (SortOrder.Ascending == sortOrders[sortColumn])
                {
                    sortOrders[sortColumn] = SortOrder.Descending;
                    return;
                }
                sortOrders[sortColumn] = SortOrder.Ascending;
            }
        }

        /// <summary>
        /// -1 for Descending and 1 for Ascending; it multiplies every result of `Compare`.
        /// </summary>
        private int Direction
        {
            get { return SortOrder.Ascending != sortOrders[sortColumn] ? -1 : 1; }
        }

        /// <summary>
        /// Falls back to Ascending for a column not in `sortOrders`, so this getter never throws
        /// for a missing key.
        /// </summary>
        public SortOrder CurrentSortOrder
        {
            get
            {
                if (!sortOrders.ContainsKey(sortColumn))
                {
                    return SortOrder.Ascending;
                }
                return sortOrders[sortColumn];
            }
        }

        /// <summary>
        /// Column 0 compares `IsEnabled`, and false sorts before true, so an ascending sort lists
        /// disabled entries first. Other columns compare cell text ignoring case, and a row with no
        /// cell at that index counts as empty text.
        /// </summary>
        public int Compare(object x, object y)
        {
            int result;
            if (CompareNulls(x, y, out result))
            {
                return result * Direction;
            }
            var itemX = x as ListViewItem;
            var itemY = y as ListViewItem;
            if (SortColumn == 0)
            {
                return (itemX.Tag as StorageEntry).IsEnabled.CompareTo((itemY.Tag as StorageEntry).IsEnabled) * Direction;
            }
            string textX = SortColumn < itemX.SubItems.Count ? itemX.SubItems[SortColumn].Text : string.Empty;
            string textY = SortColumn < itemY.SubItems.Count ? itemY.SubItems[SortColumn].Text : string.Empty;
            return string.Compare(textX, textY, true) * Direction;
        }

        /// <summary>
        /// Returns true when at least one side is null and sets the result: both null are equal,
        /// and a null sorts before a non-null.
        /// </summary>
        private static bool CompareNulls(object x, object y, out int result)
        {
            result = 0;
            if (x == null && y == null)
            {
                return true;
            }
            if (x == null)
            {
                result = -1;
                return true;
            }
            if (y == null)
            {
                result = 1;
                return true;
            }
            return false;
        }
    }
}
