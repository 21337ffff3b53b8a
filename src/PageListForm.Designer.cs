using System.Drawing;
using System.Windows.Forms;
using cylelin.ui.Properties;

partial class PageListForm
{
    private System.ComponentModel.IContainer components;
    private PictureBox pictureBox1;
    private TextLabel labelDialogTitle;
    private TextLabel labelBuckets;
    private ToolStripStatusLabel statusLabel;
    private StatusStrip statusStrip1;
    private SeparatorLine bevel1;
    private PictureBox pictureBox2;
    private ToolStripButton toolStripButtonRefresh;
    private ScaledListView listViewBuckets;
    private ColumnHeader columnHeaderBucket;
    private ColumnHeader columnHeaderCreated;
    private DpiAwareToolStrip toolStripActions;
    private ToolStripButton toolStripEdit;
    private ToolStripSeparator toolStripSeparator8;
    private ToolStripButton toolStripDeleteBucket;
    private ToolStripSeparator toolStripSeparator4;
    private ToolStripButton toolStripDownload;
    private ToolStripSeparator toolStripSeparator5;
    private HelpLinkLabel linkLabelHelp;
    private ToolStripSeparator toolStripSeparator9;

    private void InitializeComponent()
    {
        this.pictureBox1 = new System.Windows.Forms.PictureBox();
        this.linkLabelCloudExplorer = new TextLabel();
        this.labelDialogTitle = new TextLabel();
        this.labelBuckets = new TextLabel();
        this.bevel1 = new SeparatorLine();
        this.pictureBox2 = new System.Windows.Forms.PictureBox();
        this.statusStrip1 = new System.Windows.Forms.StatusStrip();
        this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
        this.listViewBuckets = new ScaledListView();
        this.columnHeaderBucket = new System.Windows.Forms.ColumnHeader();
        this.columnHeaderCreated = new System.Windows.Forms.ColumnHeader();
        this.toolStripActions = new DpiAwareToolStrip();
        this.toolStripDownload = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
        this.toolStripEdit = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
        this.toolStripDeleteBucket = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
        this.toolStripButtonRefresh = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
        this.linkLabelHelp = new HelpLinkLabel();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
        this.statusStrip1.SuspendLayout();
        this.toolStripActions.SuspendLayout();
        this.SuspendLayout();
        // 
        // pictureBox1
        // 
        this.pictureBox1.Image = global::cylelin.ui.Properties.Resources.Bitmap086;
        this.pictureBox1.Location = new System.Drawing.Point(16, 15);
        this.pictureBox1.Margin = new System.Windows.Forms.Padding(4);
        this.pictureBox1.Name = "pictureBox1";
        this.pictureBox1.Size = new System.Drawing.Size(48, 48);
        this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
        this.pictureBox1.TabIndex = 0;
        this.pictureBox1.TabStop = false;
        // 
        // linkLabelCloudExplorer
        // 
        this.linkLabelCloudExplorer.AutoSize = true;
        this.linkLabelCloudExplorer.Location = new System.Drawing.Point(79, 47);
        this.linkLabelCloudExplorer.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.linkLabelCloudExplorer.Name = "linkLabelCloudExplorer";
        this.linkLabelCloudExplorer.Size = new System.Drawing.Size(411, 16);
        this.linkLabelCloudExplorer.TabIndex = 4;
        this.linkLabelCloudExplorer.Text = "linkLabelCloudExplorer";
        // 
        // labelDialogTitle
        // 
        this.labelDialogTitle.AutoSize = true;
        this.labelDialogTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.labelDialogTitle.Location = new System.Drawing.Point(79, 15);
        this.labelDialogTitle.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.labelDialogTitle.Name = "labelDialogTitle";
        this.labelDialogTitle.Size = new System.Drawing.Size(162, 16);
        this.labelDialogTitle.TabIndex = 14;
        this.labelDialogTitle.Text = "S3 Cloud Explorer";
        // 
        // labelBuckets
        // 
        this.labelBuckets.AutoSize = true;
        this.labelBuckets.Location = new System.Drawing.Point(13, 97);
        this.labelBuckets.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.labelBuckets.Name = "labelBuckets";
        this.labelBuckets.Size = new System.Drawing.Size(155, 16);
        this.labelBuckets.TabIndex = 19;
        this.labelBuckets.Text = "This profile\'s buckets:";
        // 
        // bevel1
        // 
        this.bevel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.bevel1.Location = new System.Drawing.Point(16, 81);
        this.bevel1.Name = "bevel1";
        this.bevel1.Size = new System.Drawing.Size(595, 2);
        this.bevel1.TabIndex = 35;
        this.bevel1.TabStop = false;
        // 
        // pictureBox2
        // 
        this.pictureBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.pictureBox2.Location = new System.Drawing.Point(586, 97);
        this.pictureBox2.Name = "pictureBox2";
        this.pictureBox2.Size = new System.Drawing.Size(25, 25);
        this.pictureBox2.TabIndex = 39;
        this.pictureBox2.TabStop = false;
        this.pictureBox2.Visible = false;
        // 
        // statusStrip1
        // 
        this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
        this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.statusLabel});
        this.statusStrip1.Location = new System.Drawing.Point(0, 419);
        this.statusStrip1.Name = "statusStrip1";
        this.statusStrip1.Size = new System.Drawing.Size(624, 22);
        this.statusStrip1.TabIndex = 42;
        this.statusStrip1.Text = "statusStrip1";
        // 
        // statusLabel
        // 
        this.statusLabel.Name = "statusLabel";
        this.statusLabel.Size = new System.Drawing.Size(609, 17);
        this.statusLabel.Spring = true;
        this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // listViewBuckets
        // 
        this.listViewBuckets.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.listViewBuckets.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.columnHeaderBucket,
        this.columnHeaderCreated});
        this.listViewBuckets.ColumnHeaders = new System.Windows.Forms.ColumnHeader[] {
        this.columnHeaderBucket,
        this.columnHeaderCreated};
        this.listViewBuckets.FullRowSelect = true;
        this.listViewBuckets.GridLines = true;
        this.listViewBuckets.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
        this.listViewBuckets.HideSelection = false;
        this.listViewBuckets.Location = new System.Drawing.Point(16, 127);
        this.listViewBuckets.Name = "listViewBuckets";
        this.listViewBuckets.ShowItemToolTips = true;
        this.listViewBuckets.Size = new System.Drawing.Size(596, 237);
        this.listViewBuckets.TabIndex = 43;
        this.listViewBuckets.UseCompatibleStateImageBehavior = false;
        this.listViewBuckets.View = System.Windows.Forms.View.Details;
        // 
        // columnHeaderBucket
        // 
        this.columnHeaderBucket.Name = "columnHeaderBucket";
        this.columnHeaderBucket.Text = "Bucket";
        this.columnHeaderBucket.Width = 303;
        // 
        // columnHeaderCreated
        // 
        this.columnHeaderCreated.Name = "columnHeaderCreated";
        this.columnHeaderCreated.Text = "Created";
        this.columnHeaderCreated.Width = 273;
        // 
        // toolStripActions
        // 
        this.toolStripActions.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.toolStripActions.Font = new System.Drawing.Font(ResourceStrings.GetString(95058), 9F);
        this.toolStripActions.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        this.toolStripActions.ImageScalingSize = new System.Drawing.Size(20, 20);
        this.toolStripActions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.toolStripDownload,
        this.toolStripSeparator5,
        this.toolStripEdit,
        this.toolStripSeparator8,
        this.toolStripDeleteBucket,
        this.toolStripSeparator4,
        this.toolStripButtonRefresh,
        this.toolStripSeparator9});
        this.toolStripActions.Location = new System.Drawing.Point(0, 374);
        this.toolStripActions.Name = "toolStripActions";
        this.toolStripActions.Padding = new System.Windows.Forms.Padding(15, 6, 14, 6);
        this.toolStripActions.Size = new System.Drawing.Size(624, 45);
        this.toolStripActions.TabIndex = 52;
        this.toolStripActions.Text = "toolStripActions";
        // 
        // toolStripDownload
        // 
        this.toolStripDownload.Image = global::cylelin.ui.Properties.Resources.BitmapResource094;
        this.toolStripDownload.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.SizeToFit;
        this.toolStripDownload.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolStripDownload.Name = "toolStripDownload";
        this.toolStripDownload.Padding = new System.Windows.Forms.Padding(5);
        this.toolStripDownload.Size = new System.Drawing.Size(122, 30);
        this.toolStripDownload.Text = "Browse...";
        // 
        // toolStripSeparator5
        // 
        this.toolStripSeparator5.Name = "toolStripSeparator5";
        this.toolStripSeparator5.Size = new System.Drawing.Size(6, 33);
        // 
        // toolStripEdit
        // 
        this.toolStripEdit.Enabled = false;
        this.toolStripEdit.Image = global::cylelin.ui.Properties.Resources.BitmapResource0032;
        this.toolStripEdit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.SizeToFit;
        this.toolStripEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolStripEdit.Name = "toolStripEdit";
        this.toolStripEdit.Padding = new System.Windows.Forms.Padding(5);
        this.toolStripEdit.Size = new System.Drawing.Size(140, 30);
        this.toolStripEdit.Text = "Open in Browser";
        // 
        // toolStripSeparator8
        // 
        this.toolStripSeparator8.Name = "toolStripSeparator8";
        this.toolStripSeparator8.Size = new System.Drawing.Size(6, 33);
        // 
        // toolStripDeleteBucket
        // 
        this.toolStripDeleteBucket.Enabled = false;
        this.toolStripDeleteBucket.Image = global::cylelin.ui.Properties.Resources.BitmapResource190;
        this.toolStripDeleteBucket.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.SizeToFit;
        this.toolStripDeleteBucket.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolStripDeleteBucket.Name = "toolStripDeleteBucket";
        this.toolStripDeleteBucket.Padding = new System.Windows.Forms.Padding(5);
        this.toolStripDeleteBucket.Size = new System.Drawing.Size(96, 30);
        this.toolStripDeleteBucket.Text = "Delete";
        // 
        // toolStripSeparator4
        // 
        this.toolStripSeparator4.Name = "toolStripSeparator4";
        this.toolStripSeparator4.Size = new System.Drawing.Size(6, 33);
        // 
        // toolStripButtonRefresh
        // 
        this.toolStripButtonRefresh.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        this.toolStripButtonRefresh.Image = global::cylelin.ui.Properties.Resources.xr;
        this.toolStripButtonRefresh.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.SizeToFit;
        this.toolStripButtonRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolStripButtonRefresh.Name = "toolStripButtonRefresh";
        this.toolStripButtonRefresh.Padding = new System.Windows.Forms.Padding(5);
        this.toolStripButtonRefresh.Size = new System.Drawing.Size(66, 30);
        this.toolStripButtonRefresh.Text = "Refresh";
        // 
        // toolStripSeparator9
        // 
        this.toolStripSeparator9.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        this.toolStripSeparator9.Name = "toolStripSeparator9";
        this.toolStripSeparator9.Size = new System.Drawing.Size(6, 33);
        // 
        // linkLabelHelp
        // 
        this.linkLabelHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.linkLabelHelp.AutoSize = true;
        this.linkLabelHelp.Location = new System.Drawing.Point(523, 9);
        this.linkLabelHelp.Name = "linkLabelHelp";
        this.linkLabelHelp.Size = new System.Drawing.Size(73, 16);
        this.linkLabelHelp.TabIndex = 53;
        this.linkLabelHelp.TabStop = true;
        this.linkLabelHelp.Text = "Show all files";
        // 
        // PageListForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.ClientSize = new System.Drawing.Size(624, 441);
        this.Controls.Add(this.linkLabelHelp);
        this.Controls.Add(this.toolStripActions);
        this.Controls.Add(this.listViewBuckets);
        this.Controls.Add(this.statusStrip1);
        this.Controls.Add(this.pictureBox2);
        this.Controls.Add(this.bevel1);
        this.Controls.Add(this.labelBuckets);
        this.Controls.Add(this.labelDialogTitle);
        this.Controls.Add(this.linkLabelCloudExplorer);
        this.Controls.Add(this.pictureBox1);
        this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
        this.Margin = new System.Windows.Forms.Padding(4);
        this.Name = "PageListForm";
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = "S3 Cloud Explorer";
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
        this.statusStrip1.ResumeLayout(false);
        this.statusStrip1.PerformLayout();
        this.toolStripActions.ResumeLayout(false);
        this.toolStripActions.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();

    }
    private TextLabel linkLabelCloudExplorer;
}
