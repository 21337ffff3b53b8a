#region Using directives
using System.ComponentModel;
#endregion

sealed partial class CredentialsDialog2
{

    private void InitializeComponent()
    {
        this.logoPicture = new System.Windows.Forms.PictureBox();
        this.subtitleLabel = new TextLabel();
        this.titleLabel = new TextLabel();
        this.closeButton = new ActionButton();
        this.accountNameLabel = new TextLabel();
        this.accountKeyLabel = new TextLabel();
        this.saveChangesButton = new ActionButton();
        this.accountNameTextBox = new System.Windows.Forms.TextBox();
        this.accountKeyTextBox = new System.Windows.Forms.TextBox();
        this.separatorLine = new SeparatorLine();
        this.busyIndicator = new System.Windows.Forms.PictureBox();
        this.connectionMessageStrip = new System.Windows.Forms.StatusStrip();
        this.statusMessage = new System.Windows.Forms.ToolStripStatusLabel();
        this.accountNameHint = new HintLabel();
        this.accountKeyHint = new TextLabel();
        ((System.ComponentModel.ISupportInitialize)(this.logoPicture)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.busyIndicator)).BeginInit();
        this.connectionMessageStrip.SuspendLayout();
        this.SuspendLayout();
        // 
        // logoPicture
        // 
        this.logoPicture.Location = new System.Drawing.Point(16, 15);
        this.logoPicture.Margin = new System.Windows.Forms.Padding(4);
        this.logoPicture.Name = ResourceStrings.GetString(93986);
        this.logoPicture.Size = new System.Drawing.Size(48, 48);
        this.logoPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
        this.logoPicture.TabIndex = 0;
        this.logoPicture.TabStop = false;
        // 
        // subtitleLabel
        // 
        this.subtitleLabel.AutoSize = true;
        this.subtitleLabel.Location = new System.Drawing.Point(79, 47);
        this.subtitleLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.subtitleLabel.Name = ResourceStrings.GetString(92845);
        this.subtitleLabel.Size = new System.Drawing.Size(167, 16);
        this.subtitleLabel.TabIndex = 4;
        this.subtitleLabel.Text = ResourceStrings.GetString(92893);
        // 
        // titleLabel
        // 
        this.titleLabel.AutoSize = true;
        this.titleLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(92916), 10.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.titleLabel.Location = new System.Drawing.Point(79, 15);
        this.titleLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.titleLabel.Name = ResourceStrings.GetString(92911);
        this.titleLabel.Size = new System.Drawing.Size(166, 16);
        this.titleLabel.TabIndex = 14;
        this.titleLabel.Text = ResourceStrings.GetString(92690);
        // 
        // closeButton
        // 
        this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.closeButton.IconIndex = 2;
        this.closeButton.Location = new System.Drawing.Point(537, 299);
        this.closeButton.Margin = new System.Windows.Forms.Padding(4);
        this.closeButton.Name = ResourceStrings.GetString(92239);
        this.closeButton.Size = new System.Drawing.Size(100, 36);
        this.closeButton.TabIndex = 3;
        this.closeButton.Text = ResourceStrings.GetString(92275);
        this.closeButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.closeButton.UseVisualStyleBackColor = true;
        // 
        // accountNameLabel
        // 
        this.accountNameLabel.AutoSize = true;
        this.accountNameLabel.Location = new System.Drawing.Point(13, 97);
        this.accountNameLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.accountNameLabel.Name = ResourceStrings.GetString(94071);
        this.accountNameLabel.Size = new System.Drawing.Size(48, 16);
        this.accountNameLabel.TabIndex = 19;
        this.accountNameLabel.Text = ResourceStrings.GetString(94119);
        // 
        // accountKeyLabel
        // 
        this.accountKeyLabel.AutoSize = true;
        this.accountKeyLabel.Location = new System.Drawing.Point(13, 187);
        this.accountKeyLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.accountKeyLabel.Name = ResourceStrings.GetString(94113);
        this.accountKeyLabel.Size = new System.Drawing.Size(38, 16);
        this.accountKeyLabel.TabIndex = 21;
        this.accountKeyLabel.Text = ResourceStrings.GetString(92849);
        // 
        // saveChangesButton
        // 
        this.saveChangesButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.saveChangesButton.IconIndex = 1;
        this.saveChangesButton.Location = new System.Drawing.Point(344, 299);
        this.saveChangesButton.Margin = new System.Windows.Forms.Padding(4);
        this.saveChangesButton.Name = ResourceStrings.GetString(92859);
        this.saveChangesButton.Size = new System.Drawing.Size(176, 36);
        this.saveChangesButton.TabIndex = 2;
        this.saveChangesButton.Text = ResourceStrings.GetString(94167);
        this.saveChangesButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.saveChangesButton.UseVisualStyleBackColor = true;
        // 
        // accountNameTextBox
        // 
        this.accountNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.accountNameTextBox.Location = new System.Drawing.Point(33, 125);
        this.accountNameTextBox.Name = ResourceStrings.GetString(94153);
        this.accountNameTextBox.Size = new System.Drawing.Size(603, 22);
        this.accountNameTextBox.TabIndex = 0;
        // 
        // accountKeyTextBox
        // 
        this.accountKeyTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.accountKeyTextBox.Location = new System.Drawing.Point(33, 215);
        this.accountKeyTextBox.Name = ResourceStrings.GetString(92810);
        this.accountKeyTextBox.Size = new System.Drawing.Size(603, 22);
        this.accountKeyTextBox.TabIndex = 1;
        // 
        // separatorLine
        // 
        this.separatorLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.separatorLine.Location = new System.Drawing.Point(16, 81);
        this.separatorLine.Name = ResourceStrings.GetString(94177);
        this.separatorLine.Size = new System.Drawing.Size(621, 2);
        this.separatorLine.TabIndex = 35;
        this.separatorLine.TabStop = false;
        // 
        // busyIndicator
        // 
        this.busyIndicator.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.busyIndicator.Location = new System.Drawing.Point(312, 303);
        this.busyIndicator.Name = ResourceStrings.GetString(92424);
        this.busyIndicator.Size = new System.Drawing.Size(25, 25);
        this.busyIndicator.TabIndex = 39;
        this.busyIndicator.TabStop = false;
        this.busyIndicator.Visible = false;
        // 
        // connectionMessageStrip
        // 
        this.connectionMessageStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.statusMessage});
        this.connectionMessageStrip.Location = new System.Drawing.Point(0, 339);
        this.connectionMessageStrip.Name = ResourceStrings.GetString(92489);
        this.connectionMessageStrip.Size = new System.Drawing.Size(650, 22);
        this.connectionMessageStrip.TabIndex = 42;
        this.connectionMessageStrip.Text = ResourceStrings.GetString(92489);
        // 
        // statusMessage
        // 
        this.statusMessage.Name = ResourceStrings.GetString(92306);
        this.statusMessage.Size = new System.Drawing.Size(635, 17);
        this.statusMessage.Spring = true;
        this.statusMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // accountNameHint
        // 
        this.accountNameHint.AutoSize = true;
        this.accountNameHint.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        this.accountNameHint.Location = new System.Drawing.Point(30, 155);
        this.accountNameHint.Name = ResourceStrings.GetString(93962);
        this.accountNameHint.Size = new System.Drawing.Size(609, 16);
        this.accountNameHint.TabIndex = 43;
        this.accountNameHint.Text = ResourceStrings.GetString(93944);
        // 
        // accountKeyHint
        // 
        this.accountKeyHint.AutoSize = true;
        this.accountKeyHint.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        this.accountKeyHint.Location = new System.Drawing.Point(30, 245);
        this.accountKeyHint.Name = ResourceStrings.GetString(93771);
        this.accountKeyHint.Size = new System.Drawing.Size(576, 16);
        this.accountKeyHint.TabIndex = 44;
        this.accountKeyHint.Text = ResourceStrings.GetString(93846);
        // 
        // CredentialsDialog2
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.ClientSize = new System.Drawing.Size(650, 361);
        this.Controls.Add(this.accountKeyHint);
        this.Controls.Add(this.accountNameHint);
        this.Controls.Add(this.connectionMessageStrip);
        this.Controls.Add(this.busyIndicator);
        this.Controls.Add(this.separatorLine);
        this.Controls.Add(this.accountKeyTextBox);
        this.Controls.Add(this.accountNameTextBox);
        this.Controls.Add(this.saveChangesButton);
        this.Controls.Add(this.accountKeyLabel);
        this.Controls.Add(this.accountNameLabel);
        this.Controls.Add(this.closeButton);
        this.Controls.Add(this.titleLabel);
        this.Controls.Add(this.subtitleLabel);
        this.Controls.Add(this.logoPicture);
        this.Font = new System.Drawing.Font(ResourceStrings.GetString(92916), 9.75F);
        this.Margin = new System.Windows.Forms.Padding(4);
        this.Name = ResourceStrings.GetString(92646);
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = ResourceStrings.GetString(92690);
        ((System.ComponentModel.ISupportInitialize)(this.logoPicture)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.busyIndicator)).EndInit();
        this.connectionMessageStrip.ResumeLayout(false);
        this.connectionMessageStrip.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    private System.ComponentModel.IContainer components = null;

    private System.Windows.Forms.PictureBox logoPicture;
    private TextLabel subtitleLabel;
    private TextLabel titleLabel;
    private ActionButton closeButton;
    private TextLabel accountNameLabel;
    private TextLabel accountKeyLabel;
    private ActionButton saveChangesButton;
    private System.Windows.Forms.TextBox accountNameTextBox;
    private System.Windows.Forms.TextBox accountKeyTextBox;
    private SeparatorLine separatorLine;
    private System.Windows.Forms.PictureBox busyIndicator;
    private System.Windows.Forms.StatusStrip connectionMessageStrip;
    private System.Windows.Forms.ToolStripStatusLabel statusMessage;
    private HintLabel accountNameHint;
    private TextLabel accountKeyHint;
}
