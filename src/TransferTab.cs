/*
 * Shows a tab page with a list view and a bottom toolbar of five filter buttons, a status label
 * and three batch-command buttons, all tied to the static ItemListController. The constructor
 * builds the controls, sets texts, wires clicks and controller events, and only then attaches the
 * list view to the controller. Controller events may arrive on another thread and are re-posted to
 * the UI thread before they refresh button counts, tab title and status. Filter clicks go through
 * SetFilter, which can ask for confirmation on very large result sets. ApplyDpi redraws every icon
 * at the current DPI whenever the handle is created or the DPI changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

sealed class TransferTab : TabPage
{
    static readonly string baseTitle = ResourceStrings.GetString(39096);
    System.ComponentModel.IContainer components;
    System.Windows.Forms.ToolStripButton modifiedButton;
    System.Windows.Forms.ToolStripButton addedButton;
    System.Windows.Forms.ToolStripButton unchangedButton;
    System.Windows.Forms.ToolStripButton removedButton;
    System.Windows.Forms.ToolStripButton totalButton;
    System.Windows.Forms.ToolStripButton startButton;
    System.Windows.Forms.ToolStripButton restartPausedButton;
    System.Windows.Forms.ToolStripButton restartFinishedButton;
    System.Windows.Forms.ToolStripLabel statusLabel;
    ScaledListView listView;
    DpiAwareToolStrip toolStrip;
    System.Windows.Forms.ImageList imageList;

    /// <summary>
    /// Builds a new array of eleven frame sets on each access; the position of each set becomes its
    /// index in the list view's small image list.
    /// </summary>
    static System.Drawing.Image[][] StateImages =>
        new[]
        {
            IconSets5.ImmediateFrameSet01, IconSets5.FrameSet01, IconSets5.ImmediateFrameSet02, IconSets5.FrameSet02,
            IconSets5.ImmediateFrameSet03, IconSets5.FrameSet03, IconSets5.ImmediateFrameSet04,
            ImageArrayCatalog.ImageArray41, ImageArrayCatalog.ImageArray42, IconSets5.FrameSet04, IconSets5.FrameSet08
        };

    /// <summary>
    /// Write-only; the value is passed straight to ItemListController.IsInitialized.
    /// </summary>
    public bool Paused { set => ItemListController.IsInitialized = value; }

    public TransferTab()
    {
        // Every later step reads the fields created here, so InitializeComponent must run first;
        // the controller is attached last, after its events are hooked.
        InitializeComponent();
        InitializeTexts();
        HookEvents();
        ItemListController.Attach(listView);
    }

    void InitializeTexts()
    {
        Text = baseTitle;
        // Adds the first frame of each set so the image list has one entry per index before
        // ApplyDpi repopulates it at the actual DPI.
        listView.SmallImageList.Images.AddRange(StateImages.Select(images => images[0]).ToArray());
        removedButton.Text = ButtonLabels.b[3];
        addedButton.Text = ButtonLabels.b[1];
        modifiedButton.Text = ButtonLabels.b[0];
        totalButton.Text = ButtonLabels.b[4];
        unchangedButton.Text = ButtonLabels.b[2];
        ApplyDpi(ControlDpi.Of(this));
    }

    void HookEvents()
    {
        modifiedButton.Click += OnModifiedClick;
        addedButton.Click += OnAddedClick;
        unchangedButton.Click += OnUnchangedClick;
        removedButton.Click += OnRemovedClick;
        totalButton.Click += OnTotalClick;
        startButton.Click += (sender, args) => ItemListController.StartBatch();
        restartPausedButton.Click += (sender, args) => ItemListController.RestartPaused();
        restartFinishedButton.Click += (sender, args) => ItemListController.RestartFinished();
        ItemListController.ContentsChanged += OnContentsChanged;
        ItemListController.ContentsSettled += OnBatchFinished;
    }

    protected override void OnHandleCreated(EventArgs e)
    {
        base.OnHandleCreated(e);
        ApplyDpi(ControlDpi.Of(this));
    }

    protected override void OnDpiChangedAfterParent(EventArgs e)
    {
        base.OnDpiChangedAfterParent(e);
        ApplyDpi(ControlDpi.Of(this));
    }

    void ApplyDpi(int dpi)
    {
        // Returns quietly if the controls have not been created yet.
        if (listView == null || toolStrip == null) return;
        DpiScaling.PopulateImageList(listView.SmallImageList, 16, dpi, StateImages);
        DpiScaling.ScaleToolStripItemImage(modifiedButton, 16, dpi, IconSets5.FrameSet04);
        DpiScaling.ScaleToolStripItemImage(addedButton, 16, dpi, IconSets5.ConditionalFrameSet);
        DpiScaling.ScaleToolStripItemImage(unchangedButton, 16, dpi, IconSets5.FrameSet07);
        DpiScaling.ScaleToolStripItemImage(removedButton, 16, dpi, IconSets5.FrameSet08);
        DpiScaling.ScaleToolStripItemImage(totalButton, 16, dpi, IconSets5.FrameSet09);
        DpiScaling.ScaleToolStripItemImage(startButton, 16, dpi, IconSets5.FrameSet12);
        DpiScaling.ScaleToolStripItemImage(restartPausedButton, 16, dpi, IconSets5.FrameSet11);
        DpiScaling.ScaleToolStripItemImage(restartFinishedButton, 16, dpi, IconSets5.FrameSet10);
        DpiScaling.ScaleToolStripItems(listView.ContextMenuStrip, 16, dpi);
        DpiScaling.ScaleToolStripIconSize(toolStrip, 16, dpi);
    }

    public void RefreshDpi() => ApplyDpi(ControlDpi.Of(this));

    void OnContentsChanged()
    {
        // Controller events can fire off the UI thread; BeginInvoke posts this same method back
        // without blocking the caller.
        if (InvokeRequired)
        {
            BeginInvoke(new ItemListController.ContentsChangedHandler(this.OnContentsChanged));
            return;
        }
        // All three batch commands are disabled while a batch is active.
        startButton.Enabled = restartPausedButton.Enabled = restartFinishedButton.Enabled = !ItemListController.HasActiveBatch;
        // Each label is reset to its base text and gets a count suffix only when its count is
        // above zero, so a count that falls back to zero drops its suffix.
        modifiedButton.Text = ButtonLabels.b[0];
        if (ItemListController.modifiedCount > 0)
            modifiedButton.Text += string.Format(ResourceStrings.GetString(39699), ItemListController.modifiedCount);
        addedButton.Text = ButtonLabels.b[1];
        if (ItemListController.addedCount > 0)
            addedButton.Text += string.Format(ResourceStrings.GetString(39699), ItemListController.addedCount);
        unchangedButton.Text = ButtonLabels.b[2];
        if (ItemListController.unchangedCount > 0)
            unchangedButton.Text += string.Format(ResourceStrings.GetString(39699), ItemListController.unchangedCount);
        removedButton.Text = ButtonLabels.b[3];
        if (ItemListController.removedCount > 0)
            removedButton.Text += string.Format(ResourceStrings.GetString(39699), ItemListController.removedCount);
        totalButton.Text = ButtonLabels.b[4];
        if (ItemListController.totalCount > 0)
            totalButton.Text += string.Format(ResourceStrings.GetString(39699), ItemListController.totalCount);

        var title = baseTitle;
        if (ItemListController.totalCount > 0)
            title += string.Format(ResourceStrings.GetString(39699), ItemListController.totalCount);
        // Text is assigned only when it differs, which avoids needless redraws of the tab header.
        if (Text != title)
            Text = title;

        if (ItemListController.totalCount > 0 && ItemListController.TotalLength > 0)
        {
            // Example: TotalLength 1000 and TotalSize 400 give remaining 600; with TotalAllocated
            // 200 the estimate is 600 / 200 = 3 seconds. A TotalAllocated of zero or less shows a
            // fixed string in place of the time, so no division by zero occurs.
            long remaining = ItemListController.TotalLength - ItemListController.TotalSize;
            var status = string.Format(ResourceStrings.GetString(39735), ByteSizeFormatter.FormatBytes(remaining), ByteSizeFormatter.FormatBytes(ItemListController.TotalAllocated), ItemListController.TotalAllocated <= 0 ? ResourceStrings.GetString(39771) : TimeSpan.FromSeconds(remaining / ItemListController.TotalAllocated).ToString());
            SetStatus(status);
        }
        else SetStatus(null);

        // The removed button is tinted only when removed items exist and that filter is not the
        // one selected.
        if (ItemListController.removedCount > 0 && !removedButton.Checked)
            removedButton.BackColor = Color.FromArgb(255, 196, 196);
        else
            removedButton.BackColor = SystemColors.Control;
    }

    void OnBatchFinished()
    {
        if (InvokeRequired)
        {
            BeginInvoke(new ItemListController.ContentsChangedHandler(this.OnBatchFinished));
            return;
        }
        SetStatus(null);
    }

    /// <summary>
    /// Mode 0 to 4 checks exactly one filter button. Mode 0 leaves n at zero, so it never triggers
    /// the confirmation. An unknown mode logs a warning but is still passed to the controller.
    /// </summary>
    void SetFilter(int mode)
    {
        SetStatus(ResourceStrings.GetString(39656));
        int n = 0;
        switch (mode)
        {
            case 0:
                modifiedButton.Checked = true;
                addedButton.Checked = unchangedButton.Checked = removedButton.Checked = totalButton.Checked = false;
                break;
            case 1:
                modifiedButton.Checked = false;
                addedButton.Checked = true;
                totalButton.Checked = removedButton.Checked = unchangedButton.Checked = false;
                n = ItemListController.addedCount;
                break;
            case 2:
                modifiedButton.Checked = addedButton.Checked = totalButton.Checked = removedButton.Checked = false;
                unchangedButton.Checked = true;
                n = ItemListController.unchangedCount;
                break;
            case 3:
                modifiedButton.Checked = addedButton.Checked = unchangedButton.Checked = false;
                removedButton.Checked = true; totalButton.Checked = false;
                n = ItemListController.removedCount;
                break;
            case 4:
                modifiedButton.Checked = addedButton.Checked = unchangedButton.Checked = removedButton.Checked = false;
                totalButton.Checked = true;
                n = ItemListController.totalCount;
                break;
            default:
                Logger.LogWarning(ResourceStrings.GetString(39479));
                break;
        }
        // When more than 100000 items would be shown and UseProxy is enabled, the user is asked
        // first. Answering No updates that setting from the dialog, switches back to mode 0 (which
        // cannot prompt again), clears the status and skips the requested mode.
        if (n > 100000 && AppSettings.Instance.UseProxy.Enabled)
        {
            var dialog = new ConfirmDialog();
            if (System.Windows.Forms.DialogResult.No == dialog.ShowDialog())
            {
                AppSettings.Instance.UseProxy.Enabled = !dialog.gy_;
                SetFilter(0);
                OnBatchFinished();
                return;
            }
        }
        ItemListController.SetFilterMode(mode);
    }

    /// <summary>
    /// During an active batch the batch message replaces whatever text was passed in.
    /// </summary>
    void SetStatus(string text) => statusLabel.Text = ItemListController.HasActiveBatch ? ResourceStrings.GetString(39312) : text;

    protected override void Dispose(bool disposing)
    {
        // components owns the image list, so disposing it releases the image list as well.
        if (disposing)
            components?.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// The icon size and fonts set here are defaults; ApplyDpi later replaces the icons and sizes
    /// for the real DPI.
    /// </summary>
    void InitializeComponent()
    {
        components = new Container();
        listView = new ScaledListView();
        imageList = new ImageList(components);
        toolStrip = new DpiAwareToolStrip();
        modifiedButton = new ToolStripButton();
        addedButton = new ToolStripButton();
        unchangedButton = new ToolStripButton();
        removedButton = new ToolStripButton();
        totalButton = new ToolStripButton();
        statusLabel = new ToolStripLabel();
        startButton = new ToolStripButton();
        restartPausedButton = new ToolStripButton();
        restartFinishedButton = new ToolStripButton();
        ColumnHeader column1 = new ColumnHeader();
        ColumnHeader column2 = new ColumnHeader();
        ColumnHeader column3 = new ColumnHeader();
        ColumnHeader column4 = new ColumnHeader();
        ColumnHeader column5 = new ColumnHeader();
        ColumnHeader column6 = new ColumnHeader();
        toolStrip.SuspendLayout();
        SuspendLayout();
        // 
        // imageList
        // 
        imageList.ColorDepth = ColorDepth.Depth32Bit;
        // 
        // listView
        // 
        listView.Dock = DockStyle.Fill;
        listView.FullRowSelect = true;
        listView.GridLines = true;
        listView.HideSelection = false;
        listView.ShowItemToolTips = true;
        listView.UseCompatibleStateImageBehavior = false;
        listView.View = View.Details;
        listView.AutoArrange = false;
        listView.Sorting = SortOrder.None;
        listView.SmallImageList = imageList;
        // 
        // column1
        // 
        column1.Text = ResourceStrings.GetString(39207);
        column1.Name = ResourceStrings.GetString(39202);
        column1.Width = 456;
        // 
        // column2
        // 
        column2.Text = ResourceStrings.GetString(39246);
        column2.Name = ResourceStrings.GetString(39309);
        column2.Width = 86;
        // 
        // column3
        // 
        column3.Text = ResourceStrings.GetString(39389);
        column3.Name = ResourceStrings.GetString(39387);
        column3.TextAlign = HorizontalAlignment.Center;
        column3.Width = 51;
        // 
        // column4
        // 
        column4.Text = ResourceStrings.GetString(39419);
        column4.Name = ResourceStrings.GetString(39394);
        column4.Width = 116;
        // 
        // column5
        // 
        column5.Text = ResourceStrings.GetString(39189);
        column5.Name = ResourceStrings.GetString(39198);
        column5.Width = 117;
        // 
        // column6
        // 
        column6.Text = ResourceStrings.GetString(39169);
        column6.Name = ResourceStrings.GetString(39179);
        column6.TextAlign = HorizontalAlignment.Center;
        column6.Width = 53;
        listView.Columns.AddRange(new[] { column1, column2, column3, column4, column5, column6 });
        // 
        // modifiedButton
        // 
        modifiedButton.Checked = true;
        modifiedButton.ImageScaling = ToolStripItemImageScaling.None;
        modifiedButton.Padding = new Padding(4);
        modifiedButton.Margin = new Padding(0, 1, 3, 0);
        // 
        // addedButton
        // 
        addedButton.ImageScaling = ToolStripItemImageScaling.None;
        addedButton.Padding = new Padding(4);
        addedButton.Margin = new Padding(1, 1, 3, 0);
        // 
        // unchangedButton
        // 
        unchangedButton.ImageScaling = ToolStripItemImageScaling.None;
        unchangedButton.Padding = new Padding(4);
        unchangedButton.Margin = new Padding(1, 1, 3, 0);
        // 
        // removedButton
        // 
        removedButton.ImageScaling = ToolStripItemImageScaling.None;
        removedButton.Padding = new Padding(4);
        removedButton.Margin = new Padding(1, 1, 3, 0);
        // 
        // totalButton
        // 
        totalButton.ImageScaling = ToolStripItemImageScaling.None;
        totalButton.Padding = new Padding(4);
        totalButton.Margin = new Padding(1, 1, 3, 0);
        // 
        // statusLabel
        // 
        statusLabel.Font = new Font(ResourceStrings.GetString(39230), 8.25F);
        statusLabel.ForeColor = SystemColors.ControlDarkDark;
        statusLabel.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // startButton
        // 
        startButton.Text = ResourceStrings.GetString(39053);
        startButton.Alignment = ToolStripItemAlignment.Right;
        startButton.ImageScaling = ToolStripItemImageScaling.None;
        startButton.Padding = new Padding(4);
        startButton.Margin = new Padding(1, 1, 0, 0);
        // 
        // restartPausedButton
        // 
        restartPausedButton.Text = ResourceStrings.GetString(39412);
        restartPausedButton.Alignment = ToolStripItemAlignment.Right;
        restartPausedButton.ImageScaling = ToolStripItemImageScaling.None;
        restartPausedButton.Padding = new Padding(4);
        restartPausedButton.Margin = new Padding(1, 1, 3, 0);
        // 
        // restartFinishedButton
        // 
        restartFinishedButton.Text = ResourceStrings.GetString(39374);
        restartFinishedButton.Alignment = ToolStripItemAlignment.Right;
        restartFinishedButton.ImageScaling = ToolStripItemImageScaling.None;
        restartFinishedButton.Padding = new Padding(4);
        restartFinishedButton.Margin = new Padding(1, 1, 3, 0);
        // 
        // toolStrip
        // 
        toolStrip.Font = new Font(ResourceStrings.GetString(39230), 9.75F);
        toolStrip.Padding = new Padding(0, 2, 0, 2);
        toolStrip.ImageScalingSize = new Size(32, 32);
        toolStrip.Dock = DockStyle.Bottom;
        toolStrip.GripStyle = ToolStripGripStyle.Hidden;
        toolStrip.Renderer = new BorderlessToolStripRenderer { RoundedEdges = false };
        toolStrip.Items.AddRange(new ToolStripItem[] { modifiedButton, addedButton, unchangedButton, removedButton, totalButton, statusLabel, startButton, restartPausedButton, restartFinishedButton });
        // 
        // TransferTab
        // 
        Padding = new Padding(3, 3, 3, 2);
        AutoScroll = true;
        Controls.Add(listView);
        Controls.Add(toolStrip);
        toolStrip.ResumeLayout(false);
        toolStrip.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }

    /// <summary>
    /// The numbers passed here are the mode values that SetFilter switches on.
    /// </summary>
    void OnModifiedClick(object sender, EventArgs e) => SetFilter(0);

    void OnAddedClick(object sender, EventArgs e) => SetFilter(1);

    void OnUnchangedClick(object sender, EventArgs e) => SetFilter(2);

    void OnRemovedClick(object sender, EventArgs e) => SetFilter(3);

    void OnTotalClick(object sender, EventArgs e) => SetFilter(4);
}
