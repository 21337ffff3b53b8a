/*
 * Shows a dialog that lists Section records in a checkbox list view, loads them in the background
 * once the form is first shown, and lets the user add, edit, remove, copy and paste them before
 * saving. The constructor builds the controls, then OnStart creates the columns and context menu,
 * then OnStop attaches the handlers that rely on both. Each list item's Tag holds its Section;
 * UpdateItem rebuilds the row text from it, and Records gathers the Tags for saving. OK saves a
 * non-empty list, binds a CacheReset when a loaded list was emptied, and otherwise just closes.
 */
using System.Linq;

internal sealed class MainForm3 : StatusDialog
{
    /// <summary>
    /// Set from the last successful load: true when it returned at least one group. OK uses it to
    /// tell a list the user emptied from one that was empty from the start.
    /// </summary>
    private bool hadGroups;

    /// <summary>
    /// These column fields hold the indexes returned by Columns.Add in SetupColumns. UpdateItem
    /// addresses subitems through them, so they are only valid after SetupColumns has run.
    /// </summary>
    private int numberColumn;

    private int modifiedColumn;

    private int sizeColumn;

    private int typeColumn;

    private int tagsColumn;

    private int pathColumn;

    /// <summary>
    /// The menu item fields stay null until CreateContextMenu runs in OnStart. UpdateButtonStates
    /// writes to three of them, so selection handlers must not be attached before OnStart.
    /// </summary>
    private System.Windows.Forms.ToolStripMenuItem insertMenuItem;

    private System.Windows.Forms.ToolStripMenuItem editMenuItem;

    private System.Windows.Forms.ToolStripMenuItem removeMenuItem;

    private System.Windows.Forms.ToolStripMenuItem copyMenuItem;

    private System.Windows.Forms.ToolStripMenuItem pasteMenuItem;

    private System.Windows.Forms.ToolStripMenuItem refreshMenuItem;

    private System.Windows.Forms.ToolStripMenuItem acceptMenuItem;

    private System.Windows.Forms.ToolStripMenuItem cancelMenuItem;

    /// <summary>
    /// Serves both as the size passed to the base dialog and as BaseMinimumSize.
    /// </summary>
    private static readonly System.Drawing.Size InitialSize = new System.Drawing.Size(640, 480);

    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.PictureBox iconPictureBox;

    private TextLabel descriptionLabel;

    private TextLabel titleLabel;

    private TextLabel hintLabel;

    private SeparatorLine separatorLine;

    private System.Windows.Forms.PictureBox progressPictureBox;

    private System.Windows.Forms.StatusStrip statusStrip;

    private System.Windows.Forms.ToolStripStatusLabel statusLabel;

    private System.Windows.Forms.Panel listPanel;

    private CaptureDoubleClickControl recordsListView;

    private System.Windows.Forms.Panel buttonsPanel;

    private ActionButton removeButton;

    private ActionButton editButton;

    private ActionButton addButton;

    private ActionButton okButton;

    private ActionButton cancelButton;

    private HelpLinkLabel helpLink;

    private TextLabel captionLabel;

    /// <summary>Initializes a new instance of the <see cref="MainForm3" /> class.</summary>
    public MainForm3(string a) : base(InitialSize, a)
    {
        // The order matters. OnStart needs the controls built here, and OnStop attaches handlers
        // that touch the menu items OnStart creates. Loading waits for Shown so the window handle
        // exists when OnRecordsLoaded calls BeginInvoke.
        InitializeComponent();
        OnStart();
        OnStop();
        Shown += (sender, e) => LoadRecords();
    }

    private void LoadRecords()
    {
        // The Refresh menu item calls this too. OnRecordsLoaded receives the ItemLoader as its
        // sender.
        BackgroundRunner.RunAsync(new ItemLoader(base.Caption), OnRecordsLoaded);
    }

    private void OnRecordsLoaded(object a, System.EventArgs b)
    {
        // The callback may arrive on a worker thread, so it posts itself back to the UI thread
        // with the same arguments.
        if (InvokeRequired)
        {
            BeginInvoke(new System.Action(() => OnRecordsLoaded(a, b)));
            return;
        }

        var loader = a as ItemLoader;
        // On failure the list and hadGroups keep their previous contents.
        if (loader.IsFailed)
        {
            ErrorReporter.ShowErrorWithStatus(loader, statusLabel);
            return;
        }

        // Clearing first stops a refresh from duplicating rows. If three groups load, hadGroups
        // becomes true, so emptying the list and pressing OK takes the ClearRecords path.
        recordsListView.Items.Clear();
        hadGroups = loader.Items.Groups.Length > 0;
        CommonExtensions.ForEach(loader.Items.Groups, r => AddRecord(r));
    }

