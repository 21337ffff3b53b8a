partial class UrlBatchForm {
    private System.Windows.Forms.PictureBox logoPictureBox;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private static readonly System.Drawing.Size baseMinimumSize = new System.Drawing.Size(640, 700);

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
        this.logoPictureBox = new System.Windows.Forms.PictureBox();
        this.subtitleLabel = new TextLabel();
        this.titleLabel = new TextLabel();
        this.minutesUpDown = new System.Windows.Forms.NumericUpDown();
        this.expiryPicker = new ExpiryPicker();
        this.hostTextBox = new UrlTextBox();
        this.statusStrip = new System.Windows.Forms.StatusStrip();
        this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
        this.separatorLine = new SeparatorLine();
        this.outputTextBox = new System.Windows.Forms.TextBox();
        this.distributionComboBox = new ChoiceBox();
        this.updateRequiredLabel = new TextLabel();
        this.helpLinkLabel = new HelpLinkLabel();
        this.protocolCheckBox = new System.Windows.Forms.CheckBox();
        this.hintLabel = new HintLabel();
        this.lifetimeComboBox = new ChoiceBox();
        this.lifetimeGroupBox = new TitledGroupBox();
        this.settingsPanel = new SettingsPanel();
        this.locationGroupBox = new TitledGroupBox();
        this.urlTextBox = new System.Windows.Forms.TextBox();
        this.hostKindComboBox = new ChoiceBox();
        this.toolbar = new DpiAwareToolStrip();
        this.shortenButton = new System.Windows.Forms.ToolStripDropDownButton();
        this.firstServiceMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.secondServiceMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.settingsButton = new System.Windows.Forms.ToolStripDropDownButton();
        this.firstServiceSettingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.secondServiceSettingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.closeButton = new System.Windows.Forms.ToolStripButton();
        this.toolbarSeparator = new System.Windows.Forms.ToolStripSeparator();
        this.copyButton = new System.Windows.Forms.ToolStripButton();
        this.busyLabel = new System.Windows.Forms.ToolStripLabel();
        ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.minutesUpDown)).BeginInit();
        this.statusStrip.SuspendLayout();
        this.lifetimeGroupBox.SuspendLayout();
        this.locationGroupBox.SuspendLayout();
        this.toolbar.SuspendLayout();
        this.SuspendLayout();
        //
        // logoPictureBox
        //
        this.logoPictureBox.Image = global::cylelin.ui.Properties.Resources.LogoImage;
        this.logoPictureBox.Location = new System.Drawing.Point(16, 15);
        this.logoPictureBox.Margin = new System.Windows.Forms.Padding(4);
        this.logoPictureBox.Name = "logoPictureBox";
        this.logoPictureBox.Size = new System.Drawing.Size(48, 48);
        this.logoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
        this.logoPictureBox.TabIndex = 0;
        this.logoPictureBox.TabStop = false;
        //
        // subtitleLabel
        //
        this.subtitleLabel.AutoSize = true;
        this.subtitleLabel.Location = new System.Drawing.Point(79, 47);
        this.subtitleLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.subtitleLabel.Name = "subtitleLabel";
        this.subtitleLabel.Size = new System.Drawing.Size(295, 16);
        this.subtitleLabel.TabIndex = 4;
        this.subtitleLabel.Text = "Single-batch object finalizer for Amazon S3 Browser";
        //
        // titleLabel
        //
        this.titleLabel.AutoSize = true;
        this.titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.titleLabel.Location = new System.Drawing.Point(79, 15);
        this.titleLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.titleLabel.Name = "titleLabel";
        this.titleLabel.Size = new System.Drawing.Size(146, 16);
        this.titleLabel.TabIndex = 14;
        this.titleLabel.Text = "Quantum Explorer";
        //
        // minutesUpDown
        //
        this.minutesUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.minutesUpDown.Location = new System.Drawing.Point(10, 55);
        this.minutesUpDown.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
        this.minutesUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
        this.minutesUpDown.Name = "minutesUpDown";
        this.minutesUpDown.Size = new System.Drawing.Size(684, 22);
        this.minutesUpDown.TabIndex = 23;
        this.minutesUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
        //
        // expiryPicker
        //
        this.expiryPicker.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.expiryPicker.Location = new System.Drawing.Point(10, 55);
        this.expiryPicker.MaximumDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
        this.expiryPicker.MinimumDate = new System.DateTime(((long)(0)));
        this.expiryPicker.Name = "expiryPicker";
        this.expiryPicker.Size = new System.Drawing.Size(684, 23);
        this.expiryPicker.TabIndex = 26;
        this.expiryPicker.TabStop = true;
        this.expiryPicker.Text = "10/17/2019  13:28:05";
        this.expiryPicker.SelectedDate = new System.DateTime(2024, 11, 11, 0, 0, 0, 0);
        //
        // hostTextBox
        //
        this.hostTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.hostTextBox.Location = new System.Drawing.Point(10, 55);
        this.hostTextBox.Name = "hostTextBox";
        this.hostTextBox.Size = new System.Drawing.Size(684, 22);
        this.hostTextBox.TabIndex = 29;
        //
        // statusStrip
        //
        this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel});
        this.statusStrip.Location = new System.Drawing.Point(0, 635);
        this.statusStrip.Name = "statusStrip";
        this.statusStrip.Size = new System.Drawing.Size(728, 22);
        this.statusStrip.TabIndex = 42;
        this.statusStrip.Text = "";
        //
        // statusLabel
        //
        this.statusLabel.Name = "statusLabel";
        this.statusLabel.Size = new System.Drawing.Size(118, 17);
        this.statusLabel.Text = "";
        //
        // separatorLine
        //
        this.separatorLine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.separatorLine.Location = new System.Drawing.Point(16, 81);
        this.separatorLine.Name = "separatorLine";
        this.separatorLine.Size = new System.Drawing.Size(694, 2);
        this.separatorLine.TabIndex = 45;
        this.separatorLine.TabStop = false;
        //
        // outputTextBox
        //
        this.outputTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                    | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.outputTextBox.Location = new System.Drawing.Point(12, 345);
        this.outputTextBox.Multiline = true;
        this.outputTextBox.Name = "outputTextBox";
        this.outputTextBox.ReadOnly = true;
        this.outputTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
        this.outputTextBox.Size = new System.Drawing.Size(704, 250);
        this.outputTextBox.TabIndex = 46;
        this.outputTextBox.WordWrap = false;
        //
        // distributionComboBox
        //
        this.distributionComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.distributionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.distributionComboBox.FormattingEnabled = true;
        this.distributionComboBox.Location = new System.Drawing.Point(10, 55);
        this.distributionComboBox.Name = "distributionComboBox";
        this.distributionComboBox.Size = new System.Drawing.Size(684, 24);
        this.distributionComboBox.TabIndex = 55;
        //
        // updateRequiredLabel
        //
        this.updateRequiredLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.updateRequiredLabel.AutoSize = true;
        this.updateRequiredLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.updateRequiredLabel.ForeColor = System.Drawing.Color.Red;
        this.updateRequiredLabel.Location = new System.Drawing.Point(598, 9);
        this.updateRequiredLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.updateRequiredLabel.Name = "updateRequiredLabel";
        this.updateRequiredLabel.Size = new System.Drawing.Size(96, 13);
        this.updateRequiredLabel.TabIndex = 58;
        this.updateRequiredLabel.Text = "List update required";
        this.updateRequiredLabel.Highlighted = true;
        this.updateRequiredLabel.Visible = false;
        //
        // helpLinkLabel
        //
        this.helpLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.helpLinkLabel.AutoSize = true;
        this.helpLinkLabel.Location = new System.Drawing.Point(637, 9);
        this.helpLinkLabel.Name = "helpLinkLabel";
        this.helpLinkLabel.Size = new System.Drawing.Size(78, 16);
        this.helpLinkLabel.TabIndex = 59;
        this.helpLinkLabel.TabStop = true;
        this.helpLinkLabel.Text = "Project Page";
        //
        // protocolCheckBox
        //
        this.protocolCheckBox.AutoSize = true;
        this.protocolCheckBox.Checked = true;
        this.protocolCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
        this.protocolCheckBox.Location = new System.Drawing.Point(16, 97);
        this.protocolCheckBox.Margin = new System.Windows.Forms.Padding(0);
        this.protocolCheckBox.Name = "protocolCheckBox";
        this.protocolCheckBox.Size = new System.Drawing.Size(199, 20);
        this.protocolCheckBox.TabIndex = 64;
        this.protocolCheckBox.Text = "http:// instead https://";
        this.protocolCheckBox.BackColor = System.Drawing.Color.Transparent;
        this.protocolCheckBox.UseVisualStyleBackColor = true;
        //
        // hintLabel
        //
        this.hintLabel.AutoSize = true;
        this.hintLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        this.hintLabel.Location = new System.Drawing.Point(13, 120);
        this.hintLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.hintLabel.Name = "hintLabel";
        this.hintLabel.Size = new System.Drawing.Size(331, 16);
        this.hintLabel.TabIndex = 63;
        this.hintLabel.Text = "When using secondary hostname, region should be in the middle";
        //
        // lifetimeComboBox
        //
        this.lifetimeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.lifetimeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.lifetimeComboBox.FormattingEnabled = true;
        this.lifetimeComboBox.Location = new System.Drawing.Point(10, 25);
        this.lifetimeComboBox.Name = "lifetimeComboBox";
        this.lifetimeComboBox.Size = new System.Drawing.Size(684, 24);
        this.lifetimeComboBox.TabIndex = 68;
        //
        // lifetimeGroupBox
        //
        this.lifetimeGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.lifetimeGroupBox.Controls.Add(this.lifetimeComboBox);
        this.lifetimeGroupBox.Controls.Add(this.expiryPicker);
        this.lifetimeGroupBox.Controls.Add(this.minutesUpDown);
        this.lifetimeGroupBox.Controls.Add(this.settingsPanel);
        this.lifetimeGroupBox.Location = new System.Drawing.Point(12, 149);
        this.lifetimeGroupBox.Name = "lifetimeGroupBox";
        this.lifetimeGroupBox.Size = new System.Drawing.Size(704, 92);
        this.lifetimeGroupBox.TabIndex = 69;
        this.lifetimeGroupBox.TabStop = false;
        this.lifetimeGroupBox.Text = "Life Time";
        //
        // settingsPanel
        //
        this.settingsPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.settingsPanel.Location = new System.Drawing.Point(4, 55);
        this.settingsPanel.Margin = new System.Windows.Forms.Padding(0);
        this.settingsPanel.Name = "settingsPanel";
        this.settingsPanel.Size = new System.Drawing.Size(582, 22);
        this.settingsPanel.TabIndex = 72;
        //
        // locationGroupBox
        //
        this.locationGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.locationGroupBox.Controls.Add(this.urlTextBox);
        this.locationGroupBox.Controls.Add(this.hostKindComboBox);
        this.locationGroupBox.Controls.Add(this.hostTextBox);
        this.locationGroupBox.Controls.Add(this.distributionComboBox);
        this.locationGroupBox.Controls.Add(this.updateRequiredLabel);
        this.locationGroupBox.Location = new System.Drawing.Point(12, 247);
        this.locationGroupBox.Name = "locationGroupBox";
        this.locationGroupBox.Size = new System.Drawing.Size(704, 92);
        this.locationGroupBox.TabIndex = 70;
        this.locationGroupBox.TabStop = false;
        this.locationGroupBox.Text = "Location";
        //
        // urlTextBox
        //
        this.urlTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.urlTextBox.Location = new System.Drawing.Point(10, 55);
        this.urlTextBox.Name = "urlTextBox";
        this.urlTextBox.ReadOnly = true;
        this.urlTextBox.Size = new System.Drawing.Size(684, 22);
        this.urlTextBox.TabIndex = 72;
        //
        // hostKindComboBox
        //
        this.hostKindComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.hostKindComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.hostKindComboBox.FormattingEnabled = true;
        this.hostKindComboBox.Location = new System.Drawing.Point(10, 25);
        this.hostKindComboBox.Name = "hostKindComboBox";
        this.hostKindComboBox.Size = new System.Drawing.Size(684, 24);
        this.hostKindComboBox.TabIndex = 68;
        //
        // toolbar
        //
        this.toolbar.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.toolbar.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        this.toolbar.ImageScalingSize = new System.Drawing.Size(16, 16);
        this.toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.shortenButton,
            this.settingsButton,
            this.closeButton,
            this.toolbarSeparator,
            this.copyButton,
            this.busyLabel});
        this.toolbar.Location = new System.Drawing.Point(0, 598);
        this.toolbar.Name = "toolStrip1";
        this.toolbar.Padding = new System.Windows.Forms.Padding(11, 2, 12, 2);
        this.toolbar.Size = new System.Drawing.Size(728, 37);
        this.toolbar.TabIndex = 71;
        this.toolbar.Text = "toolStrip1";
        //
        // shortenButton
        //
        this.shortenButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.firstServiceMenuItem,
            this.secondServiceMenuItem});
        this.shortenButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.SizeToFit;
        this.shortenButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.shortenButton.Name = "shortenButton";
        this.shortenButton.Padding = new System.Windows.Forms.Padding(5);
        this.shortenButton.Size = new System.Drawing.Size(92, 30);
        this.shortenButton.Text = "Compose";
        //
        // firstServiceMenuItem
        //
        this.firstServiceMenuItem.Name = "firstServiceMenuItem";
        this.firstServiceMenuItem.Size = new System.Drawing.Size(209, 30);
        this.firstServiceMenuItem.Text = "Object Creation API\'s";
        //
        // secondServiceMenuItem
        //
        this.secondServiceMenuItem.Name = "secondServiceMenuItem";
        this.secondServiceMenuItem.Size = new System.Drawing.Size(209, 30);
        this.secondServiceMenuItem.Text = "Misc Utility API\'s";
        //
        // settingsButton
        //
        this.settingsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.settingsButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.firstServiceSettingsMenuItem,
            this.secondServiceSettingsMenuItem});
        this.settingsButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.SizeToFit;
        this.settingsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.settingsButton.Name = "settingsButton";
        this.settingsButton.Padding = new System.Windows.Forms.Padding(5);
        this.settingsButton.Size = new System.Drawing.Size(43, 30);
        this.settingsButton.ToolTipText = "Application Settings";
        //
        // firstServiceSettingsMenuItem
        //
        this.firstServiceSettingsMenuItem.Name = "firstServiceSettingsMenuItem";
        this.firstServiceSettingsMenuItem.Size = new System.Drawing.Size(209, 30);
        this.firstServiceSettingsMenuItem.Text = "App Settings";
        //
        // secondServiceSettingsMenuItem
        //
        this.secondServiceSettingsMenuItem.Name = "secondServiceSettingsMenuItem";
        this.secondServiceSettingsMenuItem.Size = new System.Drawing.Size(209, 30);
        this.secondServiceSettingsMenuItem.Text = "Restore defaults";
        //
        // closeButton
        //
        this.closeButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        this.closeButton.Image = global::cylelin.ui.Properties.Resources.CloseImage;
        this.closeButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.SizeToFit;
        this.closeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.closeButton.Name = "closeButton";
        this.closeButton.Padding = new System.Windows.Forms.Padding(5);
        this.closeButton.Size = new System.Drawing.Size(72, 30);
        this.closeButton.Text = "Cancel";
        //
        // toolbarSeparator
        //
        this.toolbarSeparator.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        this.toolbarSeparator.Name = "toolbarSeparator";
        this.toolbarSeparator.Size = new System.Drawing.Size(6, 33);
        //
        // copyButton
        //
        this.copyButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        this.copyButton.Image = global::cylelin.ui.Properties.Resources.BitmapResource166;
        this.copyButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.SizeToFit;
        this.copyButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.copyButton.Name = "copyButton";
        this.copyButton.Padding = new System.Windows.Forms.Padding(5);
        this.copyButton.Size = new System.Drawing.Size(69, 30);
        this.copyButton.Text = "Submit";
        //
        // busyLabel
        //
        this.busyLabel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        this.busyLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.busyLabel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.SizeToFit;
        this.busyLabel.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.busyLabel.Margin = new System.Windows.Forms.Padding(0, 1, 10, 2);
        this.busyLabel.Name = "busyLabel";
        this.busyLabel.Size = new System.Drawing.Size(16, 30);
        this.busyLabel.Text = "Another operation is in progress. Please wait…";
        this.busyLabel.Visible = false;
        //
        // UrlBatchForm
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.ClientSize = new System.Drawing.Size(728, 657);
        this.Controls.Add(this.toolbar);
        this.Controls.Add(this.locationGroupBox);
        this.Controls.Add(this.lifetimeGroupBox);
        this.Controls.Add(this.protocolCheckBox);
        this.Controls.Add(this.hintLabel);
        this.Controls.Add(this.helpLinkLabel);
        this.Controls.Add(this.outputTextBox);
        this.Controls.Add(this.separatorLine);
        this.Controls.Add(this.statusStrip);
        this.Controls.Add(this.titleLabel);
        this.Controls.Add(this.subtitleLabel);
        this.Controls.Add(this.logoPictureBox);
        this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
        this.Margin = new System.Windows.Forms.Padding(4);
        this.Name = "UrlBatchForm";
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = "Quantum Explorer";
        ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.minutesUpDown)).EndInit();
        this.statusStrip.ResumeLayout(false);
        this.statusStrip.PerformLayout();
        this.lifetimeGroupBox.ResumeLayout(false);
        this.locationGroupBox.ResumeLayout(false);
        this.locationGroupBox.PerformLayout();
        this.toolbar.ResumeLayout(false);
        this.toolbar.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion

    private TextLabel subtitleLabel;
    private TextLabel titleLabel;
    private System.Windows.Forms.NumericUpDown minutesUpDown;
    private ExpiryPicker expiryPicker;
    private UrlTextBox hostTextBox;
    private System.Windows.Forms.StatusStrip statusStrip;
    private SeparatorLine separatorLine;
    private System.Windows.Forms.TextBox outputTextBox;
    private ChoiceBox distributionComboBox;
    private TextLabel updateRequiredLabel;
    private HelpLinkLabel helpLinkLabel;
    private System.Windows.Forms.CheckBox protocolCheckBox;
    private HintLabel hintLabel;
    private ChoiceBox lifetimeComboBox;
    private TitledGroupBox lifetimeGroupBox;
    private TitledGroupBox locationGroupBox;
    private ChoiceBox hostKindComboBox;
    private DpiAwareToolStrip toolbar;
    private System.Windows.Forms.ToolStripDropDownButton shortenButton;
    private System.Windows.Forms.ToolStripMenuItem firstServiceMenuItem;
    private System.Windows.Forms.ToolStripButton closeButton;
    private System.Windows.Forms.ToolStripSeparator toolbarSeparator;
    private System.Windows.Forms.ToolStripButton copyButton;
    private System.Windows.Forms.ToolStripMenuItem secondServiceMenuItem;
    private System.Windows.Forms.ToolStripDropDownButton settingsButton;
    private System.Windows.Forms.ToolStripMenuItem firstServiceSettingsMenuItem;
    private System.Windows.Forms.ToolStripMenuItem secondServiceSettingsMenuItem;
    private System.Windows.Forms.ToolStripStatusLabel statusLabel;
    private System.Windows.Forms.ToolStripLabel busyLabel;
    private SettingsPanel settingsPanel;
    private System.Windows.Forms.TextBox urlTextBox;
}
