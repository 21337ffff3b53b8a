/*
 * Shows a bucket's items in an upper list and the keys for the selected item in a lower list,
 * loading both on background operations. When the form is first shown, an ItemListOperation fills
 * the upper list and selects its first row. That selection change starts a PairFetchOperation for
 * the row's first-column text, whose keys fill the lower list. Each completion callback re-enters
 * itself on the UI thread with BeginInvoke before touching controls. Column widths are recomputed
 * on resize and DPI changes, and the lower list's context menu copies its entries to the
 * clipboard.
 */
using cylelin.ui.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

internal sealed class BrowserForm : StatusDialog {

    /// <summary>
    /// Serves as both the size passed to the base dialog and the minimum size reported to it.
    /// </summary>
    static readonly Size FormSize = new Size(730, 660);

    readonly string BucketName;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.PictureBox descLb;
    private TextLabel nameLb;
    private TextLabel pathLb;
    private SeparatorLine bucketLogo;
    private System.Windows.Forms.PictureBox busyPicture;
    private System.Windows.Forms.StatusStrip statusLb;
    private System.Windows.Forms.ToolStripStatusLabel statusLabel;
    private ActionButton closeButton;
    private DpiAwareSplitContainer arrangTable;
    private ScaledListView filesListView;
    private System.Windows.Forms.ColumnHeader User_SignUpEmail;
    private System.Windows.Forms.ColumnHeader User_IsEmailVerified;
    private TextLabel descriptionLabel;
    private ScaledListView listingListView;
    private System.Windows.Forms.ColumnHeader Host_Ipv6;
    private TextLabel Host_IPv4;
    private HelpLinkLabel helpLink;

    /// <summary>
    /// InitializeComponent must run first because OnStart and OnStop use the controls it creates.
    /// BucketName must be set before OnStart, which formats it into the description label.
    /// </summary>
    public BrowserForm(string bucket) : base(FormSize, null) {
        InitializeComponent();
        BucketName = bucket;
        OnStart();
        OnStop();
        // Loading starts on Shown rather than in the constructor, so the window is already visible
        // while the fetch runs.
        Shown += this.Form_Load;
    }

    void LoadDescription() {
        ItemListOperation lga = new ItemListOperation(this.BucketName);
        BackgroundRunner.RunAsync(lga, new EventHandler(Controller));
    }

    private void Controller(object sender, EventArgs e) {
        if (InvokeRequired) {
            BeginInvoke(new Action(() => Controller(sender, e)));
        } else {
            // The runner passes the finished operation as sender, and its result is read from
            // there.
            ItemListOperation operation = sender as ItemListOperation;
            if (operation.IsSucceeded) {
                // Clearing first keeps a repeated load from appending duplicate rows.
                filesListView.Items.Clear();
                foreach (ProfileInfo info in operation.Items) {
                    SendButton(info);
                }
                if (filesListView.Items.Count > 0) {
                    if (filesListView.SelectedItems.Count == 0) {
                        // Setting Selected raises SelectedIndexChanged, which triggers the key
                        // fetch for this first row without any user action.
                        filesListView.Items[0].Selected = true;
                    }
                }
            } else {
                ErrorReporter.ShowErrorWithStatus(operation, statusLabel);
            }
        }
    }

    private void LoadHosts() {
        var lga = new PairFetchOperation(this.BucketName, SelectedFileName);
        BackgroundRunner.RunAsync(lga, new EventHandler(GM));
    }

    /// <summary>
    /// Completion handler for LoadHosts. It replaces the lower list with one row per returned key
    /// and gives each row an icon chosen from the key text.
    /// </summary>
    private void GM(object sender, EventArgs e) {
        if (InvokeRequired) {
            BeginInvoke(new Action(() => GM(sender, e)));
        } else {
            PairFetchOperation operation = sender as PairFetchOperation;
            if (operation.IsSucceeded) {
                listingListView.Items.Clear();
                List<ListViewItem> list = new List<ListViewItem>();
                string[] array = operation.Keys;
                foreach (string item in array) {
                    list.Add(new ListViewItem(item, IconCache.GetIconIndex(item)));
                }

                // BeginUpdate and EndUpdate wrap the batch add so the list redraws once.
                listingListView.BeginUpdate();
                listingListView.Items.AddRange(list.ToArray());
                listingListView.EndUpdate();

                // Gives focus back to the upper list after the lower list is filled.
                filesListView.Select();
            } else {
                ErrorReporter.ShowErrorWithStatus(operation, statusLabel);
            }
        }
    }

