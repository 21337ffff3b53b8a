using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using cylelin.ui.Properties;

namespace cylelin.ui
{
    sealed partial class ConnectionForm
    {
        private IContainer components;
        private PictureBox logoPicture;
        private TextLabel descriptionLabel;
        private TextLabel titleLabel;
        private HintLabel nameHintLabel;
        private TextLabel nameLabel;
        private ChoiceBox regionComboBox;
        private TextLabel regionLabel;
        private TextLabel regionHintLabel;
        private TextBox nameTextBox;
        private ActionButton okButton;
        private ActionButton cancelButton;
        private PictureBox progressPicture;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel statusLabel;
        private SeparatorLine separatorLine;
        private HelpLinkLabel helpLink;
        private TextLabel errorLabel;
        private HelpLinkLabel advancedLink;
        private CheckBox throttleCheckBox;
        private HelpLinkLabel throttleLink;
        private HintLabel throttleHintLabel;
        private HintLabel headerHintLabel;
        private CheckBox headerCheckBox;
        private HintLabel footerHintLabel;
        private CheckBox footerCheckBox;

		private void InitializeComponent()
        {
            // items
            this.logoPicture = new PictureBox();
            this.descriptionLabel = new TextLabel();
            this.titleLabel = new TextLabel();
            this.nameHintLabel = new HintLabel();
            this.nameLabel = new TextLabel();
            this.regionComboBox = new ChoiceBox();
            this.regionLabel = new TextLabel();
            this.regionHintLabel = new TextLabel();
            this.nameTextBox = new TextBox();
            this.okButton = new ActionButton();
            this.cancelButton = new ActionButton();
            this.progressPicture = new PictureBox();
            this.statusStrip = new StatusStrip();
            this.statusLabel = new ToolStripStatusLabel();
            this.separatorLine = new SeparatorLine();
            this.helpLink = new HelpLinkLabel();
            this.errorLabel = new TextLabel();
            this.advancedLink = new HelpLinkLabel();
            this.throttleCheckBox = new CheckBox();
            this.throttleLink = new HelpLinkLabel();
            this.throttleHintLabel = new HintLabel();
            this.headerHintLabel = new HintLabel();
            this.headerCheckBox = new CheckBox();
            this.footerHintLabel = new HintLabel();
            this.footerCheckBox = new CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.logoPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressPicture)).BeginInit();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();

