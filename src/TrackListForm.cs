/*
 * Shows a dialog in which a list of EditorState entries can be inserted, edited, duplicated,
 * deleted, reordered, enabled or disabled, and imported or exported as JSON. Each list row keeps
 * its EditorState in Tag, and UpdateItem turns that state into the row's cells, so every edit path
 * ends by replacing or changing the Tag and redrawing through UpdateItem. The toolbar buttons, the
 * More drop-down, the context menu and the list's key handler all lead to the same few action
 * methods; the menu and key paths get there by calling PerformClick on the matching toolbar item.
 * UpdateCommandStates enables those items from the current selection, and the Tracks property
 * hands the list back as Clone results.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using cylelin.ui.Properties;

internal sealed class TrackListForm : MainForm6
{
    /// <summary>
    /// Assigned only inside CreateContextMenu so UpdateCommandStates can enable or disable these
    /// context menu entries alongside their toolbar counterparts.
    /// </summary>
    private AppMenuItem editMenuItem;
    private AppMenuItem deleteMenuItem;
    private AppMenuItem duplicateMenuItem;
    private AppMenuItem moveUpMenuItem;
    private AppMenuItem moveDownMenuItem;
    private AppMenuItem exportMenuItem;
    private IContainer components;
    private PictureBox logoPictureBox;
    /// <summary>
    /// Serves both as the size passed to the base constructor and as the minimum size the base form
    /// enforces.
    /// </summary>
    private static readonly Size BaseSize = new Size(730, 490);
    private TextLabel messageLabel;
    private TextLabel titleLabel;
    private SeparatorLine separatorLine;
    private AgrSpecialization trackList;
    private ColumnHeader checkColumn;
    private ColumnHeader nameColumn;
    private ColumnHeader kindColumn;
    private ColumnHeader expressionColumn;
    private DpiAwareToolStrip bottomToolStrip;
    private ToolStripButton insertButton;
    private ToolStripButton editButton;
    private ToolStripButton deleteButton;
    private ToolStripButton cancelButton;
    private ToolStripButton saveButton;
    private ToolStripDropDownButton moreButton;
    private ToolStripMenuItem duplicateItem;
    private ToolStripSeparator firstSeparator;
    private ToolStripMenuItem moveUpItem;
    private ToolStripMenuItem moveDownItem;
    private ToolStripSeparator secondSeparator;
    private ToolStripMenuItem importItem;
    private ToolStripMenuItem exportItem;

    protected override PictureBox LogoBox => this.logoPictureBox;

    protected override Image[] ButtonImages => ImageSets.SecondImages;

    protected override Size BaseMinimumSize => TrackListForm.BaseSize;

    public EditorState[] Tracks
    {
        get
        {
            // Builds a new array by calling Clone on each EditorState taken from the list, in the
            // list's order.
            return Enumerable.ToArray(Enumerable.Select(this.trackList.Scrolled, (EditorState a) => a.Clone()));
        }
    }

    /// <summary>
    /// A null argument is replaced by an empty array, because Array.ForEach in AddTracks throws on
    /// null. The controls must exist before the context menu is attached and events are hooked.
    /// </summary>
    public TrackListForm(EditorState[] a)
      : base(TrackListForm.BaseSize)
    {
        this.InitializeComponent();
        this.trackList.ContextMenuStrip = this.CreateContextMenu();
        this.HookEvents();
        if (a == null)
            a = new EditorState[0];
        this.AddTracks(a);
        MainForm6.ApplyThemeToForm(this);
        MainForm6.ApplyDarkModeIfActive(this);
    }

    private void AddTracks(EditorState[] a)
    {
        // BeginUpdate and EndUpdate suspend list redrawing so a large array is painted once rather
        // than per row.
        this.trackList.BeginUpdate();
        Array.ForEach<EditorState>(a, this.AddTrackCopy);
        this.trackList.EndUpdate();
    }

    private void AddTrack(EditorState a)
    {
        // The row's check box starts from Enabled; UpdateItem then fills the visible cells from
        // the same state.
        this.UpdateItem(this.trackList.Items.Add(new ListViewItem()
        {
            Tag = (object)a,
            Checked = a.Enabled
        }));
    }

    private void UpdateItem(ListViewItem a)
    {
        EditorState tag = (EditorState)a.Tag;
        // Clearing the subitems and blanking Text leaves the first column holding only the check
        // box; the three added subitems then land in the Name, Match and Conditions columns, the
        // order set in InitializeComponent.
        a.SubItems.Clear();
        a.Text = string.Empty;
        a.SubItems.Add(tag.Title);
        a.SubItems.Add(ChoiceTable.Labels[tag.Mode]);
        a.SubItems.Add(tag.Expression);
        a.ToolTipText = tag.Expression;
        a.Checked = tag.Enabled;
        // Disabled entries are drawn in grey, matching the colour rule in the ItemChecked handler.
        a.ForeColor = !tag.Enabled ? SystemColors.GrayText : SystemColors.WindowText;
    }

    private void InsertTrack()
    {
        // A null state opens the editor empty; the new entry is appended only when the dialog ends
        // with OK.
        using (ListEditorForm a = new ListEditorForm(null))
        {
            if (DialogResult.OK != a.ShowDialog())
                return;
            this.AddTrack(a.State);
        }
    }

    private void EditSelectedTrack()
    {
        // Editing needs exactly one selected row. On OK the row's Tag is replaced by the dialog's
        // state and the row redrawn; any other result leaves the row untouched.
        if (!this.trackList.HasSingleSelection)
            return;
        ListViewItem selectedItem = this.trackList.SelectedItems[0];
        using (ListEditorForm a = new ListEditorForm((EditorState)selectedItem.Tag))
        {
            if (DialogResult.OK != a.ShowDialog())
                return;
            selectedItem.Tag = (object)a.State;
            this.UpdateItem(selectedItem);
        }
    }

    private void DuplicateSelectedTrack()
    {
        if (!this.trackList.HasSingleSelection)
            return;
        EditorState a1 = ((EditorState)this.trackList.SelectedItems[0].Tag).Clone();
        // The copy is appended at the end of the list, not next to the source; a title "Images"
        // becomes "Images (copy)".
        a1.Title += " (copy)";
        this.AddTrack(a1);
    }

    private void ImportTracks()
    {
        using (var a = new OpenFileDialog()
        {
            Filter = "JSON|*.json"
        })
        {
            if (DialogResult.OK != a.ShowDialog())
                return;
            try
            {
                // Imported entries are appended after the existing rows, not merged. A read or
                // parse failure is caught below before BeginUpdate runs.
                EditorState[] imported = EditorState.Deserialize(File.ReadAllText(a.FileName));
                this.trackList.BeginUpdate();
                try
                {
                    Array.ForEach<EditorState>(imported, this.AddImportedTrack);
                }
                finally
                {
                    // The finally block ends the update even if adding a row throws, so the list
                    // does not stay frozen.
                    this.trackList.EndUpdate();
                }
                this.UpdateCommandStates();
                this.RefreshListView();
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred when opening filter list. Error message is: " + ex.Message, Messages.ServiceUrl, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
    }

    private void ExportTracks()
    {
        // Export runs only while at least one row is selected; the text written comes from the
        // list's ItemsAdded collection.
        if (!this.trackList.HasSelection)
            return;
        using (var a = new SaveFileDialog()
        {
            FileName = "s3filters",
            Filter = "JSON - Javascript serialized object|*.json"
        })
        {
            if (DialogResult.OK != a.ShowDialog())
                return;
            try
            {
                // Write and serialization errors are reported in a message box and the dialog
                // stays open.
                File.WriteAllText(a.FileName, EditorState.Serialize(this.trackList.ItemsAdded));
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred when saving filter list. Error message is: " + ex.Message, Messages.ServiceUrl, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
    }

    private void HookEvents()
    {
        this.trackList.SelectedIndexChanged += new EventHandler(this.OnListSelectionChanged);
        this.trackList.SizeChanged += new EventHandler(this.OnListSizeChanged);
        // Keeps each entry's Enabled flag in step with its check box and regreys the row, so
        // toggling a check box needs no UpdateItem call.
        this.trackList.ItemChecked += (ItemCheckedEventHandler)((a, b) =>
        {
            ((EditorState)b.Item.Tag).Enabled = b.Item.Checked;
            b.Item.ForeColor = !b.Item.Checked ? SystemColors.GrayText : SystemColors.WindowText;
        });
        this.duplicateItem.Click += new EventHandler(this.OnDuplicateClick);
        this.saveButton.Click += new EventHandler(this.OnSaveClick);
        this.trackList.MouseDoubleClick += new MouseEventHandler(this.OnListDoubleClick);
        this.moveDownItem.Click += new EventHandler(this.OnMoveDownClick);
        this.cancelButton.Click += new EventHandler(this.OnCancelClick);
        this.exportItem.Click += new EventHandler(this.OnExportClick);
        this.moveUpItem.Click += new EventHandler(this.OnMoveUpClick);
        this.insertButton.Click += new EventHandler(this.OnInsertClick);
        this.trackList.KeyUp += new KeyEventHandler(this.OnListKeyUp);
        Shown += new EventHandler(this.OnShown);
        this.editButton.Click += new EventHandler(this.OnEditClick);
        this.deleteButton.Click += new EventHandler(this.OnDeleteClick);
        this.moreButton.DropDownOpening += new EventHandler(this.OnMoreDropDownOpening);
        this.importItem.Click += new EventHandler(this.OnImportClick);
    }

    /// <summary>
    /// The argument is passed through to DpiScaling with base sizes of 16 for icons, 35 for the
    /// check column and 9 for the gap above the toolbar.
    /// </summary>
    protected override void ApplyDpiScaling(int a)
    {
        base.ApplyDpiScaling(a);
        DpiScaling.ScaleToolStripIconSize(this.bottomToolStrip, 16, a);
        DpiScaling.ScaleToolStripItemImage((ToolStripItem)this.insertButton, 16, a, ImageArrayCatalog.ImageArray06);
        DpiScaling.ScaleToolStripItemImage((ToolStripItem)this.editButton, 16, a, ImageArrayCatalog.ImageArray09);
        DpiScaling.ScaleToolStripItemImage((ToolStripItem)this.deleteButton, 16, a, ImageArrayCatalog.ImageArray17);
        DpiScaling.ScaleToolStripItemImage((ToolStripItem)this.cancelButton, 16, a, ImageArrayCatalog.ImageArray45);
        DpiScaling.ScaleToolStripItemImage((ToolStripItem)this.saveButton, 16, a, ImageArrayCatalog.ImageArray44);
        DpiScaling.ScaleToolStripItemImage((ToolStripItem)this.moreButton, 16, a, ImageArrayCatalog.ImageArray21);
        DpiScaling.ScaleToolStripIconSize(this.moreButton.DropDown, 16, a);
        DpiScaling.ScaleToolStripItemImage((ToolStripItem)this.duplicateItem, 16, a, ImageArrayCatalog.ImageArray01);
        DpiScaling.ScaleToolStripItemImage((ToolStripItem)this.moveUpItem, 16, a, ImageArrayCatalog.ImageArray29);
        DpiScaling.ScaleToolStripItemImage((ToolStripItem)this.moveDownItem, 16, a, ImageArrayCatalog.ImageArray30);
        DpiScaling.ScaleToolStripItemImage((ToolStripItem)this.importItem, 16, a, ImageArrayCatalog.ImageArray35);
        DpiScaling.ScaleToolStripItemImage((ToolStripItem)this.exportItem, 16, a, ImageArrayCatalog.ImageArray36);
        DpiScaling.ScaleToolStripItems(this.trackList.ContextMenuStrip, 16, a);
        this.checkColumn.Width = DpiScaling.ScaleValue(35, a);
        // Stretches the list down to the scaled gap above the toolbar; with an unscaled gap of 9,
        // a toolbar top of 640 and a list top of 105 the height is 526. Math.Max keeps it from
        // going negative on a tiny form.
        this.trackList.Height = Math.Max(0, this.bottomToolStrip.Top - DpiScaling.ScaleValue(9, a) - this.trackList.Top);
        this.ResizeColumns();
    }

    private void ResizeColumns()
    {
        // Space left after the check column and a vertical scroll bar is split 30% name, 20% match
        // and the rest conditions. For a client width of 827, a check column of 35 and a 17-pixel
        // scroll bar: 775 left, name 232, match 155, conditions 388.
        int width = this.trackList.ClientSize.Width - this.checkColumn.Width - SystemInformation.VerticalScrollBarWidth;
        this.nameColumn.Width = (int)((double)width * 0.3);
        this.kindColumn.Width = (int)((double)width * 0.2);
        // Taking the remainder absorbs the truncation from the two casts, so the three columns
        // always add up to the full width.
        this.expressionColumn.Width = width - this.nameColumn.Width - this.kindColumn.Width;
        this.RefreshListView();
    }

    private void RefreshListView()
    {
        // Skipped until the native list window exists, since Handle would otherwise force its
        // creation early.
        if (!this.trackList.IsHandleCreated)
            return;
        NativeMethods.SendMessage(this.trackList.Handle, 4116U, IntPtr.Zero, IntPtr.Zero);
    }

    private void UpdateCommandStates()
    {
        // Edit and duplicate need exactly one selected row; delete, move and export need at least
        // one. The context menu entries then copy their toolbar twins' states.
        this.editButton.Enabled = this.trackList.HasSingleSelection;
        this.deleteButton.Enabled = this.trackList.HasSelection;
        this.moveUpItem.Enabled = this.trackList.HasSelection;
        this.moveDownItem.Enabled = this.trackList.HasSelection;
        this.duplicateItem.Enabled = this.trackList.HasSingleSelection;
        this.exportItem.Enabled = this.trackList.HasSelection;
        this.deleteMenuItem.Enabled = this.deleteButton.Enabled;
        this.exportMenuItem.Enabled = this.exportItem.Enabled;
        this.duplicateMenuItem.Enabled = this.duplicateItem.Enabled;
        this.editMenuItem.Enabled = this.editButton.Enabled;
        this.moveUpMenuItem.Enabled = this.moveUpItem.Enabled;
        this.moveDownMenuItem.Enabled = this.moveDownItem.Enabled;
    }

    private ContextMenuStrip CreateContextMenu()
    {
        // Every click handler forwards to the matching toolbar item's PerformClick, which does
        // nothing for a disabled item, so a disabled command cannot run through the menu either.
        // Insert, Import, Save and Cancel have no stored field and stay enabled.
        return new ContextMenu()
        {
            MenuItems = new ToolStripItem[14]
            {
                (ToolStripItem) new AppMenuItem() { Text = "Insert", Images = ImageArrayCatalog.ImageArray06, ShortcutKeys = Keys.Insert, ClickHandler = new EventHandler(this.OnInsertMenuClick) },
                (ToolStripItem) (this.editMenuItem = new AppMenuItem() { Text = "Edit", Enabled = false, Images = ImageArrayCatalog.ImageArray09, ShortcutKeys = Keys.F2, ClickHandler = new EventHandler(this.OnEditMenuClick) }),
                (ToolStripItem) (this.deleteMenuItem = new AppMenuItem() { Text = "Delete", Enabled = false, Images = ImageArrayCatalog.ImageArray17, ShortcutKeys = Keys.Delete, ClickHandler = new EventHandler(this.OnDeleteMenuClick) }),
                (ToolStripItem) new ToolStripSeparator(),
                (ToolStripItem) (this.duplicateMenuItem = new AppMenuItem() { Text = "Duplicate", Enabled = false, ImagesProvider = (Func<Image[]>) (() => ImageArrayCatalog.ImageArray01), ShortcutKeys = (Keys.D | Keys.Control), ClickHandler = new EventHandler(this.OnDuplicateMenuClick) }),
                (ToolStripItem) new ToolStripSeparator(),
                (ToolStripItem) (this.moveUpMenuItem = new AppMenuItem() { Text = "Move up", Enabled = false, Images = ImageArrayCatalog.ImageArray29, ShortcutKeys = (Keys.Up | Keys.Control), ClickHandler = new EventHandler(this.OnMoveUpMenuClick) }),
                (ToolStripItem) (this.moveDownMenuItem = new AppMenuItem() { Text = "Move down", Enabled = false, Images = ImageArrayCatalog.ImageArray30, ShortcutKeys = (Keys.Down | Keys.Control), ClickHandler = new EventHandler(this.OnMoveDownMenuClick) }),
                (ToolStripItem) new ToolStripSeparator(),
                (ToolStripItem) new AppMenuItem() { Text = "Import", Images = ImageArrayCatalog.ImageArray35, ShortcutKeys = (Keys.I | Keys.Control), ClickHandler = new EventHandler(this.OnImportMenuClick) },
                (ToolStripItem) (this.exportMenuItem = new AppMenuItem() { Text = "Export", Enabled = false, Images = ImageArrayCatalog.ImageArray36, ShortcutKeys = (Keys.E | Keys.Control), ClickHandler = new EventHandler(this.OnExportMenuClick) }),
                (ToolStripItem) new ToolStripSeparator(),
                (ToolStripItem) new AppMenuItem() { Text = "Save", Images = ImageArrayCatalog.ImageArray44, ShortcutKeys = (Keys.S | Keys.Control), ClickHandler = new EventHandler(this.OnSaveMenuClick) },
                (ToolStripItem) new AppMenuItem() { Text = "Cancel", Images = ImageArrayCatalog.ImageArray45, ShortcutKeys = (Keys.Escape | Keys.Control), ClickHandler = new EventHandler(this.OnCancelMenuClick) }
            },
            OpeningHandler = new CancelEventHandler(this.OnContextMenuOpening)
        };
    }

    protected override void Dispose(bool a)
    {
        if (a && this.components != null)
            this.components.Dispose();
        base.Dispose(a);
    }

    /// <summary>
    /// Builds and lays out the controls; edit, delete, duplicate, move and export start disabled
    /// until UpdateCommandStates runs from the Shown handler.
    /// </summary>
    private void InitializeComponent()
    {
        this.logoPictureBox = new PictureBox();
        this.messageLabel = new TextLabel();
        this.titleLabel = new TextLabel();
        this.separatorLine = new SeparatorLine();
        this.trackList = new AgrSpecialization();
        this.checkColumn = new ColumnHeader();
        this.nameColumn = new ColumnHeader();
        this.kindColumn = new ColumnHeader();
        this.expressionColumn = new ColumnHeader();
        this.bottomToolStrip = new DpiAwareToolStrip();
        this.insertButton = new ToolStripButton();
        this.editButton = new ToolStripButton();
        this.deleteButton = new ToolStripButton();
        this.cancelButton = new ToolStripButton();
        this.saveButton = new ToolStripButton();
        this.moreButton = new ToolStripDropDownButton();
        this.duplicateItem = new ToolStripMenuItem();
        this.firstSeparator = new ToolStripSeparator();
        this.moveUpItem = new ToolStripMenuItem();
        this.moveDownItem = new ToolStripMenuItem();
        this.secondSeparator = new ToolStripSeparator();
        this.importItem = new ToolStripMenuItem();
        this.exportItem = new ToolStripMenuItem();
        ((ISupportInitialize)this.logoPictureBox).BeginInit();
        this.bottomToolStrip.SuspendLayout();
        this.SuspendLayout();
        this.logoPictureBox.Image = (Image)Resources.Image082;
        this.logoPictureBox.Location = new Point(16, 15);
        this.logoPictureBox.Margin = new Padding(4);
        this.logoPictureBox.Name = "scnPicture";
        this.logoPictureBox.Size = new Size(48, 48);
        this.logoPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
        this.logoPictureBox.TabIndex = 0;
        this.logoPictureBox.TabStop = false;
        this.messageLabel.AutoSize = true;
        this.messageLabel.Location = new Point(79, 47);
        this.messageLabel.Margin = new Padding(4, 0, 4, 0);
        this.messageLabel.Name = "scnMsg";
        this.messageLabel.Size = new Size(439, 16);
        this.messageLabel.TabIndex = 4;
        this.messageLabel.Text = "Enter filters to define filter list for crawling through objects";
        this.titleLabel.AutoSize = true;
        this.titleLabel.Font = new Font("Calibri", 10.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
        this.titleLabel.Location = new Point(79, 15);
        this.titleLabel.Margin = new Padding(4, 0, 4, 0);
        this.titleLabel.Name = "scnTitle";
        this.titleLabel.Size = new Size(162, 16);
        this.titleLabel.TabIndex = 14;
        this.titleLabel.Text = "Define advanced filters";
        this.separatorLine.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.separatorLine.Location = new Point(10, 86);
        this.separatorLine.Name = "shSep";
        this.separatorLine.Size = new Size(827, 2);
        this.separatorLine.TabIndex = 42;
        this.separatorLine.TabStop = false;
        this.trackList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.trackList.CheckBoxes = true;
        this.trackList.Columns.AddRange(new ColumnHeader[4]
        {
            this.checkColumn,
            this.nameColumn,
            this.kindColumn,
            this.expressionColumn
        });
        this.trackList.HeaderStyle = ColumnHeaderStyle.Clickable;
        this.trackList.HideSelection = false;
        this.trackList.FullRowSelect = true;
        this.trackList.Location = new Point(10, 105);
        this.trackList.GridLines = true;
        this.trackList.Margin = new Padding(4);
        this.trackList.ColumnHeaders = new ColumnHeader[4]
        {
            this.checkColumn,
            this.nameColumn,
            this.kindColumn,
            this.expressionColumn
        };
        this.trackList.Name = "scnList";
        this.trackList.ShowItemToolTips = true;
        this.trackList.Size = new Size(827, 525);
        this.trackList.TabIndex = 1;
        this.trackList.UseCompatibleStateImageBehavior = false;
        this.trackList.View = View.Details;
        this.checkColumn.Text = "";
        this.checkColumn.Width = 35;
        this.nameColumn.Text = "Name";
        this.nameColumn.Width = 220;
        this.kindColumn.Text = "Match";
        this.kindColumn.Width = 140;
        this.expressionColumn.Text = "Conditions";
        this.expressionColumn.Width = 410;
        this.bottomToolStrip.Dock = DockStyle.Bottom;
        this.bottomToolStrip.GripStyle = ToolStripGripStyle.Hidden;
        this.bottomToolStrip.Items.AddRange(new ToolStripItem[6]
        {
            (ToolStripItem) this.insertButton,
            (ToolStripItem) this.editButton,
            (ToolStripItem) this.deleteButton,
            (ToolStripItem) this.cancelButton,
            (ToolStripItem) this.saveButton,
            (ToolStripItem) this.moreButton
        });
        this.bottomToolStrip.Location = new Point(7, 639);
        this.bottomToolStrip.Name = "bottomStrip";
        this.bottomToolStrip.Padding = new Padding(3, 0, 3, 3);
        this.bottomToolStrip.Size = new Size(834, 29);
        this.bottomToolStrip.TabIndex = 52;
        this.bottomToolStrip.Text = "bottomStrip";
        this.insertButton.Image = (Image)Resources.BitmapResource094;
        this.insertButton.ImageTransparentColor = Color.Magenta;
        this.insertButton.Margin = new Padding(0);
        this.insertButton.Name = "bAdd";
        this.insertButton.Padding = new Padding(3);
        this.insertButton.Size = new Size(55, 26);
        this.insertButton.Text = "Insert";
        this.editButton.Enabled = false;
        this.editButton.Image = (Image)Resources.BitmapResource0032;
        this.editButton.ImageTransparentColor = Color.Magenta;
        this.editButton.Margin = new Padding(0);
        this.editButton.Name = "bEdit";
        this.editButton.Padding = new Padding(3);
        this.editButton.Size = new Size(53, 26);
        this.editButton.Text = "Edit";
        this.deleteButton.Enabled = false;
        this.deleteButton.Image = (Image)Resources.BitmapResource190;
        this.deleteButton.ImageTransparentColor = Color.Magenta;
        this.deleteButton.Margin = new Padding(0);
        this.deleteButton.Name = "bDel";
        this.deleteButton.Padding = new Padding(3);
        this.deleteButton.Size = new Size(66, 26);
        this.deleteButton.Text = "Delete";
        this.cancelButton.Alignment = ToolStripItemAlignment.Right;
        this.cancelButton.Image = (Image)Resources.xj;
        this.cancelButton.ImageTransparentColor = Color.Magenta;
        this.cancelButton.Margin = new Padding(0);
        this.cancelButton.Name = "bCancel";
        this.cancelButton.Padding = new Padding(3);
        this.cancelButton.Size = new Size(69, 26);
        this.cancelButton.Text = "Cancel";
        this.saveButton.Alignment = ToolStripItemAlignment.Right;
        this.saveButton.Image = (Image)Resources.xr;
        this.saveButton.ImageTransparentColor = Color.Magenta;
        this.saveButton.Margin = new Padding(0);
        this.saveButton.Name = "bSave";
        this.saveButton.Padding = new Padding(3);
        this.saveButton.Size = new Size(104, 26);
        this.saveButton.Text = "Save && Close";
        this.moreButton.DropDownItems.AddRange(new ToolStripItem[7]
        {
            (ToolStripItem) this.duplicateItem,
            (ToolStripItem) this.firstSeparator,
            (ToolStripItem) this.moveUpItem,
            (ToolStripItem) this.moveDownItem,
            (ToolStripItem) this.secondSeparator,
            (ToolStripItem) this.importItem,
            (ToolStripItem) this.exportItem
        });
        this.moreButton.Image = (Image)Resources.BitmapResource1012;
        this.moreButton.ImageTransparentColor = Color.Magenta;
        this.moreButton.Margin = new Padding(0);
        this.moreButton.Name = "bMore";
        this.moreButton.Padding = new Padding(3);
        this.moreButton.Size = new Size(76, 26);
        this.moreButton.Text = "More";
        this.duplicateItem.Enabled = false;
        this.duplicateItem.Image = (Image)Resources.BitmapResource166;
        this.duplicateItem.Name = "mFilter";
        this.duplicateItem.Padding = new Padding(3);
        this.duplicateItem.ShortcutKeys = (Keys.D | Keys.Control);
        this.duplicateItem.Size = new Size(225, 26);
        this.duplicateItem.Text = "Duplicate";
        this.firstSeparator.Name = "mss1";
        this.firstSeparator.Size = new Size(216, 6);
        this.moveUpItem.Enabled = false;
        this.moveUpItem.Image = (Image)Resources.BitmapResource1252;
        this.moveUpItem.Name = "mCopy";
        this.moveUpItem.Padding = new Padding(3);
        this.moveUpItem.ShortcutKeys = (Keys.Up | Keys.Control);
        this.moveUpItem.Size = new Size(225, 26);
        this.moveUpItem.Text = "Move up";
        this.moveDownItem.Enabled = false;
        this.moveDownItem.Image = (Image)Resources.BitmapResource1092;
        this.moveDownItem.Name = "mPaste";
        this.moveDownItem.Padding = new Padding(3);
        this.moveDownItem.ShortcutKeys = (Keys.Down | Keys.Control);
        this.moveDownItem.Size = new Size(225, 26);
        this.moveDownItem.Text = "Move down";
        this.secondSeparator.Name = "mss2";
        this.secondSeparator.Size = new Size(216, 6);
        this.importItem.Image = (Image)Resources.Image127;
        this.importItem.Name = "mImport";
        this.importItem.Padding = new Padding(3);
        this.importItem.ShortcutKeys = (Keys.I | Keys.Control);
        this.importItem.Size = new Size(225, 26);
        this.importItem.Text = "Import";
        this.exportItem.Enabled = false;
        this.exportItem.Image = (Image)Resources.BitmapResource0192;
        this.exportItem.Name = "mExport";
        this.exportItem.Padding = new Padding(3);
        this.exportItem.ShortcutKeys = (Keys.E | Keys.Control);
        this.exportItem.Size = new Size(225, 26);
        this.exportItem.Text = "Export";
        this.AutoScaleDimensions = new SizeF(96f, 96f);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.ClientSize = new Size(848, 671);
        this.Controls.Add((Control)this.bottomToolStrip);
        this.Controls.Add((Control)this.separatorLine);
        this.Controls.Add((Control)this.titleLabel);
        this.Controls.Add((Control)this.messageLabel);
        this.Controls.Add((Control)this.logoPictureBox);
        this.Controls.Add((Control)this.trackList);
        this.Font = new Font("Calibri", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
        this.Margin = new Padding(4);
        this.Name = nameof(TrackListForm);
        this.Padding = new Padding(7, 10, 7, 3);
        this.SizeGripStyle = SizeGripStyle.Show;
        this.StartPosition = FormStartPosition.Manual;
        this.Text = "Define advanced filters";
        ((ISupportInitialize)this.logoPictureBox).EndInit();
        this.bottomToolStrip.ResumeLayout(false);
        this.bottomToolStrip.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private void AddTrackCopy(EditorState a)
    {
        // Rows receive the Clone result rather than the element from the caller's array.
        this.AddTrack(a.Clone());
    }

    private void AddImportedTrack(EditorState a)
    {
        // Each deserialized entry passes through Clone before it becomes a row's Tag.
        this.AddTrack(a.Clone());
    }

    private void OnListSelectionChanged(object a, EventArgs b)
    {
        this.UpdateCommandStates();
    }

    private void OnListSizeChanged(object a, EventArgs b)
    {
        this.ResizeColumns();
    }

    private void OnListDoubleClick(object a, MouseEventArgs b)
    {
        this.EditSelectedTrack();
    }

    private void OnListKeyUp(object a, KeyEventArgs b)
    {
        // The key handler runs only when the list has no context menu strip; the context menu
        // items carry these same key combinations. Each branch uses PerformClick, which ignores
        // disabled items.
        if (this.trackList.ContextMenuStrip != null)
            return;
        if (Keys.Insert == b.KeyCode)
            this.insertButton.PerformClick();
        if (Keys.F2 == b.KeyCode)
            this.editButton.PerformClick();
        if (Keys.Delete == b.KeyCode)
            this.deleteButton.PerformClick();
        if (b.Control && Keys.D == b.KeyCode)
            this.duplicateItem.PerformClick();
        if (b.Control && Keys.I == b.KeyCode)
            this.importItem.PerformClick();
        if (b.Control && Keys.E == b.KeyCode)
            this.exportItem.PerformClick();
        if (b.Control && Keys.S == b.KeyCode)
            this.saveButton.PerformClick();
        // Cancel requires Ctrl+Escape; a plain Escape does nothing here.
        if (!b.Control || Keys.Escape != b.KeyCode)
            return;
        this.cancelButton.PerformClick();
    }

    private void OnInsertClick(object a, EventArgs b)
    {
        this.InsertTrack();
    }

    private void OnEditClick(object a, EventArgs b)
    {
        this.EditSelectedTrack();
    }

    private void OnDuplicateClick(object a, EventArgs b)
    {
        this.DuplicateSelectedTrack();
    }

    private void OnDeleteClick(object a, EventArgs b)
    {
        // After removal the selection is empty, so the command states are refreshed at once rather
        // than waiting for a selection event.
        this.trackList.RemoveSelectedItems();
        this.UpdateCommandStates();
    }

    private void OnMoreDropDownOpening(object a, EventArgs b)
    {
        // Recomputes the enabled states just before the drop-down shows, so its entries match the
        // current selection.
        this.UpdateCommandStates();
    }

    private void OnMoveUpClick(object a, EventArgs b)
    {
        // Reordering keeps the same selection, so no command state refresh follows.
        this.trackList.MoveSelectedUp();
    }

    private void OnMoveDownClick(object a, EventArgs b)
    {
        this.trackList.MoveSelectedDown();
    }

    private void OnImportClick(object a, EventArgs b)
    {
        this.ImportTracks();
    }

    private void OnExportClick(object a, EventArgs b)
    {
        this.ExportTracks();
    }

    private void OnSaveClick(object a, EventArgs b)
    {
        // Closes with OK through the base form; the current rows remain readable through Tracks.
        this.CloseWithResult(DialogResult.OK);
    }

    private void OnCancelClick(object a, EventArgs b)
    {
        this.CloseWithResult(DialogResult.Cancel);
    }

    private void OnShown(object a, EventArgs b)
    {
        // Sizing and enabling wait for Shown so the list has its final size; BeginInvoke defers
        // the list message until the messages already queued have been handled.
        this.ResizeColumns();
        this.UpdateCommandStates();
        this.BeginInvoke(new MethodInvoker(this.RefreshListView));
    }

    private void OnInsertMenuClick(object a, EventArgs b)
    {
        this.insertButton.PerformClick();
    }

    private void OnEditMenuClick(object a, EventArgs b)
    {
        this.editButton.PerformClick();
    }

    private void OnDeleteMenuClick(object a, EventArgs b)
    {
        this.deleteButton.PerformClick();
    }

    private void OnDuplicateMenuClick(object a, EventArgs b)
    {
        this.duplicateItem.PerformClick();
    }

    private void OnMoveUpMenuClick(object a, EventArgs b)
    {
        this.moveUpItem.PerformClick();
    }

    private void OnMoveDownMenuClick(object a, EventArgs b)
    {
        this.moveDownItem.PerformClick();
    }

    private void OnImportMenuClick(object a, EventArgs b)
    {
        this.importItem.PerformClick();
    }

    private void OnExportMenuClick(object a, EventArgs b)
    {
        this.exportItem.PerformClick();
    }

    private void OnSaveMenuClick(object a, EventArgs b)
    {
        this.saveButton.PerformClick();
    }

    private void OnCancelMenuClick(object a, EventArgs b)
    {
        this.cancelButton.PerformClick();
    }

    private void OnContextMenuOpening(object a, CancelEventArgs b)
    {
        // Refreshes enabled states just before the context menu opens so its entries match the
        // selection under the mouse.
        this.UpdateCommandStates();
    }
}