    protected override PictureBox LogoBox => descLb;

    protected override Image[] ButtonImages => ImageSetCatalog.ImageSetFive;

    protected override PictureBox FooterLogo => busyPicture;

    protected override Size BaseMinimumSize => FormSize;

    /// <summary>
    /// After the base scaling, this swaps in the image list and context-menu item sizes for the new
    /// DPI. Column widths are recomputed because the padding they subtract is DPI-scaled.
    /// </summary>
    protected override void ApplyDpiScaling(int dpi) {
        base.ApplyDpiScaling(dpi);
        listingListView.SmallImageList = IconCache.GetImageList(dpi);
        if (listingListView.ContextMenuStrip != null) {
            DpiScaling.ScaleToolStripItems(listingListView.ContextMenuStrip, 16, dpi);
        }

        this.ArrangContentConfig();
    }

    protected override void OnStart() {
        // Replaces any {0} placeholder in the label's current text with the bucket name. Because
        // the result overwrites the label text, this should run only once.
        descriptionLabel.Text = string.Format(descriptionLabel.Text, BucketName);
        listingListView.SmallImageList = IconCache.GetImageList(ControlDpi.Of(this));
        CreateListingMenu();
        ArrangContentConfig();
    }

    /// <summary>
    /// Subscribes the event handlers; the constructor calls it once, after OnStart.
    /// </summary>
    protected override void OnStop() {
        helpLink.Click += this.HelpLink_Click;
        filesListView.SelectedIndexChanged += this.lvFiles_SelectedIndexChanged;
        filesListView.SizeChanged += this.ListView_SizeChanged;
        listingListView.SizeChanged += this.AnotherForm_SizeChanged;
        closeButton.Click += this.ButtonRefresh;
    }

    private void ArrangContentConfig() {
        int padding = DpiScaling.ScaleValue(10, ControlDpi.Of(this));
        // The width is split into two equal columns, clamped at zero. For example, at 96 DPI with
        // a 10-pixel padding, a 681-pixel list and a 17-pixel scrollbar, each column is
        // (681-17-10)/2 = 327 and the single lower column is 654.
        int columnWidth = Math.Max(0, (filesListView.Width - SystemInformation.VerticalScrollBarWidth - padding) / 2);
        User_SignUpEmail.Width = User_IsEmailVerified.Width = columnWidth;
        Host_Ipv6.Width = Math.Max(0, listingListView.Width - SystemInformation.VerticalScrollBarWidth - padding);
    }

    private void CreateListingMenu() {
        AppMenuItem copyItem = new AppMenuItem() {
            Text = ResourceStrings.GetString(41427),
            ShortcutKeys = Keys.C | Keys.Control
        };
        // Images are supplied through a delegate, so they are fetched when the menu item asks for
        // them.
        copyItem.ImagesProvider = () => ImageArrayCatalog.ImageArray01;
        copyItem.Enabled = true;
        copyItem.ClickHandler += new EventHandler(this.ButtonUpload);
        ContextMenu menu = new ContextMenu();
        menu.MenuItems = new AppMenuItem[] { copyItem };
        listingListView.ContextMenuStrip = menu;
    }

    protected override ToolStripStatusLabel StatusLabel => statusLabel;

    protected override void SetBusy(bool appear) {
        busyPicture.Visible = appear;
    }

    private void SendButton(ProfileInfo info) {
        filesListView.Items.Add(new ListViewItem(new string[] { info.Source, info.Kind }) {
            // Folder entries are drawn in blue so they stand apart from plain items.
            ForeColor = info.IsFolder ? Color.Blue : SystemColors.WindowText
        });
    }

    string SelectedFileName {
        get {
            // Returns null when no row is selected. Otherwise it returns the first column's text
            // of the first selected row.
            if (!filesListView.HasSelection) {
                return null;
            }
            return filesListView.SelectedItems[0].SubItems[0].Text;
        }
    }

    #region Windows Form Designer generated code

    protected override void Dispose(bool disposing) {
        if (disposing) {
            if (components != null) {
                components.Dispose();
            }
        }

        base.Dispose(disposing);
    }