            // this
            this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(634, 551);
            this.Controls.Add(this.footerHintLabel);
            this.Controls.Add(this.footerCheckBox);
            this.Controls.Add(this.headerHintLabel);
            this.Controls.Add(this.headerCheckBox);
            this.Controls.Add(this.throttleHintLabel);
            this.Controls.Add(this.throttleLink);
            this.Controls.Add(this.throttleCheckBox);
            this.Controls.Add(this.advancedLink);
            this.Controls.Add(this.errorLabel);
            this.Controls.Add(this.helpLink);
            this.Controls.Add(this.separatorLine);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.progressPicture);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.regionLabel);
            this.Controls.Add(this.regionHintLabel);
            this.Controls.Add(this.regionComboBox);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.nameHintLabel);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.descriptionLabel);
            this.Controls.Add(this.logoPicture);
            this.Font = new System.Drawing.Font(ResourceStrings.GetString(97430), 9.75f);
            this.Margin = new Padding(4);
            this.Name = ResourceStrings.GetString(97409);
            this.StartPosition = FormStartPosition.Manual;
            this.Text = ResourceStrings.GetString(97467);

            // logoPicture
            this.logoPicture.Image = Resources.Image0683;
            this.logoPicture.Location = new System.Drawing.Point(16, 15);
            this.logoPicture.Margin = new Padding(4);
            this.logoPicture.Name = ResourceStrings.GetString(90385);
            this.logoPicture.Size = new System.Drawing.Size(48, 48);
            this.logoPicture.SizeMode = PictureBoxSizeMode.AutoSize;
            this.logoPicture.TabIndex = 0;
            this.logoPicture.TabStop = false;

            // descriptionLabel
            this.descriptionLabel.AutoSize = true;
            this.descriptionLabel.Location = new System.Drawing.Point(79, 47);
            this.descriptionLabel.Margin = new Padding(4, 0, 4, 0);
            this.descriptionLabel.Name = ResourceStrings.GetString(90373);
            this.descriptionLabel.Size = new System.Drawing.Size(451, 16);
            this.descriptionLabel.TabIndex = 4;
            this.descriptionLabel.Text = ResourceStrings.GetString(90430);

            // titleLabel
            this.titleLabel.AutoSize = true;
            this.titleLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(97430), 10.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.titleLabel.Location = new System.Drawing.Point(79, 15);
            this.titleLabel.Margin = new Padding(4, 0, 4, 0);
            this.titleLabel.Name = ResourceStrings.GetString(97356);
            this.titleLabel.Size = new System.Drawing.Size(139, 16);
            this.titleLabel.TabIndex = 14;
            this.titleLabel.Text = ResourceStrings.GetString(97467);

            // nameHintLabel
            this.nameHintLabel.AutoSize = true;
            this.nameHintLabel.Location = new System.Drawing.Point(31, 157);
            this.nameHintLabel.Name = ResourceStrings.GetString(97393);
            this.nameHintLabel.Size = new System.Drawing.Size(441, 16);
            this.nameHintLabel.TabIndex = 19;
            this.nameHintLabel.Text = ResourceStrings.GetString(90632);

            // nameLabel
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(13, 97);
            this.nameLabel.Name = ResourceStrings.GetString(90721);
            this.nameLabel.Size = new System.Drawing.Size(89, 16);
            this.nameLabel.TabIndex = 20;
            this.nameLabel.Text = ResourceStrings.GetString(90510);

            // regionComboBox
            this.regionComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.regionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.regionComboBox.FormattingEnabled = true;
            this.regionComboBox.Location = new System.Drawing.Point(34, 219);
            this.regionComboBox.Name = ResourceStrings.GetString(90349);
            this.regionComboBox.Size = new System.Drawing.Size(589, 24);
            this.regionComboBox.TabIndex = 1;

            // regionLabel
            this.regionLabel.AutoSize = true;
            this.regionLabel.Location = new System.Drawing.Point(13, 193);
            this.regionLabel.Name = ResourceStrings.GetString(90170);
            this.regionLabel.Size = new System.Drawing.Size(93, 16);
            this.regionLabel.TabIndex = 23;
            this.regionLabel.Text = ResourceStrings.GetString(90198);

            // regionHintLabel
            this.regionHintLabel.AutoSize = true;
            this.regionHintLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.regionHintLabel.Location = new System.Drawing.Point(31, 255);
            this.regionHintLabel.Name = ResourceStrings.GetString(90545);
            this.regionHintLabel.Size = new System.Drawing.Size(453, 16);
            this.regionHintLabel.TabIndex = 22;
            this.regionHintLabel.Text = ResourceStrings.GetString(90554);

            // nameTextBox
            this.nameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.nameTextBox.Location = new System.Drawing.Point(34, 123);
            this.nameTextBox.Name = ResourceStrings.GetString(90592);
            this.nameTextBox.Size = new System.Drawing.Size(589, 22);
            this.nameTextBox.TabIndex = 0;

            // okButton
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.IconIndex = 1;
            this.okButton.ImageAlign = ContentAlignment.MiddleRight;
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Location = new System.Drawing.Point(339, 489);
            this.okButton.Margin = new Padding(4);
            this.okButton.Name = ResourceStrings.GetString(90964);
            this.okButton.Size = new System.Drawing.Size(176, 36);
            this.okButton.TabIndex = 2;
            this.okButton.Text = ResourceStrings.GetString(90779);
            this.okButton.TextAlign = ContentAlignment.MiddleLeft;
            this.okButton.TextImageRelation = TextImageRelation.ImageBeforeText;

            // cancelButton
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.IconIndex = 2;
            this.cancelButton.Location = new System.Drawing.Point(523, 489);
            this.cancelButton.Margin = new Padding(4);
            this.cancelButton.Name = ResourceStrings.GetString(97657);
            this.cancelButton.Size = new System.Drawing.Size(100, 36);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = ResourceStrings.GetString(97645);
            this.cancelButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.cancelButton.UseVisualStyleBackColor = true;

            // progressPicture
            this.progressPicture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.progressPicture.Location = new System.Drawing.Point(307, 494);
            this.progressPicture.Name = ResourceStrings.GetString(89871);
            this.progressPicture.Size = new System.Drawing.Size(25, 25);
            this.progressPicture.TabIndex = 38;
            this.progressPicture.TabStop = false;
            this.progressPicture.Visible = false;

            // statusStrip
            this.statusStrip.Items.AddRange(new ToolStripItem[] {
            this.statusLabel});
            this.statusStrip.Location = new System.Drawing.Point(0, 529);
            this.statusStrip.Name = ResourceStrings.GetString(97482);
            this.statusStrip.Size = new System.Drawing.Size(634, 22);
            this.statusStrip.TabIndex = 41;
            this.statusStrip.Text = ResourceStrings.GetString(97482);

            // statusLabel
            this.statusLabel.Name = ResourceStrings.GetString(97533);
            this.statusLabel.Size = new System.Drawing.Size(619, 17);
            this.statusLabel.Spring = true;
            this.statusLabel.TextAlign = ContentAlignment.MiddleLeft;

            // separatorLine
            this.separatorLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.separatorLine.Location = new System.Drawing.Point(16, 81);
            this.separatorLine.Name = ResourceStrings.GetString(97303);
            this.separatorLine.Size = new System.Drawing.Size(608, 2);
            this.separatorLine.TabIndex = 42;
            this.separatorLine.TabStop = false;

            // helpLink
            this.helpLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpLink.AutoSize = true;
            this.helpLink.Location = new System.Drawing.Point(554, 9);
            this.helpLink.Name = ResourceStrings.GetString(98289);
            this.helpLink.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.helpLink.Size = new System.Drawing.Size(73, 16);
            this.helpLink.TabIndex = 43;
            this.helpLink.TabStop = true;
            this.helpLink.Text = ResourceStrings.GetString(98070);

            // errorLabel
            this.errorLabel.AutoSize = true;
            this.errorLabel.ForeColor = System.Drawing.Color.Red;
            this.errorLabel.Location = new System.Drawing.Point(108, 97);
            this.errorLabel.Name = ResourceStrings.GetString(97449);
            this.errorLabel.Size = new System.Drawing.Size(125, 16);
            this.errorLabel.TabIndex = 44;
            this.errorLabel.Highlighted = true;
            this.errorLabel.Text = ResourceStrings.GetString(97502);
            this.errorLabel.Visible = false;

            // advancedLink
            this.advancedLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.advancedLink.AutoSize = true;
            this.advancedLink.Location = new System.Drawing.Point(13, 499);
            this.advancedLink.Name = ResourceStrings.GetString(90790);
            this.advancedLink.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.advancedLink.Size = new System.Drawing.Size(128, 16);
            this.advancedLink.TabIndex = 45;
            this.advancedLink.TabStop = true;
            this.advancedLink.Text = ResourceStrings.GetString(90851);

            // throttleCheckBox
            this.throttleCheckBox.AutoSize = true;
            this.throttleCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.throttleCheckBox.Location = new System.Drawing.Point(16, 291);
            this.throttleCheckBox.Margin = new Padding(0);
            this.throttleCheckBox.Name = ResourceStrings.GetString(90654);
            this.throttleCheckBox.Size = new System.Drawing.Size(163, 20);
            this.throttleCheckBox.TabIndex = 46;
            this.throttleCheckBox.Text = ResourceStrings.GetString(90264);
            this.throttleCheckBox.UseVisualStyleBackColor = true;
            this.throttleCheckBox.Visible = false;

            // throttleLink
            this.throttleLink.AutoSize = true;
            this.throttleLink.Location = new System.Drawing.Point(185, 293);
            this.throttleLink.Name = ResourceStrings.GetString(90298);
            this.throttleLink.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.throttleLink.Size = new System.Drawing.Size(215, 16);
            this.throttleLink.TabIndex = 47;
            this.throttleLink.TabStop = true;
            this.throttleLink.Text = ResourceStrings.GetString(89921);
            this.throttleLink.Visible = false;

            // throttleHintLabel
            this.throttleHintLabel.AutoSize = true;
            this.throttleHintLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.throttleHintLabel.Location = new System.Drawing.Point(31, 319);
            this.throttleHintLabel.Name = ResourceStrings.GetString(89962);
            this.throttleHintLabel.Size = new System.Drawing.Size(533, 16);
            this.throttleHintLabel.TabIndex = 48;
            this.throttleHintLabel.Text = ResourceStrings.GetString(89728);
            this.throttleHintLabel.Visible = false;

            // headerHintLabel
            this.headerHintLabel.AutoSize = true;
            this.headerHintLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.headerHintLabel.Location = new System.Drawing.Point(31, 383);
            this.headerHintLabel.Name = ResourceStrings.GetString(97389);
            this.headerHintLabel.Size = new System.Drawing.Size(501, 16);
            this.headerHintLabel.TabIndex = 50;
            this.headerHintLabel.Text = ResourceStrings.GetString(91060);
            this.headerHintLabel.Visible = false;

            // headerCheckBox
            this.headerCheckBox.AutoSize = true;
            this.headerCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.headerCheckBox.Checked = true;
            this.headerCheckBox.CheckState = CheckState.Checked;
            this.headerCheckBox.Location = new System.Drawing.Point(16, 355);
            this.headerCheckBox.Margin = new Padding(0);
            this.headerCheckBox.Name = ResourceStrings.GetString(89909);
            this.headerCheckBox.Size = new System.Drawing.Size(240, 20);
            this.headerCheckBox.TabIndex = 49;
            this.headerCheckBox.Text = ResourceStrings.GetString(89893);
            this.headerCheckBox.UseVisualStyleBackColor = true;
            this.headerCheckBox.Visible = false;

            // footerHintLabel
            this.footerHintLabel.AutoSize = true;
            this.footerHintLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.footerHintLabel.Location = new System.Drawing.Point(31, 447);
            this.footerHintLabel.Name = ResourceStrings.GetString(90183);
            this.footerHintLabel.Size = new System.Drawing.Size(400, 16);
            this.footerHintLabel.TabIndex = 52;
            this.footerHintLabel.Text = ResourceStrings.GetString(90050);
            this.footerHintLabel.Visible = false;

            // footerCheckBox
            this.footerCheckBox.AutoSize = true;
            this.footerCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.footerCheckBox.Checked = true;
            this.footerCheckBox.CheckState = CheckState.Checked;
            this.footerCheckBox.Location = new System.Drawing.Point(16, 419);
            this.footerCheckBox.Margin = new Padding(0);
            this.footerCheckBox.Name = ResourceStrings.GetString(97594);
            this.footerCheckBox.Size = new System.Drawing.Size(244, 20);
            this.footerCheckBox.TabIndex = 51;
            this.footerCheckBox.Text = ResourceStrings.GetString(97616);
            this.footerCheckBox.UseVisualStyleBackColor = true;
            this.footerCheckBox.Visible = false;

            ((System.ComponentModel.ISupportInitialize)(this.logoPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressPicture)).EndInit();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
	}
}