    /// <summary>
    /// Returns each item's Section in display order, evaluated lazily so it reflects the list at
    /// enumeration time.
    /// </summary>
    private System.Collections.Generic.IEnumerable<Section> Records => recordsListView.Items.Cast<System.Windows.Forms.ListViewItem>().Select(a => a.Tag as Section);


    private void SaveRecords()
    {
        // Saves every row, unchecked ones included; the check state travels in each Section's
        // IsPrimary.
        BindResult(new ItemUploader(base.Caption, new RuleSet(Records.ToArray())));
    }

    private void ClearRecords()
    {
        BindResult(new CacheReset(base.Caption));
    }

    private void AddNewRecord()
    {
        // A null model opens the dialog for a new record. Only an OK result appends the dialog's
        // Model.
        using (var c = new SettingsDialog9(base.Caption, null))
        {
            if (System.Windows.Forms.DialogResult.OK == c.ShowDialog()) AddRecord(c.Model);
        }
    }

    private void EditSelectedRecord()
    {
        // Runs only when exactly one item is selected. On OK the Tag is replaced by the dialog's
        // Model and the row text is rebuilt from it.
        if (!recordsListView.HasSingleSelection) return;
        var item = recordsListView.SelectedItems[0];
        using (var c = new SettingsDialog9(base.Caption, item.Tag as Section))
        {
            if (System.Windows.Forms.DialogResult.OK == c.ShowDialog())
            {
                item.Tag = c.Model;
                UpdateItem(item);
            }
        }
    }

    private void RemoveSelectedRecords()
    {
        // Removed rows drop out of Records and so out of the next save.
        CommonExtensions.ForEach(recordsListView.SelectedItems.Cast<System.Windows.Forms.ListViewItem>(), a => a.Remove());
    }

    private void CopySelectedToClipboard()
    {
        // Wraps the selected Sections in a RuleSet and puts its text form on the clipboard.
        ClipboardHelper.CopyText(new RuleSet(recordsListView.SelectedItems.Cast<System.Windows.Forms.ListViewItem>().Select(a => a.Tag as Section).ToArray()).ToText());
    }

    private void PasteFromClipboard()
    {
        // Parses the clipboard with RuleSet.Load. The menu's opening handler enables Paste only
        // when RuleSet.TryLoad succeeds on the same text.
        CommonExtensions.ForEach(RuleSet.Load(ClipboardHelper.PasteText()).Groups, AddPastedRecord);
    }

    /// <inheritdoc />
    protected override void ApplyDpiScaling(int a)
    {
        base.ApplyDpiScaling(a);
        // The context menu is null until OnStart, hence the check. When it exists, its item images
        // are rescaled to 16 px at the new DPI.
        if (recordsListView.ContextMenuStrip != null) DpiScaling.ScaleToolStripItems(recordsListView.ContextMenuStrip, 16, a);
    }

    /// <inheritdoc />
    protected override void OnStart()
    {
        captionLabel.Text = base.Caption;
        // Places the caption immediately after the hint label so the two read as one line.
        captionLabel.Left = hintLabel.Right;
        SetupColumns();
        recordsListView.ContextMenuStrip = CreateContextMenu();
    }

    private void SetupColumns()
    {
        // Clearing first keeps repeated calls from adding duplicate columns. The widths below are
        // 96-dpi values that RestoreColumnWidths then scales.
        recordsListView.Columns.Clear();
        numberColumn = recordsListView.Columns.Add(new System.Windows.Forms.ColumnHeader { Text = "#", Width = 30 });
        modifiedColumn = recordsListView.Columns.Add(new System.Windows.Forms.ColumnHeader { Name = "iat", Text = "Modified", Width = 100 });
        sizeColumn = recordsListView.Columns.Add(new System.Windows.Forms.ColumnHeader { Name = "isz", Text = "Size", Width = 100 });
        typeColumn = recordsListView.Columns.Add(new System.Windows.Forms.ColumnHeader { Name = "itp", Text = "Type", Width = 200 });
        tagsColumn = recordsListView.Columns.Add(new System.Windows.Forms.ColumnHeader { Name = "itg", Text = "Tags", Width = 200 });
        pathColumn = recordsListView.Columns.Add(new System.Windows.Forms.ColumnHeader { Name = "ipt", Text = "Path", Width = 230 });
        RestoreColumnWidths(this);
    }

