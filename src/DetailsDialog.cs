/// <summary>
/// Shows two strings in read-only text boxes and offers three actions. The constructor builds the
/// controls, fills both boxes, and attaches handlers from one ActionHandlers instance that holds
/// the dialog and both strings. OK closes with DialogResult.OK, the action button puts both values
/// on the clipboard as one text, and the help link opens the privacy topic.
/// </summary>
internal sealed class DetailsDialog : MainForm6 {
    private System.ComponentModel.IContainer components;
    private static readonly System.Drawing.Size minimumSize = new System.Drawing.Size(620, 320);
    protected override System.Windows.Forms.PictureBox LogoBox {
        get {
            return this.logoPictureBox;
        }
    }
    /// <summary>
    /// This image set does not depend on the dialog's input; it is read from LazyImageSets each
    /// time the base class asks.
    /// </summary>
    protected override System.Drawing.Image[] ButtonImages {
        get {
            return LazyImageSets.TenthImages;
        }
    }
    protected override System.Drawing.Size BaseMinimumSize {
        get {
            return minimumSize;
        }
    }
    protected override void Dispose(bool disposing) {
        if (disposing) {
            if (null != this.components) {
                this.components.Dispose();
            }
        }
        base.Dispose(disposing);
    }
    private System.Windows.Forms.PictureBox logoPictureBox;
    private TextLabel subtitleLabel;
    private TextLabel titleLabel;
    private TextLabel firstLabel;
    private TextLabel secondLabel;
    private ActionButton okButton;
    private System.Windows.Forms.TextBox firstTextBox;
    private System.Windows.Forms.TextBox secondTextBox;
    private SeparatorLine separator;
    private ActionButton actionButton;
    private HelpLinkLabel helpLink;
    /// <summary>
    /// The second text box gets TabIndex 0, below OK's 2 and the first box's 4, so the tab order
    /// starts at the lower box.
    /// </summary>
    private void InitializeComponent() {
        this.logoPictureBox = new System.Windows.Forms.PictureBox();
        this.subtitleLabel = new TextLabel();
        this.titleLabel = new TextLabel();
        this.firstLabel = new TextLabel();
        this.secondLabel = new TextLabel();
        this.okButton = new ActionButton();
        this.firstTextBox = new System.Windows.Forms.TextBox();
        this.secondTextBox = new System.Windows.Forms.TextBox();
        this.separator = new SeparatorLine();
        this.actionButton = new ActionButton();
        this.helpLink = new HelpLinkLabel();
        ((System.ComponentModel.ISupportInitialize)this.logoPictureBox).BeginInit();
        this.SuspendLayout();
        this.logoPictureBox.Image = cylelin.ui.Properties.Resources.Bitmap094;
        this.logoPictureBox.Location = new System.Drawing.Point(16, 15);
        this.logoPictureBox.Margin = new System.Windows.Forms.Padding(4);
        this.logoPictureBox.Name = ResourceStrings.GetString(54789);
        this.logoPictureBox.Size = new System.Drawing.Size(48, 48);
        this.logoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
        this.logoPictureBox.TabIndex = 0;
        this.logoPictureBox.TabStop = false;
        this.subtitleLabel.AutoSize = true;
        this.subtitleLabel.Location = new System.Drawing.Point(79, 47);
        this.subtitleLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.subtitleLabel.Name = ResourceStrings.GetString(50313);
        this.subtitleLabel.Size = new System.Drawing.Size(520, 16);
        this.subtitleLabel.TabIndex = 4;
        this.subtitleLabel.Text = ResourceStrings.GetString(50363);
        this.titleLabel.AutoSize = true;
        this.titleLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(50197), 10.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)204);
        this.titleLabel.Location = new System.Drawing.Point(79, 15);
        this.titleLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.titleLabel.Name = ResourceStrings.GetString(50263);
        this.titleLabel.Size = new System.Drawing.Size(266, 16);
        this.titleLabel.TabIndex = 14;
        this.titleLabel.Text = ResourceStrings.GetString(50276);
        this.firstLabel.AutoSize = true;
        this.firstLabel.Location = new System.Drawing.Point(13, 97);
        this.firstLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.firstLabel.Name = ResourceStrings.GetString(54940);
        this.firstLabel.Size = new System.Drawing.Size(98, 16);
        this.firstLabel.TabIndex = 19;
        this.firstLabel.Text = ResourceStrings.GetString(54980);
        this.secondLabel.AutoSize = true;
        this.secondLabel.Location = new System.Drawing.Point(13, 166);
        this.secondLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.secondLabel.Name = ResourceStrings.GetString(55033);
        this.secondLabel.Size = new System.Drawing.Size(124, 16);
        this.secondLabel.TabIndex = 21;
        this.secondLabel.Text = ResourceStrings.GetString(50539);
        this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.okButton.AutoSize = true;
        this.okButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.okButton.IconIndex = 1;
        this.okButton.Location = new System.Drawing.Point(491, 232);
        this.okButton.Margin = new System.Windows.Forms.Padding(4);
        this.okButton.MinimumSize = new System.Drawing.Size(100, 36);
        this.okButton.Name = ResourceStrings.GetString(54935);
        this.okButton.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
        this.okButton.Size = new System.Drawing.Size(100, 36);
        this.okButton.TabIndex = 2;
        this.okButton.Text = ResourceStrings.GetString(55042);
        this.okButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.okButton.UseVisualStyleBackColor = true;
        this.firstTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
        this.firstTextBox.Location = new System.Drawing.Point(34, 123);
        this.firstTextBox.Name = ResourceStrings.GetString(55134);
        this.firstTextBox.ReadOnly = true;
        this.firstTextBox.Size = new System.Drawing.Size(557, 22);
        this.firstTextBox.TabIndex = 4;
        this.secondTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
        this.secondTextBox.Location = new System.Drawing.Point(34, 192);
        this.secondTextBox.Name = ResourceStrings.GetString(55118);
        this.secondTextBox.ReadOnly = true;
        this.secondTextBox.Size = new System.Drawing.Size(557, 22);
        this.secondTextBox.TabIndex = 0;
        this.separator.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
        this.separator.Location = new System.Drawing.Point(16, 81);
        this.separator.Name = ResourceStrings.GetString(50328);
        this.separator.Size = new System.Drawing.Size(575, 2);
        this.separator.TabIndex = 35;
        this.separator.TabStop = false;
        this.actionButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.actionButton.AutoSize = true;
        this.actionButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.actionButton.IconIndex = 4;
        this.actionButton.Location = new System.Drawing.Point(13, 232);
        this.actionButton.Margin = new System.Windows.Forms.Padding(4);
        this.actionButton.MinimumSize = new System.Drawing.Size(200, 36);
        this.actionButton.Name = ResourceStrings.GetString(55162);
        this.actionButton.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
        this.actionButton.Size = new System.Drawing.Size(306, 36);
        this.actionButton.TabIndex = 43;
        this.actionButton.Text = ResourceStrings.GetString(50501);
        this.actionButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.actionButton.UseVisualStyleBackColor = true;
        this.helpLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.helpLink.AutoSize = true;
        this.helpLink.Location = new System.Drawing.Point(519, 9);
        this.helpLink.Name = ResourceStrings.GetString(54770);
        this.helpLink.Size = new System.Drawing.Size(73, 16);
        this.helpLink.TabIndex = 44;
        this.helpLink.TabStop = true;
        this.helpLink.Text = ResourceStrings.GetString(55029);
        this.AutoScaleDimensions = new System.Drawing.SizeF(96.0F, 96.0F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.ClientSize = new System.Drawing.Size(604, 281);
        this.Controls.Add(this.helpLink);
        this.Controls.Add(this.actionButton);
        this.Controls.Add(this.separator);
        this.Controls.Add(this.secondTextBox);
        this.Controls.Add(this.firstTextBox);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.secondLabel);
        this.Controls.Add(this.firstLabel);
        this.Controls.Add(this.titleLabel);
        this.Controls.Add(this.subtitleLabel);
        this.Controls.Add(this.logoPictureBox);
        this.Font = new System.Drawing.Font(ResourceStrings.GetString(50197), 9.75F);
        this.Margin = new System.Windows.Forms.Padding(4);
        this.Name = ResourceStrings.GetString(50176);
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = ResourceStrings.GetString(52096);
        ((System.ComponentModel.ISupportInitialize)this.logoPictureBox).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    public DetailsDialog(string first, string second) : base(minimumSize) {
        // The text boxes are created here, so they can be filled only after this call.
        this.InitializeComponent();
        this.firstTextBox.Text = first;
        this.secondTextBox.Text = second;
        // The handlers keep the constructor arguments, so the copied text uses these strings and
        // not the text box contents.
        ActionHandlers handlers = new ActionHandlers { owner = this, firstValue = first, secondValue = second };
        this.okButton.Click += new System.EventHandler(handlers.OnOkClicked);
        this.actionButton.Click += new System.EventHandler(handlers.OnCopyClicked);
        this.helpLink.Click += new System.EventHandler(handlers.OnActionClicked);
    }
    private sealed class ActionHandlers {
        public DetailsDialog owner;
        public string firstValue;
        public string secondValue;
        internal void OnOkClicked(object sender, System.EventArgs e) {
            owner.CloseWithResult(System.Windows.Forms.DialogResult.OK);
        }
        internal void OnCopyClicked(object sender, System.EventArgs e) {
            // Joins, in order, one resource string, the first value, a second resource string and
            // the second value into one text for the clipboard.
            ClipboardHelper.CopyText(ResourceStrings.GetString(51863) + firstValue + ResourceStrings.GetString(51849) + secondValue);
        }
        internal void OnActionClicked(object sender, System.EventArgs e) {
            owner.ShowHelpTopic(Endpoints.LegalLinks.Privacy);
        }
    }
}