    /// <summary>
    ///  Required method for Designer support - do not modify
    ///  the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
        this.descLb = new System.Windows.Forms.PictureBox();
        this.pathLb = new TextLabel();
        this.nameLb = new TextLabel();
        this.bucketLogo = new SeparatorLine();
        this.busyPicture = new System.Windows.Forms.PictureBox();
        this.statusLb = new System.Windows.Forms.StatusStrip();
        this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
        this.closeButton = new ActionButton();
        this.arrangTable = new DpiAwareSplitContainer();
        this.filesListView = new ScaledListView();
        this.User_SignUpEmail = new System.Windows.Forms.ColumnHeader();
        this.User_IsEmailVerified = new System.Windows.Forms.ColumnHeader();
        this.descriptionLabel = new TextLabel();
        this.listingListView = new ScaledListView();
        this.Host_Ipv6 = new System.Windows.Forms.ColumnHeader();
        this.Host_IPv4 = new TextLabel();
        this.helpLink = new HelpLinkLabel();
        ((System.ComponentModel.ISupportInitialize)(this.descLb)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.busyPicture)).BeginInit();
        this.statusLb.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.arrangTable)).BeginInit();
        this.arrangTable.Panel1.SuspendLayout();
        this.arrangTable.Panel2.SuspendLayout();
        this.arrangTable.SuspendLayout();
        this.SuspendLayout();
        // 
        // descLb
        // 
        this.descLb.Image = global::cylelin.ui.Properties.Resources.pr;
        this.descLb.Location = new System.Drawing.Point(16, 15);
        this.descLb.Margin = new System.Windows.Forms.Padding(4);
        this.descLb.Name = "descLb";
        this.descLb.Size = new System.Drawing.Size(48, 48);
        this.descLb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
        this.descLb.TabIndex = 0;
        this.descLb.TabStop = false;
        // 
        // pathLb
        // 
        this.pathLb.AutoSize = true;
        this.pathLb.BackColor = System.Drawing.SystemColors.Control;
        this.pathLb.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.pathLb.Location = new System.Drawing.Point(79, 15);
        this.pathLb.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.pathLb.Name = "pathLb";
        this.pathLb.Size = new System.Drawing.Size(234, 17);
        this.pathLb.TabIndex = 14;
        this.pathLb.Text = "Bucket: {0}";
        this.pathLb.UseMnemonic = false;
        // 
        // nameLb
        // 
        this.nameLb.AutoSize = true;
        this.nameLb.BackColor = System.Drawing.SystemColors.Control;
        this.nameLb.Location = new System.Drawing.Point(79, 47);
        this.nameLb.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.nameLb.Name = "nameLb";
        this.nameLb.Size = new System.Drawing.Size(415, 17);
        this.nameLb.TabIndex = 4;
        this.nameLb.Text = "File list";
        this.nameLb.UseMnemonic = false;
        // 
        // bucketLogo
        // 
        this.bucketLogo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.bucketLogo.Location = new System.Drawing.Point(16, 81);
        this.bucketLogo.Margin = new System.Windows.Forms.Padding(3);
        this.bucketLogo.Name = "bucketLogo";
        this.bucketLogo.Size = new System.Drawing.Size(685, 2);
        this.bucketLogo.TabIndex = 35;
        this.bucketLogo.TabStop = false;
        // 
        // busyPicture
        // 
        this.busyPicture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.busyPicture.Location = new System.Drawing.Point(569, 614);
        this.busyPicture.Margin = new System.Windows.Forms.Padding(3);
        this.busyPicture.Name = "busyPicture";
        this.busyPicture.Size = new System.Drawing.Size(25, 25);
        this.busyPicture.TabIndex = 39;
        this.busyPicture.TabStop = false;
        this.busyPicture.Visible = false;
        // 
        // statusLb
        // 
        this.statusLb.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.statusLabel});
        this.statusLb.Location = new System.Drawing.Point(0, 649);
        this.statusLb.Name = "statusLb";
        this.statusLb.Padding = new System.Windows.Forms.Padding(1, 0, 14, 0);
        this.statusLb.Size = new System.Drawing.Size(714, 22);
        this.statusLb.TabIndex = 42;
        this.statusLb.Text = "statusLb";
        // 
        // statusLabel
        // 
        this.statusLabel.Name = "statusLabel";
        this.statusLabel.Size = new System.Drawing.Size(699, 17);
        this.statusLabel.Spring = true;
        this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // closeButton
        // 
        this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.closeButton.IconIndex = 1;
        this.closeButton.Location = new System.Drawing.Point(601, 609);
        this.closeButton.Margin = new System.Windows.Forms.Padding(4);
        this.closeButton.Name = "closeButton";
        this.closeButton.Size = new System.Drawing.Size(100, 36);
        this.closeButton.TabIndex = 44;
        this.closeButton.Text = "Up&load";
        this.closeButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.closeButton.UseVisualStyleBackColor = true;
        // 
        // arrangTable
        // 
        this.arrangTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.arrangTable.Location = new System.Drawing.Point(16, 89);
        this.arrangTable.Margin = new System.Windows.Forms.Padding(3);
        this.arrangTable.Name = "arrangTable";
        this.arrangTable.Orientation = System.Windows.Forms.Orientation.Horizontal;
        // 
        // arrangTable.Panel1
        // 
        this.arrangTable.Panel1.Controls.Add(this.filesListView);
        this.arrangTable.Panel1.Controls.Add(this.descriptionLabel);
        // 
        // arrangTable.Panel2
        // 
        this.arrangTable.Panel2.Controls.Add(this.listingListView);
        this.arrangTable.Panel2.Controls.Add(this.Host_IPv4);
        this.arrangTable.Size = new System.Drawing.Size(689, 513);
        this.arrangTable.SplitterDistance = 253;
        this.arrangTable.SplitterWidth = 4;
        this.arrangTable.TabIndex = 45;
        // 
        // filesListView
        // 
        this.filesListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.filesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.User_SignUpEmail,
        this.User_IsEmailVerified});
        this.filesListView.ColumnHeaders = new System.Windows.Forms.ColumnHeader[] {this.User_SignUpEmail, this.User_IsEmailVerified};
        this.filesListView.FullRowSelect = true;
        this.filesListView.GridLines = true;
        this.filesListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
        this.filesListView.HideSelection = false;
        this.filesListView.Location = new System.Drawing.Point(4, 40);
        this.filesListView.Margin = new System.Windows.Forms.Padding(3);
        this.filesListView.MultiSelect = false;
        this.filesListView.Name = "filesListView";
        this.filesListView.ShowItemToolTips = true;
        this.filesListView.Size = new System.Drawing.Size(681, 209);
        this.filesListView.TabIndex = 54;
        this.filesListView.UseCompatibleStateImageBehavior = false;
        this.filesListView.View = System.Windows.Forms.View.Details;
        // 
        // descriptionLabel
        // 
        this.descriptionLabel.AutoSize = true;
        this.descriptionLabel.BackColor = System.Drawing.SystemColors.Control;
        this.descriptionLabel.Location = new System.Drawing.Point(2, 10);
        this.descriptionLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.descriptionLabel.Name = "descriptionLabel";
        this.descriptionLabel.Size = new System.Drawing.Size(230, 17);
        this.descriptionLabel.TabIndex = 53;
        this.descriptionLabel.Text = "Description:";
        this.descriptionLabel.UseMnemonic = false;
        // 
        // User_SignUpEmail
        // 
        this.User_SignUpEmail.Name = "User_SignUpEmail";
        this.User_SignUpEmail.Text = "User_SignUpEmail";
        this.User_SignUpEmail.Width = 190;
        // 
        // User_IsEmailVerified
        // 
        this.User_IsEmailVerified.Name = "User_IsEmailVerified";
        this.User_IsEmailVerified.Text = "User_IsEmailVerified";
        this.User_IsEmailVerified.Width = 174;
        // 
        // Host_IPv4
        // 
        this.Host_IPv4.AutoSize = true;
        this.Host_IPv4.BackColor = System.Drawing.SystemColors.Control;
        this.Host_IPv4.Location = new System.Drawing.Point(2, 10);
        this.Host_IPv4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.Host_IPv4.Name = "Host_IPv4";
        this.Host_IPv4.Size = new System.Drawing.Size(101, 17);
        this.Host_IPv4.TabIndex = 55;
        this.Host_IPv4.Text = "File listing:";
        this.Host_IPv4.UseMnemonic = false;
        // 
        // listingListView
        // 
        this.listingListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.listingListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.Host_Ipv6});
        this.listingListView.ColumnHeaders = new System.Windows.Forms.ColumnHeader[] {this.Host_Ipv6};
        this.listingListView.FullRowSelect = true;
        this.listingListView.GridLines = true;
        this.listingListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
        this.listingListView.HideSelection = false;
        this.listingListView.Location = new System.Drawing.Point(4, 40);
        this.listingListView.Margin = new System.Windows.Forms.Padding(3);
        this.listingListView.Name = "listingListView";
        this.listingListView.ShowItemToolTips = true;
        this.listingListView.Size = new System.Drawing.Size(681, 212);
        this.listingListView.TabIndex = 56;
        this.listingListView.UseCompatibleStateImageBehavior = false;
        this.listingListView.View = System.Windows.Forms.View.Details;
        // 
        // Host_Ipv6
        // 
        this.Host_Ipv6.Text = "Host_Ipv6";
        // 
        // helpLink
        // 
        this.helpLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.helpLink.AutoSize = true;
        this.helpLink.BackColor = System.Drawing.SystemColors.Control;
        ((TextLabel)this.helpLink).AutoUnderline = true;
        this.helpLink.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(135)))), ((int)(((byte)(200)))));
        this.helpLink.HoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(135)))), ((int)(((byte)(200)))));
        this.helpLink.Location = new System.Drawing.Point(629, 9);
        this.helpLink.Margin = new System.Windows.Forms.Padding(0);
        this.helpLink.Name = "helpLink";
        this.helpLink.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.helpLink.Size = new System.Drawing.Size(73, 16);
        this.helpLink.TabIndex = 46;
        this.helpLink.TabStop = true;
        this.helpLink.Text = "Close";
        this.helpLink.HelpTopic = "";
        this.helpLink.UseMnemonic = false;
        // 
        // BrowserForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.ClientSize = new System.Drawing.Size(714, 671);
        this.Controls.Add(this.helpLink);
        this.Controls.Add(this.arrangTable);
        this.Controls.Add(this.closeButton);
        this.Controls.Add(this.statusLb);
        this.Controls.Add(this.busyPicture);
        this.Controls.Add(this.bucketLogo);
        this.Controls.Add(this.pathLb);
        this.Controls.Add(this.nameLb);
        this.Controls.Add(this.descLb);
        this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
        this.Margin = new System.Windows.Forms.Padding(4);
        this.Name = "BrowserForm";
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = "Bucket: {0}";
        ((System.ComponentModel.ISupportInitialize)(this.descLb)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.busyPicture)).EndInit();
        this.statusLb.ResumeLayout(false);
        this.statusLb.PerformLayout();
        this.arrangTable.Panel1.ResumeLayout(false);
        this.arrangTable.Panel1.PerformLayout();
        this.arrangTable.Panel2.ResumeLayout(false);
        this.arrangTable.Panel2.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.arrangTable)).EndInit();
        this.arrangTable.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion

    /// <summary>
    /// Bound to Shown, not Load.
    /// </summary>
    void Form_Load(object sender, EventArgs e) {
        LoadDescription();
    }

    private void HelpLink_Click(object sender, EventArgs e) {
        ShowHelpTopic(Endpoints.OAuthLinks.Tokens.Revoke);
    }

    private void lvFiles_SelectedIndexChanged(object sender, EventArgs e) {
        // Deselecting a row also raises this event, so the guard skips the fetch and keeps the
        // previous listing.
        if (filesListView.HasSelection) {
            listingListView.Items.Clear();
            LoadHosts();
        }
    }

    private void ListView_SizeChanged(object sender, EventArgs e) {
        ArrangContentConfig();
    }

    private void AnotherForm_SizeChanged(object sender, EventArgs e) {
        ArrangContentConfig();
    }

    /// <summary>
    /// Bound to closeButton's Click and closes the dialog.
    /// </summary>
    private void ButtonRefresh(object sender, EventArgs e) {
        Close();
    }

    private void ButtonUpload(object sender, EventArgs e) {
        // Builds one line per lower-list item, including a trailing line break. An empty list
        // copies an empty string.
        StringBuilder builder = new StringBuilder();
        foreach (ListViewItem item in listingListView.Items) {
            builder.AppendLine(item.Text);
        }

        ClipboardHelper.CopyText(builder.ToString());
    }
}
