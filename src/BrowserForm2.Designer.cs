using System.Windows.Forms;

internal partial class BrowserForm2 {
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.PictureBox logoPictureBox;
    private TextLabel descriptionLabel;
    private TextLabel titleLabel;
    protected ActionButton okButton;
    private ActionButton cancelButton;
    private SeparatorLine topSeparator;
    private HelpLinkLabel helpLinkLabel;
    protected ActionButton newFolderButton;
    protected System.Windows.Forms.TreeView folderTree;
    private System.Windows.Forms.TextBox pathTextBox;
    private System.Windows.Forms.StatusStrip statusStrip;
    private System.Windows.Forms.ToolStripStatusLabel statusLabel;
    private System.Windows.Forms.PictureBox busyPictureBox;

    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent() {
        this.logoPictureBox = new System.Windows.Forms.PictureBox();
        this.descriptionLabel = new TextLabel();
        this.titleLabel = new TextLabel();
        this.okButton = new ActionButton();
        this.cancelButton = new ActionButton();
        this.topSeparator = new SeparatorLine();
        this.helpLinkLabel = new HelpLinkLabel();
        this.newFolderButton = new ActionButton();
        this.folderTree = new System.Windows.Forms.TreeView();
        this.pathTextBox = new System.Windows.Forms.TextBox();
        this.statusStrip = new System.Windows.Forms.StatusStrip();
        this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
        this.busyPictureBox = new System.Windows.Forms.PictureBox();
        ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
        this.statusStrip.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.busyPictureBox)).BeginInit();
        this.SuspendLayout();
        // 
        // logoPictureBox
        // 
        this.logoPictureBox.Image = global::cylelin.ui.Properties.Resources.Image122;
        this.logoPictureBox.Location = new System.Drawing.Point(16, 15);
        this.logoPictureBox.Margin = new System.Windows.Forms.Padding(4);
        this.logoPictureBox.Name = ResourceStrings.GetString(96160);
        this.logoPictureBox.Size = new System.Drawing.Size(48, 48);
        this.logoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
        this.logoPictureBox.TabIndex = 0;
        this.logoPictureBox.TabStop = false;
        // 
        // descriptionLabel
        // 
        this.descriptionLabel.AutoSize = true;
        this.descriptionLabel.Location = new System.Drawing.Point(79, 47);
        this.descriptionLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.descriptionLabel.Name = ResourceStrings.GetString(94476);
        this.descriptionLabel.Size = new System.Drawing.Size(428, 16);
        this.descriptionLabel.TabIndex = 4;
        this.descriptionLabel.Text = ResourceStrings.GetString(95736);
        // 
        // titleLabel
        // 
        this.titleLabel.AutoSize = true;
        this.titleLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(95905), 10.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.titleLabel.Location = new System.Drawing.Point(79, 15);
        this.titleLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.titleLabel.Name = ResourceStrings.GetString(95579);
        this.titleLabel.Size = new System.Drawing.Size(130, 16);
        this.titleLabel.TabIndex = 14;
        this.titleLabel.Text = ResourceStrings.GetString(96178);
        // 
        // okButton
        // 
        this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.okButton.Enabled = false;
        this.okButton.IconIndex = 1;
        this.okButton.Location = new System.Drawing.Point(296, 500);
        this.okButton.Margin = new System.Windows.Forms.Padding(4);
        this.okButton.Name = ResourceStrings.GetString(96000);
        this.okButton.Size = new System.Drawing.Size(100, 36);
        this.okButton.TabIndex = 3;
        this.okButton.Text = ResourceStrings.GetString(96032);
        this.okButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.okButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.okButton.UseVisualStyleBackColor = true;
        // 
        // cancelButton
        // 
        this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelButton.IconIndex = 2;
        this.cancelButton.Location = new System.Drawing.Point(404, 500);
        this.cancelButton.Margin = new System.Windows.Forms.Padding(4);
        this.cancelButton.Name = ResourceStrings.GetString(95969);
        this.cancelButton.Size = new System.Drawing.Size(100, 36);
        this.cancelButton.TabIndex = 4;
        this.cancelButton.Text = ResourceStrings.GetString(95775);
        this.cancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.cancelButton.UseVisualStyleBackColor = true;
        // 
        // topSeparator
        // 
        this.topSeparator.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.topSeparator.Location = new System.Drawing.Point(16, 81);
        this.topSeparator.Name = ResourceStrings.GetString(94255);
        this.topSeparator.Size = new System.Drawing.Size(491, 2);
        this.topSeparator.TabIndex = 42;
        this.topSeparator.TabStop = false;
        // 
        // helpLinkLabel
        // 
        this.helpLinkLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        this.helpLinkLabel.AutoSize = true;
        this.helpLinkLabel.Location = new System.Drawing.Point(437, 9);
        this.helpLinkLabel.Name = ResourceStrings.GetString(95885);
        this.helpLinkLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.helpLinkLabel.Size = new System.Drawing.Size(73, 16);
        this.helpLinkLabel.TabIndex = 43;
        this.helpLinkLabel.TabStop = true;
        this.helpLinkLabel.Text = ResourceStrings.GetString(96154);
        // 
        // newFolderButton
        // 
        this.newFolderButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        this.newFolderButton.Enabled = false;
        this.newFolderButton.IconIndex = 3;
        this.newFolderButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.newFolderButton.Location = new System.Drawing.Point(13, 500);
        this.newFolderButton.Margin = new System.Windows.Forms.Padding(4);
        this.newFolderButton.Name = ResourceStrings.GetString(96088);
        this.newFolderButton.Size = new System.Drawing.Size(166, 36);
        this.newFolderButton.TabIndex = 2;
        this.newFolderButton.Text = ResourceStrings.GetString(96111);
        this.newFolderButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.newFolderButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.newFolderButton.UseVisualStyleBackColor = true;
        // 
        // folderTree
        // 
        this.folderTree.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.folderTree.HideSelection = false;
        this.folderTree.Location = new System.Drawing.Point(16, 137);
        this.folderTree.Name = ResourceStrings.GetString(95682);
        this.folderTree.PathSeparator = ResourceStrings.GetString(95738);
        this.folderTree.Size = new System.Drawing.Size(488, 348);
        this.folderTree.TabIndex = 1;
        // 
        // pathTextBox
        // 
        this.pathTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.pathTextBox.Location = new System.Drawing.Point(16, 98);
        this.pathTextBox.Name = ResourceStrings.GetString(95608);
        this.pathTextBox.ReadOnly = true;
        this.pathTextBox.Size = new System.Drawing.Size(488, 22);
        this.pathTextBox.TabIndex = 0;
        // 
        // statusStrip
        // 
        this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel });
        this.statusStrip.Location = new System.Drawing.Point(0, 549);
        this.statusStrip.Name = ResourceStrings.GetString(94276);
        this.statusStrip.Size = new System.Drawing.Size(517, 22);
        this.statusStrip.TabIndex = 47;
        this.statusStrip.Text = ResourceStrings.GetString(94276);
        // 
        // statusLabel
        // 
        this.statusLabel.Name = ResourceStrings.GetString(94335);
        this.statusLabel.Size = new System.Drawing.Size(502, 17);
        this.statusLabel.Spring = true;
        this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // busyPictureBox
        // 
        this.busyPictureBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.busyPictureBox.Location = new System.Drawing.Point(264, 505);
        this.busyPictureBox.Name = ResourceStrings.GetString(94265);
        this.busyPictureBox.Size = new System.Drawing.Size(25, 25);
        this.busyPictureBox.TabIndex = 48;
        this.busyPictureBox.TabStop = false;
        this.busyPictureBox.Visible = false;
        // 
        // form
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.ClientSize = new System.Drawing.Size(517, 571);
        this.Controls.Add(this.busyPictureBox);
        this.Controls.Add(this.statusStrip);
        this.Controls.Add(this.pathTextBox);
        this.Controls.Add(this.folderTree);
        this.Controls.Add(this.newFolderButton);
        this.Controls.Add(this.helpLinkLabel);
        this.Controls.Add(this.topSeparator);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.titleLabel);
        this.Controls.Add(this.descriptionLabel);
        this.Controls.Add(this.logoPictureBox);
        this.Font = new System.Drawing.Font(ResourceStrings.GetString(95905), 9.75F);
        this.Margin = new System.Windows.Forms.Padding(4);
        this.Name = ResourceStrings.GetString(95936);
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = ResourceStrings.GetString(96178);
        ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
        this.statusStrip.ResumeLayout(false);
        this.statusStrip.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.busyPictureBox)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