    /// <summary>Brings the columns' widths, given at 96 dpi, to the DPI of the window.</summary>
    private void RestoreColumnWidths(System.Windows.Forms.Control owner)
    {
        foreach (System.Windows.Forms.ColumnHeader column in recordsListView.Columns) column.Width = DpiScaling.ScaleValue(column.Width, ControlDpi.Of(owner));
    }

    /// <inheritdoc />
    protected override void OnStop()
    {
        helpLink.Click += (a, b) => ShowHelpTopic(Endpoints.UserLinks.Teams.Roster);
        recordsListView.SelectedIndexChanged += (a, b) => UpdateButtonStates();
        // Writes the check state back to the Section's IsPrimary and draws unchecked rows in gray
        // text.
        recordsListView.ItemChecked += (a, b) =>
        {
            var r = b.Item.Tag as Section;
            r.IsPrimary = b.Item.Checked;
            b.Item.ForeColor = b.Item.Checked ? System.Drawing.SystemColors.WindowText : System.Drawing.SystemColors.GrayText;
        };
        editButton.Click += (a, b) => EditSelectedRecord();
        removeButton.Click += (a, b) => RemoveSelectedRecords();
        recordsListView.MouseDoubleClick += (a, b) => EditSelectedRecord();
        addButton.Click += (a, b) => AddNewRecord();
        cancelButton.Click += (a, b) => CloseWithResult(System.Windows.Forms.DialogResult.Cancel);
        okButton.Click += (a, b) =>
        {
            // A non-empty list is saved. An emptied list that had loaded groups is reset. A list
            // that was always empty just closes with OK.
            if (recordsListView.Items.Count > 0)
                SaveRecords();
            else if (hadGroups)
                ClearRecords();
            else
                CloseWithResult(System.Windows.Forms.DialogResult.OK);
        };
    }

    /// <inheritdoc />
    protected override System.Windows.Forms.ToolStripStatusLabel StatusLabel => statusLabel;

    /// <inheritdoc />
    protected override System.Windows.Forms.PictureBox LogoBox => iconPictureBox;

    /// <inheritdoc />
    protected override System.Drawing.Image[] ButtonImages => ImageGroups.SecondaryImageSet;

    /// <inheritdoc />
    protected override System.Windows.Forms.PictureBox FooterLogo => progressPictureBox;

    /// <inheritdoc />
    protected override System.Drawing.Size BaseMinimumSize => InitialSize;

    /// <inheritdoc />
    protected override void SetBusy(bool a)
    {
        // While busy, the list and action buttons are disabled and the progress image is shown.
        recordsListView.Enabled = !a;
        addButton.Enabled = !a;
        editButton.Enabled = !a;
        removeButton.Enabled = !a;
        okButton.Enabled = !a;
        progressPictureBox.Visible = a;
        if (!a)
        {
            // Re-applies the selection rules afterwards, because the blanket enable above would
            // otherwise leave Edit and Remove active with nothing selected.
            UpdateButtonStates();
            recordsListView.Select();
        }
    }

    private void UpdateButtonStates()
    {
        // Edit needs exactly one selected row; Remove and Copy need at least one.
        editButton.Enabled = recordsListView.HasSingleSelection;
        editMenuItem.Enabled = recordsListView.HasSingleSelection;
        removeMenuItem.Enabled = recordsListView.HasSelection;
        copyMenuItem.Enabled = recordsListView.HasSelection;
        removeButton.Enabled = recordsListView.HasSelection;
    }

    private void AddRecord(Section a)
    {
        UpdateItem(recordsListView.Items.Add(new System.Windows.Forms.ListViewItem { Tag = a, Checked = a.IsPrimary }));
    }

