/*
 * Shows one tab per saved server entry, followed by a final icon tab that creates a new connection
 * when it is clicked. Entries are loaded from ServerListStore at startup, and the whole list is
 * saved back after each add, rename, type change, removal or page-reported change. The tab icons
 * live in one ImageList, which is rebuilt from scratch whenever entries or DPI change. The status
 * bar follows the selected tab's path and selection counters. A tab context menu routes its
 * actions to whichever tab was right-clicked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

internal sealed class TabbedBrowserForm : MainForm6
{
    /// <summary>
    /// These are the same ServerEntry objects the tabs hold as Request, so edits made through a tab
    /// change this list directly. Tabs are created in list order and new entries are appended and
    /// inserted just before the icon tab, so list order matches tab order.
    /// </summary>
    private readonly List<ServerEntry> servers = new List<ServerEntry>();

    /// <summary>
    /// May be created lazily in SetupTabControlImageList; each ImageList is registered here so
    /// Dispose releases it.
    /// </summary>
    private IContainer components;
    private PictureBox picIcon;
    private TextLabel lblDescription;
    private TextLabel lblHeader;
    private StatusStrip statusBar;
    private ToolStripStatusLabel lblStatus;
    private ToolStripStatusLabel lblStatusObjects;
    private ToolStripStatusLabel lblStatusSize;
    private ToolStripStatusLabel lblStatusExtra;
    private SeparatorLine hdrLine;
    private HelpLinkLabel lnkHelp;
    private OwnerDrawTabControl tabSessions;

    private static readonly Size DefaultFormSize = new Size(800, 600);

    public TabbedBrowserForm()
        : base(DefaultFormSize)
    {
        // Controls must exist before handlers are attached and tabs are filled, so these three
        // calls run in this order.
        this.InitializeComponent();
        this.InitializeCommandsController();
        this.FillTabControl();
    }

    protected override PictureBox LogoBox
    {
        get { return this.picIcon; }
    }

    protected override Image[] ButtonImages
    {
        get { return Icons2.IconSet1; }
    }

    protected override Size BaseMinimumSize
    {
        get { return DefaultFormSize; }
    }

    /// <summary>
    /// Rebuilds the tab image list at the new size, scales the context menu items from a 16-pixel
    /// base, and lets each browser page rescale itself.
    /// </summary>
    protected override void ApplyDpiScaling(int dpi)
    {
        base.ApplyDpiScaling(dpi);
        this.SetupTabControlImageList(dpi);
        // The context menu is assigned only at the end of FillTabControl.
        if (this.tabSessions.ContextMenuStrip != null)
        {
            DpiScaling.ScaleToolStripItems(this.tabSessions.ContextMenuStrip, 16, dpi);
        }

        foreach (BrowserTabPage page in this.tabSessions.TabPages.OfType<BrowserTabPage>())
        {
            page.ApplyScale(dpi);
        }
    }

    private void InitializeCommandsController()
    {
        this.lnkHelp.Click += delegate(object sender, EventArgs e) { this.ShowHelpTopic(Endpoints.ReportLinks.Exports.Pdf); };
        this.tabSessions.SelectedIndexChanged += delegate(object sender, EventArgs e) { this.UpdateTabControlSelection(); };
        // Selecting the icon tab adds a new connection instead of switching to it; cancelling
        // keeps the current tab selected.
        this.tabSessions.Selecting += delegate(object sender, TabControlCancelEventArgs e)
        {
            if (e.Action == TabControlAction.Selecting && e.TabPage is IconTabPage)
            {
                this.NavigateToNewConnection();
                e.Cancel = true;
            }
        };
    }

    private void FillTabControl()
    {
        this.servers.AddRange(ServerListStore.Load());
        // With nothing stored, one default entry is created from the current entry's title, or an
        // empty endpoint. It is saved only when a later change triggers a save.
        if (!this.servers.Any())
        {
            ServerEntry entry = new ServerEntry();
            entry.Endpoint = EntryStore.Current?.Title ?? string.Empty;
            this.servers.Add(entry);
        }

        foreach (ServerEntry server in this.servers)
        {
            this.tabSessions.TabPages.Add(this.CreateTab(server));
        }

        // The icon tab must stay last: NavigateToNewConnection inserts at TabCount - 1 and
        // ContextMenuOpening treats it specially.
        this.AddNewConnectionTab();
        this.tabSessions.ContextMenuStrip = this.ConnectionTabControlContextMenu();
    }

    private BrowserTabPage CreateTab(ServerEntry entry)
    {
        // Any change to one entry re-saves the whole list.
        BrowserTabPage page = new BrowserTabPage(entry)
        {
            EntryChanged = delegate(ServerEntry changed) { ServerListStore.Save(this.servers.ToArray()); }
        };
        // Status text from a tab that is not selected is dropped, so background pages cannot
        // overwrite the label.
        page.Context = delegate(string text) { if (this.tabSessions.SelectedTab == page) { this.lblStatus.Text = text; } };
        page.Changed += delegate(object sender, EventArgs e) { if (this.tabSessions.SelectedTab == page) { this.UpdateStatus(page); } };
        return page;
    }

    private void UpdateTabControlSelection()
    {
        BrowserTabPage page = this.tabSessions.SelectedTab as BrowserTabPage;
        this.lblStatus.Text = ((page != null) ? page.Path : null) ?? string.Empty;
        this.UpdateStatus(page);
    }

    /// <summary>
    /// A null page, missing counters or a FirstCount of zero hides all three counter labels. Layout
    /// is resumed in finally, so the early return still resumes it.
    /// </summary>
    private void UpdateStatus(BrowserTabPage page)
    {
        Counters counters = (page != null) ? page.Selections : null;
        bool visible = counters != null && counters.FirstCount > 0;
        this.statusBar.SuspendLayout();
        try
        {
            this.lblStatusObjects.Visible = visible;
            this.lblStatusSize.Visible = visible;
            this.lblStatusExtra.Visible = visible;
            if (!visible)
            {
                return;
            }

            // One of two resource strings is chosen depending on whether FirstCount is exactly 1.
            this.lblStatusObjects.Text = string.Format(ResourceStrings.GetString(70811), counters.FirstCount, counters.FirstCount == 1 ? ResourceStrings.GetString(70817) : ResourceStrings.GetString(70838));
            // SecondCount gates the display of FirstTotal here, and ThirdCount gates SecondTotal
            // on the next line. A zero count shows a shared fallback string instead of a byte
            // size.
            this.lblStatusSize.Text = ResourceStrings.GetString(70828) + ((counters.SecondCount > 0) ? ByteSizeFormatter.FormatBytes(counters.FirstTotal) : ResourceStrings.GetString(70867));
            this.lblStatusExtra.Text = ResourceStrings.GetString(66981) + ((counters.ThirdCount > 0) ? ByteSizeFormatter.FormatBytes(counters.SecondTotal) : ResourceStrings.GetString(70867));
            this.lblStatusSize.ToolTipText = (counters.SecondCount > 0) ? string.Format(ResourceStrings.GetString(67041), counters.FirstTotal) : ResourceStrings.GetString(67031);
            this.lblStatusExtra.ToolTipText = (counters.ThirdCount > 0) ? string.Format(ResourceStrings.GetString(66899), counters.SecondTotal) : ResourceStrings.GetString(66829);
        }
        finally
        {
            this.statusBar.ResumeLayout();
        }
    }

    private void AddNewConnectionTab()
    {
        this.tabSessions.TabPages.Add(new IconTabPage());
        this.SetupTabControlImageList(ControlDpi.Of(this));
    }

    /// <summary>
    /// Image layout: index 0 is the new-connection image, then one image per atlas entry in Entries
    /// order, then one custom thumbnail per page whose Notes decode. For example, with 5 atlas
    /// entries, the first page with a custom thumbnail gets index 6.
    /// </summary>
    private void SetupTabControlImageList(int dpi)
    {
        if (this.tabSessions == null)
        {
            return;
        }

        // Icons use a 16-pixel base; at 144 dpi this scales to 24.
        int size = DpiScaling.ScaleValue(16, dpi);
        if (this.components == null)
        {
            this.components = new Container();
        }

        // A new list is built on each call and swapped in before the old one is disposed, so the
        // control never points at a disposed list.
        ImageList imageList = new ImageList(this.components) { ColorDepth = ColorDepth.Depth32Bit, TransparentColor = Color.Transparent, ImageSize = new Size(size, size) };
        imageList.Images.Add(DpiScaling.FindClosestImage(ImageArrayCatalog.ImageArray06, size));
        IconAtlas.IconEntry[] entries = IconAtlas.Entries;
        for (int i = 0; i < entries.Length; i++)
        {
            IconAtlas.IconEntry entry = entries[i];
            imageList.Images.Add(DpiScaling.FindClosestImage(entry.Sprites, size));
        }

        // Indexes are collected first and applied only after the new list is assigned, because
        // ImageIndex refers to the control's current list.
        Dictionary<TabPage, int> indexes = new Dictionary<TabPage, int>();
        foreach (TabPage tab in this.tabSessions.TabPages)
        {
            BrowserTabPage page = tab as BrowserTabPage;
            // Browser pages default to -1, meaning no image. The icon tab uses image 0.
            int index = (page != null) ? -1 : 0;
            if (page != null)
            {
                IconAtlas.IconEntry icon = IconAtlas.FindEntryByName(page.Request.Alias);
                if (icon != null)
                {
                    // Atlas images start at position 1, after the new-connection image.
                    index = icon.Index + 1;
                }

                // A decodable thumbnail in Notes overrides the alias icon, because it is checked
                // second.
                Bitmap bitmap = IconAtlas.DecodeThumbnail(page.Request.Notes, size);
                try
                {
                    if (bitmap != null)
                    {
                        index = imageList.Images.Count;
                        imageList.Images.Add(bitmap);
                        // Reading Handle creates the native image list, so the bitmap is copied
                        // into it before the bitmap is disposed below.
                        IntPtr handle = imageList.Handle;
                    }
                }
                finally
                {
                    if (bitmap != null)
                    {
                        ((IDisposable)bitmap).Dispose();
                    }
                }
            }

            indexes.Add(tab, index);
        }

        ImageList oldImageList = this.tabSessions.ImageList;
        this.tabSessions.ImageList = imageList;
        foreach (KeyValuePair<TabPage, int> pair in indexes)
        {
            pair.Key.ImageIndex = pair.Value;
        }

        if (oldImageList != null)
        {
            oldImageList.Dispose();
        }

        this.tabSessions.Invalidate();
    }

    /// <summary>
    /// Builds the connection-type submenu. Each item's Tag is the value that
    /// UpdateConnectionTabControlSettingsContextMenu compares when setting check marks. The first
    /// item clears the type, the atlas items set an alias, and the last item picks a custom image.
    /// </summary>
    private AppMenuItem SetupConnectionTabControlContextMenuItemTypes()
    {
        AppMenuItem menu = new AppMenuItem { Name = ResourceStrings.GetString(68545), Text = ResourceStrings.GetString(68598), Images = IconAtlas.FindEntryByName(ResourceStrings.GetString(68370)).Sprites };
        menu.DropDownItems.Add(new AppMenuItem() { Text = ResourceStrings.GetString(68189), Tag = string.Empty, ClickHandler = delegate(object sender, EventArgs e) { this.ConfigureSettingsConnectionType(string.Empty, string.Empty); } });
        menu.DropDownItems.Add(new ToolStripSeparator());

        IconAtlas.IconEntry[] entries = IconAtlas.Entries;
        for (int i = 0; i < entries.Length; i++)
        {
            IconAtlas.IconEntry entry = entries[i];
            {
                // The loop variable is declared inside the loop body, so each click handler
                // captures its own atlas entry.
                AppMenuItem item = new AppMenuItem() { Text = entry.Label, Tag = entry.Name, Images = entry.Sprites, ClickHandler = delegate(object sender, EventArgs e) { this.ConfigureSettingsConnectionType(entry.Name, string.Empty); } };
                menu.DropDownItems.Add(item);
            }
        }

        menu.DropDownItems.Add(new ToolStripSeparator());
        menu.DropDownItems.Add(new AppMenuItem() { Text = ResourceStrings.GetString(68184), Tag = ResourceStrings.GetString(68168), ClickHandler = delegate(object sender, EventArgs e) { this.ConnectionTypeCustomIconAdd(); } });
        ((ToolStripDropDownMenu)menu.DropDown).ShowCheckMargin = true;
        return menu;
    }

    private void UpdateConnectionTabControlSettingsContextMenu()
    {
        BrowserTabPage page = this.tabSessions.SelectedTab as BrowserTabPage;
        ServerEntry entry = (page != null) ? page.Request : null;
        // A non-empty Notes value, meaning a custom image, maps to a fixed resource string;
        // otherwise the alias is used, or an empty string when there is no entry. Only items whose
        // Tag equals this value are checked.
        string current = string.IsNullOrEmpty((entry != null) ? entry.Notes : null) ? (((entry != null) ? entry.Alias : null) ?? string.Empty) : ResourceStrings.GetString(67987);

        foreach (ToolStripMenuItem item in ((ToolStripMenuItem)this.tabSessions.ContextMenuStrip.Items[ResourceStrings.GetString(68030)]).DropDownItems.OfType<ToolStripMenuItem>())
        {
            item.Checked = (string)item.Tag == current;
        }
    }

    /// <summary>
    /// Alias and Notes are always set together, so choosing one clears the other. If saving throws,
    /// both fields are restored in memory, an error is shown, and the icons are left as they were.
    /// </summary>
    private void ConfigureSettingsConnectionType(string alias, string notes)
    {
        BrowserTabPage page = this.tabSessions.SelectedTab as BrowserTabPage;
        if (page == null)
        {
            return;
        }

        ServerEntry entry = page.Request;
        string oldAlias = entry.Alias;
        string oldNotes = entry.Notes;
        entry.Alias = alias;
        entry.Notes = notes;
        try
        {
            ServerListStore.Save(this.servers.ToArray());
        }
        catch (Exception ex)
        {
            entry.Alias = oldAlias;
            entry.Notes = oldNotes;
            MessageBox.Show(this, ResourceStrings.GetString(129445) + ex.Message, Messages.ServiceUrl, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return;
        }

        // Icons are rebuilt only after a successful save, so the new alias or thumbnail appears on
        // the tab.
        this.SetupTabControlImageList(ControlDpi.Of(this));
    }

    /// <summary>
    /// A file that cannot be loaded shows an error and leaves the entry untouched. The dialog is
    /// disposed on every path.
    /// </summary>
    private void ConnectionTypeCustomIconAdd()
    {
        OpenFileDialog dialog = new OpenFileDialog() { Title = ResourceStrings.GetString(129518), Filter = ResourceStrings.GetString(125189), CheckFileExists = true, Multiselect = false };
        try
        {
            if (DialogResult.OK != dialog.ShowDialog(this))
            {
                return;
            }

            string image;
            try
            {
                image = IconAtlas.LoadImageAsBase64(dialog.FileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ResourceStrings.GetString(125074) + ex.Message, Messages.ServiceUrl, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // A custom image is stored as Base64 in Notes with an empty alias.
            this.ConfigureSettingsConnectionType(string.Empty, image);
        }
        finally
        {
            ((IDisposable)dialog).Dispose();
        }
    }

    private ContextMenu ConnectionTabControlContextMenu()
    {
        ContextMenu menu = new ContextMenu();
        menu.MenuItems = new AppMenuItem[] { new AppMenuItem() { Text = ResourceStrings.GetString(125161), Images = ImageArrayCatalog.ImageArray06, ClickHandler = delegate(object sender, EventArgs e) { this.NavigateToNewConnection(); } }, new AppMenuItem() { Text = ResourceStrings.GetString(126625), Images = ImageArrayCatalog.ImageArray09, ClickHandler = delegate(object sender, EventArgs e) { this.ConnectionEditItemHandle(); } }, this.SetupConnectionTabControlContextMenuItemTypes(), new AppMenuItem() { Text = ResourceStrings.GetString(126676), Name = ResourceStrings.GetString(126663), Images = ImageArrayCatalog.ImageArray17, ClickHandler = delegate(object sender, EventArgs e) { this.ConnectionRemoveItemHandle(); } } };
        // The opening handler decides which tab the menu acts on and can cancel the menu.
        menu.OpeningHandler = this.ContextMenuOpening;
        return menu;
    }

    /// <summary>
    /// The entry is added and saved immediately. Creating the tab is deferred to a one-shot 1 ms
    /// timer that stops itself on its first tick, so when this is called from the Selecting
    /// handler, the tab collection is not changed inside that event.
    /// </summary>
    private void NavigateToNewConnection()
    {
        ServerEntry entry = new ServerEntry();
        entry.Endpoint = EntryStore.Current?.Title ?? string.Empty;
        this.servers.Add(entry);
        ServerListStore.Save(this.servers.ToArray());

        new CallbackTimer { Interval = 1, TickCallback = delegate(object sender, EventArgs e)
        {
            (sender as CallbackTimer).Stop();
            BrowserTabPage page = this.CreateTab(entry);
            // Inserting before the last tab keeps the icon tab at the end.
            this.tabSessions.TabPages.Insert(this.tabSessions.TabCount - 1, page);
            this.SetupTabControlImageList(ControlDpi.Of(this));
            page.ApplyScale(ControlDpi.Of(this));
            this.tabSessions.SelectTab(page);
            // The new page is created after the form has already been themed, so the theme and
            // dark mode are applied again.
            MainForm6.ApplyThemeToForm(this);
            MainForm6.ApplyDarkModeIfActive(this);
        } }.Start();
    }

    private void ConnectionEditItemHandle()
    {
        InputDialog4 dialog = new InputDialog4()
        {
            Text = ResourceStrings.GetString(126666),
            InputText = (this.tabSessions.SelectedTab as BrowserTabPage).Request.Title,
            HintText = string.Empty
        };

        // Cancelling the dialog leaves both the title and the tab text unchanged.
        if (dialog.ShowDialog() == DialogResult.OK)
        {
            (this.tabSessions.SelectedTab as BrowserTabPage).Request.Title = dialog.InputText;
            (this.tabSessions.SelectedTab as BrowserTabPage).Text = dialog.InputText;
            ServerListStore.Save(this.servers.ToArray());
        }
    }

    /// <summary>
    /// After confirmation, the entry is removed from the list and saved, and then the tab is
    /// removed and disposed. The icon list is rebuilt so no stale thumbnail remains.
    /// </summary>
    private void ConnectionRemoveItemHandle()
    {
        ServerEntry entry = (this.tabSessions.SelectedTab as BrowserTabPage).Request;
        DialogResult result = MessageBox.Show(ResourceStrings.GetString(121088) + entry.Title + ResourceStrings.GetString(121183), Messages.ServiceUrl, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        if (DialogResult.Yes != result)
        {
            return;
        }

        this.servers.Remove(entry);
        ServerListStore.Save(this.servers.ToArray());
        TabPage tab = this.tabSessions.SelectedTab;
        this.tabSessions.TabPages.Remove(tab);
        tab.Dispose();
        this.SetupTabControlImageList(ControlDpi.Of(this));
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (this.components != null)
            {
                // Releases the ImageLists registered by SetupTabControlImageList.
                this.components.Dispose();
            }
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Counter labels start hidden until UpdateStatus shows them. lblStatus springs to fill the
    /// remaining width.
    /// </summary>
    private void InitializeComponent()
    {
        this.picIcon = new System.Windows.Forms.PictureBox();
        this.lblDescription = new TextLabel();
        this.lblHeader = new TextLabel();
        this.statusBar = new System.Windows.Forms.StatusStrip();
        this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
        this.lblStatusObjects = new System.Windows.Forms.ToolStripStatusLabel();
        this.lblStatusSize = new System.Windows.Forms.ToolStripStatusLabel();
        this.lblStatusExtra = new System.Windows.Forms.ToolStripStatusLabel();
        this.hdrLine = new SeparatorLine();
        this.lnkHelp = new HelpLinkLabel();
        this.tabSessions = new OwnerDrawTabControl();
        ((System.ComponentModel.ISupportInitialize)(this.picIcon)).BeginInit();
        this.statusBar.SuspendLayout();
        this.SuspendLayout();
        this.picIcon.Image = global::cylelin.ui.Properties.Resources.Image156;
        this.picIcon.Location = new System.Drawing.Point(16, 15);
        this.picIcon.Margin = new System.Windows.Forms.Padding(4);
        this.picIcon.Name = ResourceStrings.GetString(122729);
        this.picIcon.Size = new System.Drawing.Size(48, 48);
        this.picIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
        this.picIcon.TabIndex = 0;
        this.picIcon.TabStop = false;
        this.lblDescription.AutoSize = true;
        this.lblDescription.Location = new System.Drawing.Point(79, 47);
        this.lblDescription.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.lblDescription.Name = ResourceStrings.GetString(122550);
        this.lblDescription.Size = new System.Drawing.Size(474, 16);
        this.lblDescription.TabIndex = 4;
        this.lblDescription.Text = ResourceStrings.GetString(122636);
        this.lblHeader.AutoSize = true;
        this.lblHeader.Font = new System.Drawing.Font(ResourceStrings.GetString(122750), 10.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.lblHeader.Location = new System.Drawing.Point(79, 15);
        this.lblHeader.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.lblHeader.Name = ResourceStrings.GetString(122497);
        this.lblHeader.Size = new System.Drawing.Size(126, 16);
        this.lblHeader.TabIndex = 14;
        this.lblHeader.Text = ResourceStrings.GetString(122653);
        this.statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblStatus,
            this.lblStatusObjects,
            this.lblStatusSize,
            this.lblStatusExtra});
        this.statusBar.Location = new System.Drawing.Point(0, 562);
        this.statusBar.Name = ResourceStrings.GetString(122259);
        this.statusBar.Size = new System.Drawing.Size(798, 22);
        this.statusBar.TabIndex = 41;
        this.statusBar.Text = ResourceStrings.GetString(121045);
        this.statusBar.ShowItemToolTips = true;
        this.lblStatus.Name = ResourceStrings.GetString(120872);
        this.lblStatus.Size = new System.Drawing.Size(783, 17);
        this.lblStatus.Spring = true;
        this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.lblStatusObjects.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
        this.lblStatusObjects.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
        this.lblStatusObjects.Name = ResourceStrings.GetString(120938);
        this.lblStatusObjects.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
        this.lblStatusObjects.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.lblStatusObjects.Visible = false;
        this.lblStatusSize.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
        this.lblStatusSize.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
        this.lblStatusSize.Name = ResourceStrings.GetString(122245);
        this.lblStatusSize.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
        this.lblStatusSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.lblStatusSize.Visible = false;
        this.lblStatusExtra.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
        this.lblStatusExtra.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
        this.lblStatusExtra.Name = ResourceStrings.GetString(122874);
        this.lblStatusExtra.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
        this.lblStatusExtra.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.lblStatusExtra.Visible = false;
        this.hdrLine.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
        this.hdrLine.Location = new System.Drawing.Point(16, 81);
        this.hdrLine.Name = ResourceStrings.GetString(122564);
        this.hdrLine.Size = new System.Drawing.Size(772, 2);
        this.hdrLine.TabIndex = 42;
        this.hdrLine.TabStop = false;
        this.lnkHelp.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
        this.lnkHelp.AutoSize = true;
        this.lnkHelp.Location = new System.Drawing.Point(718, 9);
        this.lnkHelp.Name = ResourceStrings.GetString(122826);
        this.lnkHelp.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.lnkHelp.Size = new System.Drawing.Size(72, 16);
        this.lnkHelp.TabIndex = 43;
        this.lnkHelp.TabStop = true;
        this.lnkHelp.Text = ResourceStrings.GetString(122796);
        this.tabSessions.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
        this.tabSessions.Location = new System.Drawing.Point(16, 89);
        this.tabSessions.Margin = new System.Windows.Forms.Padding(0);
        this.tabSessions.Name = ResourceStrings.GetString(122525);
        this.tabSessions.SelectedIndex = 0;
        this.tabSessions.Size = new System.Drawing.Size(772, 470);
        this.tabSessions.TabIndex = 45;
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.ClientSize = new System.Drawing.Size(798, 584);
        this.Controls.Add(this.tabSessions);
        this.Controls.Add(this.lnkHelp);
        this.Controls.Add(this.hdrLine);
        this.Controls.Add(this.statusBar);
        this.Controls.Add(this.lblHeader);
        this.Controls.Add(this.lblDescription);
        this.Controls.Add(this.picIcon);
        this.Font = new System.Drawing.Font(ResourceStrings.GetString(122750), 9.75F);
        this.Margin = new System.Windows.Forms.Padding(4);
        this.Name = ResourceStrings.GetString(122543);
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = ResourceStrings.GetString(122653);
        ((System.ComponentModel.ISupportInitialize)(this.picIcon)).EndInit();
        this.statusBar.ResumeLayout(false);
        this.statusBar.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    /// <summary>
    /// Hit-tests the cursor against each tab's bounds. A right-click on a browser tab selects that
    /// tab, so every menu action targets it. A click on the icon tab or outside all tabs cancels
    /// the menu.
    /// </summary>
    private void ContextMenuOpening(object sender, CancelEventArgs e)
    {
        Point location = this.tabSessions.PointToClient(Cursor.Position);
        for (int i = 0; i < this.tabSessions.TabCount; i++)
        {
            Rectangle bounds = this.tabSessions.GetTabRect(i);
            if (!bounds.Contains(location))
            {
                continue;
            }

            if (this.tabSessions.TabPages[i] is IconTabPage)
            {
                e.Cancel = true;
                return;
            }

            this.tabSessions.SelectedIndex = i;
            (sender as ContextMenuStrip).Items[ResourceStrings.GetString(118182)].Enabled = !(this.tabSessions.SelectedTab as BrowserTabPage).FilterActive;
            this.UpdateConnectionTabControlSettingsContextMenu();
            return;
        }

        e.Cancel = true;
    }
}