    private void UpdateItem(System.Windows.Forms.ListViewItem a)
    {
        var b = a.Tag as Section;
        // Resetting first means the += below appends to empty strings rather than to the previous
        // text, so repeated edits don't pile up descriptions.
        ResetSubItems(a);
        a.Checked = b.IsPrimary;
        a.SubItems[modifiedColumn].Text = b.Metadata.GetTitleOrDefault();
        a.SubItems[sizeColumn].Text = b.Metadata.JoinItems();
        var rules = b.Children;
        // Routing: ExactRule goes to Type; a flagged ActiveRule goes to Path; any other ActiveRule
        // goes to Type. Otherwise PrefixRule and PassiveRule go to Tags and PlainRule goes to
        // Path. Descriptions are joined with no separator. For example, children [ExactRule,
        // PlainRule] put the first description in Type and the second in Path.
        for (int c = 0; c < rules.Length; c++)
        {
            var d = rules[c];
            if (d is ExactRule)
                a.SubItems[typeColumn].Text += d.Describe();
            else if (d is ActiveRule && ( d as ActiveRule ).IsFlagged)
                a.SubItems[pathColumn].Text += d.Describe();
            else if (d is ActiveRule)
                a.SubItems[typeColumn].Text += d.Describe();
            else
            {
                if (d is PrefixRule) a.SubItems[tagsColumn].Text += d.Describe();
                if (d is PassiveRule) a.SubItems[tagsColumn].Text += d.Describe();
                if (d is PlainRule) a.SubItems[pathColumn].Text += d.Describe();
            }
        }
    }

    private void ResetSubItems(System.Windows.Forms.ListViewItem a)
    {
        // Rebuilds exactly one empty subitem per column so the stored column indexes line up with
        // SubItems.
        a.SubItems.Clear();
        for (int b = 0; b < recordsListView.Columns.Count; b++) a.SubItems.Add("");
    }

    private System.Windows.Forms.ContextMenuStrip CreateContextMenu()
    {
        // Edit, Remove and Copy start disabled until the selection enables them. The last two
        // items forward to the OK and Cancel buttons, so they take the same paths as those
        // buttons.
        var menu = new ContextMenu();
        insertMenuItem = new AppMenuItem { Text = "&Insert Asset...", Images = ImageArrayCatalog.ImageArray06, ShortcutKeys = System.Windows.Forms.Keys.Insert, ClickHandler = (a, b) => AddNewRecord() };
        editMenuItem = new AppMenuItem { Text = "&Edit...", Enabled = false, Images = ImageArrayCatalog.ImageArray09, ShortcutKeys = System.Windows.Forms.Keys.F2, ClickHandler = (a, b) => EditSelectedRecord() };
        removeMenuItem = new AppMenuItem { Text = "&Remove", Enabled = false, Images = ImageArrayCatalog.ImageArray17, ShortcutKeys = System.Windows.Forms.Keys.Delete, ClickHandler = (a, b) => RemoveSelectedRecords() };
        copyMenuItem = new AppMenuItem { Text = "Co&py To Clipboard", Enabled = false, ImagesProvider = () => ImageArrayCatalog.ImageArray01, ShortcutKeys = System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control, ClickHandler = (a, b) => CopySelectedToClipboard() };
        pasteMenuItem = new AppMenuItem { Text = "Paste F&rom Clipboard", Enabled = false, ImagesProvider = () => ImageArrayCatalog.ImageArray22, ShortcutKeys = System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control, ClickHandler = (a, b) => PasteFromClipboard() };
        menu.OpeningHandler = (a, b) => pasteMenuItem.Enabled = RuleSet.TryLoad(ClipboardHelper.PasteText(), out _);
        refreshMenuItem = new AppMenuItem { Text = "Re&fresh", Images = ImageArrayCatalog.ImageArray25, ShortcutKeys = System.Windows.Forms.Keys.F5, ClickHandler = (a, b) => LoadRecords() };
        acceptMenuItem = new AppMenuItem { Text = "Copy S3 &Path", Images = ImageArrayCatalog.ImageArray44, ShortcutKeys = System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control, ClickHandler = (a, b) => okButton.PerformClick() };
        cancelMenuItem = new AppMenuItem { Text = "&Properties...", Images = ImageArrayCatalog.ImageArray45, ShortcutKeys = System.Windows.Forms.Keys.Escape | System.Windows.Forms.Keys.Control, ClickHandler = (a, b) => cancelButton.PerformClick() };
        menu.MenuItems = new System.Windows.Forms.ToolStripItem[] { insertMenuItem, editMenuItem, removeMenuItem, new System.Windows.Forms.ToolStripSeparator(), copyMenuItem, pasteMenuItem, new System.Windows.Forms.ToolStripSeparator(), refreshMenuItem, new System.Windows.Forms.ToolStripSeparator(), acceptMenuItem, cancelMenuItem };
        return menu;
    }

    private void AddPastedRecord(Section a)
    {
        // Gives each pasted Section a fresh Id so it doesn't share one with the Section it was
        // copied from.
        a.Id = System.Guid.NewGuid().ToString();
        AddRecord(a);
    }


    /// <inheritdoc />
    protected override void Dispose(bool a)
    {
        // Owned components are released only on an explicit dispose; the base dispose always runs
        // last.
        if (a)
        {
            components?.Dispose();
        }

        base.Dispose(a);
    }

    /// <summary>
    /// Builds and lays out every control at 96 dpi with layout suspended. AutoScaleMode.Dpi then
    /// scales them to the actual DPI.
    /// </summary>
    private void InitializeComponent()
    {
        iconPictureBox = new System.Windows.Forms.PictureBox();
        descriptionLabel = new TextLabel();
        titleLabel = new TextLabel();
        hintLabel = new TextLabel();
        separatorLine = new SeparatorLine();
        progressPictureBox = new System.Windows.Forms.PictureBox();
        statusStrip = new System.Windows.Forms.StatusStrip();
        statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
        listPanel = new System.Windows.Forms.Panel();
        recordsListView = new CaptureDoubleClickControl();
        buttonsPanel = new System.Windows.Forms.Panel();
        removeButton = new ActionButton();
        editButton = new ActionButton();
        addButton = new ActionButton();
        okButton = new ActionButton();
        cancelButton = new ActionButton();
        helpLink = new HelpLinkLabel();
        captionLabel = new TextLabel();
        ( ( System.ComponentModel.ISupportInitialize ) iconPictureBox ).BeginInit();
        ( ( System.ComponentModel.ISupportInitialize ) progressPictureBox ).BeginInit();
        statusStrip.SuspendLayout();
        listPanel.SuspendLayout();
        buttonsPanel.SuspendLayout();
        SuspendLayout();
        iconPictureBox.Image = cylelin.ui.Properties.Resources.Image1212;
        iconPictureBox.Location = new System.Drawing.Point(16, 15);
        iconPictureBox.Margin = new System.Windows.Forms.Padding(4);
        iconPictureBox.Name = ResourceStrings.GetString(33380);
        iconPictureBox.Size = new System.Drawing.Size(48, 48);
        iconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
        iconPictureBox.TabIndex = 0;
        iconPictureBox.TabStop = false;
        descriptionLabel.AutoSize = true;
        descriptionLabel.BackColor = System.Drawing.SystemColors.Control;
        descriptionLabel.Location = new System.Drawing.Point(79, 47);
        descriptionLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        descriptionLabel.Name = ResourceStrings.GetString(33224);
        descriptionLabel.Size = new System.Drawing.Size(375, 17);
        descriptionLabel.TabIndex = 4;
        descriptionLabel.Text = "Please define assets you're going to process or create, if necessary:";
        descriptionLabel.UseMnemonic = false;
        titleLabel.AutoSize = true;
        titleLabel.BackColor = System.Drawing.SystemColors.Control;
        titleLabel.Font = new System.Drawing.Font("Segoe UI", 10.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ));
        titleLabel.Location = new System.Drawing.Point(79, 15);
        titleLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        titleLabel.Name = ResourceStrings.GetString(33211);
        titleLabel.Size = new System.Drawing.Size(169, 17);
        titleLabel.TabIndex = 14;
        titleLabel.Text = "Select profile assets";
        titleLabel.UseMnemonic = false;
        hintLabel.AutoSize = true;
        hintLabel.BackColor = System.Drawing.SystemColors.Control;
        hintLabel.Location = new System.Drawing.Point(13, 97);
        hintLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        hintLabel.Name = ResourceStrings.GetString(32921);
        hintLabel.Size = new System.Drawing.Size(150, 17);
        hintLabel.TabIndex = 19;
        hintLabel.Text = "Load from JSON file...";
        hintLabel.UseMnemonic = false;
        separatorLine.Anchor = ( System.Windows.Forms.AnchorStyles ) ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right );
        separatorLine.Location = new System.Drawing.Point(16, 81);
        separatorLine.Margin = new System.Windows.Forms.Padding(3);
        separatorLine.Name = ResourceStrings.GetString(33313);
        separatorLine.Size = new System.Drawing.Size(995, 2);
        separatorLine.TabIndex = 35;
        separatorLine.TabStop = false;
        progressPictureBox.Anchor = ( System.Windows.Forms.AnchorStyles ) ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right );
        progressPictureBox.Location = new System.Drawing.Point(771, 14);
        progressPictureBox.Margin = new System.Windows.Forms.Padding(3);
        progressPictureBox.Name = ResourceStrings.GetString(33362);
        progressPictureBox.Size = new System.Drawing.Size(25, 25);
        progressPictureBox.TabIndex = 39;
        progressPictureBox.TabStop = false;
        progressPictureBox.Visible = false;
        statusStrip.Dock = System.Windows.Forms.DockStyle.Bottom;
        statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { statusLabel });
        statusStrip.Location = new System.Drawing.Point(0, 644);
        statusStrip.Name = ResourceStrings.GetString(33510);
        statusStrip.Padding = new System.Windows.Forms.Padding(1, 0, 14, 0);
        statusStrip.Size = new System.Drawing.Size(1024, 22);
        statusStrip.TabIndex = 42;
        statusStrip.Text = ResourceStrings.GetString(33510);
        statusLabel.Name = ResourceStrings.GetString(33335);
        statusLabel.Size = new System.Drawing.Size(1009, 17);
        statusLabel.Spring = true;
        statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        listPanel.Controls.Add(recordsListView);
        listPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        listPanel.Location = new System.Drawing.Point(0, 0);
        listPanel.Margin = new System.Windows.Forms.Padding(0);
        listPanel.Name = ResourceStrings.GetString(34801);
        listPanel.Padding = new System.Windows.Forms.Padding(13, 127, 14, 0);
        listPanel.Size = new System.Drawing.Size(1024, 592);
        listPanel.TabIndex = 43;
        listPanel.TabStop = false;
        recordsListView.CheckBoxes = true;
        recordsListView.Dock = System.Windows.Forms.DockStyle.Fill;
        recordsListView.ColumnHeaders = new System.Windows.Forms.ColumnHeader[] { };
        recordsListView.FullRowSelect = true;
        recordsListView.GridLines = true;
        recordsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
        recordsListView.HideSelection = false;
        recordsListView.Location = new System.Drawing.Point(13, 127);
        recordsListView.Margin = new System.Windows.Forms.Padding(3);
        recordsListView.Name = ResourceStrings.GetString(33179);
        recordsListView.ShowItemToolTips = true;
        recordsListView.Size = new System.Drawing.Size(997, 465);
        recordsListView.TabIndex = 43;
        recordsListView.UseCompatibleStateImageBehavior = false;
        recordsListView.View = System.Windows.Forms.View.Details;
        buttonsPanel.Controls.Add(removeButton);
        buttonsPanel.Controls.Add(editButton);
        buttonsPanel.Controls.Add(addButton);
        buttonsPanel.Controls.Add(okButton);
        buttonsPanel.Controls.Add(cancelButton);
        buttonsPanel.Controls.Add(progressPictureBox);
        buttonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
        buttonsPanel.Location = new System.Drawing.Point(0, 592);
        buttonsPanel.Margin = new System.Windows.Forms.Padding(0);
        buttonsPanel.Name = ResourceStrings.GetString(33354);
        buttonsPanel.Size = new System.Drawing.Size(1024, 52);
        buttonsPanel.TabIndex = 44;
        buttonsPanel.TabStop = false;
        removeButton.Anchor = ( System.Windows.Forms.AnchorStyles ) ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left );
        removeButton.Enabled = false;
        removeButton.IconIndex = 6;
        removeButton.Location = new System.Drawing.Point(229, 8);
        removeButton.Margin = new System.Windows.Forms.Padding(4);
        removeButton.Name = ResourceStrings.GetString(34780);
        removeButton.Size = new System.Drawing.Size(100, 36);
        removeButton.TabIndex = 48;
        removeButton.Text = "Query";
        removeButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        removeButton.UseVisualStyleBackColor = true;
        editButton.Anchor = ( System.Windows.Forms.AnchorStyles ) ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left );
        editButton.Enabled = false;
        editButton.IconIndex = 5;
        editButton.Location = new System.Drawing.Point(121, 8);
        editButton.Margin = new System.Windows.Forms.Padding(4);
        editButton.Name = ResourceStrings.GetString(33218);
        editButton.Size = new System.Drawing.Size(100, 36);
        editButton.TabIndex = 47;
        editButton.Text = "Open";
        editButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        editButton.UseVisualStyleBackColor = true;
        addButton.Anchor = ( System.Windows.Forms.AnchorStyles ) ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left );
        addButton.IconIndex = 3;
        addButton.Location = new System.Drawing.Point(13, 8);
        addButton.Margin = new System.Windows.Forms.Padding(4);
        addButton.Name = ResourceStrings.GetString(33172);
        addButton.Size = new System.Drawing.Size(100, 36);
        addButton.TabIndex = 46;
        addButton.Text = "Properties";
        addButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        addButton.UseVisualStyleBackColor = true;
        okButton.Anchor = ( System.Windows.Forms.AnchorStyles ) ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right );
        okButton.IconIndex = 1;
        okButton.Location = new System.Drawing.Point(803, 8);
        okButton.Margin = new System.Windows.Forms.Padding(4);
        okButton.Name = ResourceStrings.GetString(33348);
        okButton.Size = new System.Drawing.Size(100, 36);
        okButton.TabIndex = 44;
        okButton.Text = "OK";
        okButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        okButton.UseVisualStyleBackColor = true;
        cancelButton.Anchor = ( System.Windows.Forms.AnchorStyles ) ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right );
        cancelButton.IconIndex = 2;
        cancelButton.Location = new System.Drawing.Point(911, 8);
        cancelButton.Margin = new System.Windows.Forms.Padding(4);
        cancelButton.Name = ResourceStrings.GetString(34763);
        cancelButton.Size = new System.Drawing.Size(100, 36);
        cancelButton.TabIndex = 45;
        cancelButton.Text = "Cancel";
        cancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        cancelButton.UseVisualStyleBackColor = true;
        helpLink.Anchor = ( System.Windows.Forms.AnchorStyles ) ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right );
        helpLink.AutoSize = true;
        helpLink.BackColor = System.Drawing.SystemColors.Control;
        ( (TextLabel)helpLink ).AutoUnderline = true;
        helpLink.HoverColor = System.Drawing.Color.FromArgb(38, 135, 200);
        helpLink.ForeColor = System.Drawing.Color.FromArgb(38, 135, 200);
        helpLink.Location = new System.Drawing.Point(939, 9);
        helpLink.Margin = new System.Windows.Forms.Padding(0);
        helpLink.Name = ResourceStrings.GetString(32856);
        helpLink.Size = new System.Drawing.Size(73, 16);
        helpLink.TabIndex = 49;
        helpLink.TabStop = true;
        helpLink.Text = "What's this?";
        helpLink.HelpTopic = "";
        helpLink.UseMnemonic = false;
        captionLabel.AutoSize = true;
        captionLabel.BackColor = System.Drawing.SystemColors.Control;
        captionLabel.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold);
        captionLabel.Location = new System.Drawing.Point(174, 97);
        captionLabel.Margin = new System.Windows.Forms.Padding(0);
        captionLabel.Name = ResourceStrings.GetString(33063);
        captionLabel.Size = new System.Drawing.Size(194, 17);
        captionLabel.TabIndex = 50;
        captionLabel.Text = "Here you can select assets.";
        captionLabel.UseMnemonic = false;
        AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        ClientSize = new System.Drawing.Size(1024, 666);
        Controls.Add(captionLabel);
        Controls.Add(helpLink);
        Controls.Add(separatorLine);
        Controls.Add(hintLabel);
        Controls.Add(titleLabel);
        Controls.Add(descriptionLabel);
        Controls.Add(iconPictureBox);
        Controls.Add(listPanel);
        Controls.Add(buttonsPanel);
        Controls.Add(statusStrip);
        Font = new System.Drawing.Font("Segoe UI", 9.75F);
        Margin = new System.Windows.Forms.Padding(4);
        Name = ResourceStrings.GetString(34721);
        StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        Text = "Select profile assets";
        ( ( System.ComponentModel.ISupportInitialize ) iconPictureBox ).EndInit();
        ( ( System.ComponentModel.ISupportInitialize ) progressPictureBox ).EndInit();
        statusStrip.ResumeLayout(false);
        statusStrip.PerformLayout();
        listPanel.ResumeLayout(false);
        buttonsPanel.ResumeLayout(false);
        ResumeLayout(false);
        PerformLayout();
    }
}
