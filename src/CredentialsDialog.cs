/// <summary>
/// Edits one RequestHeader's name and value through an EntryEditor, in a create mode when the
/// header is null and an edit mode otherwise. The constructor builds the controls, then ApplyHeader
/// picks texts, images, help topic and starting value, then the buttons are wired. OK and Cancel
/// close the dialog with the matching DialogResult, and callers read the edited header back through
/// Config.
/// </summary>
internal sealed class CredentialsDialog : MainForm6 {
    /// <summary>
    /// Image set chosen by ApplyHeader; element 0 becomes the logo and the whole array is handed to
    /// the base class through ButtonImages.
    /// </summary>
    private System.Drawing.Image[] images;
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Passed to the base constructor and returned by BaseMinimumSize, so both use the same 580 by
    /// 365 minimum.
    /// </summary>
    private static readonly System.Drawing.Size minimumSize = new System.Drawing.Size(580, 365);
    /// <summary>
    /// A null header selects the create texts and ImageSets2.g and leaves the editor holding the
    /// empty header set in InitializeComponent; any other header selects the edit texts and
    /// ImageSets2.h and is loaded into the editor.
    /// </summary>
    private void ApplyHeader(RequestHeader header) {
        if (null == header) {
            this.images = ImageSets2.g;
            this.titleLabel.Text = ResourceStrings.GetString(61378);
            this.okButton.Text = ResourceStrings.GetString(60927);
            this.logoPictureBox.Image = this.images[0];
            this.subtitleLabel.Text = ResourceStrings.GetString(60907) + this.okButton.Text;
            this.Text = ResourceStrings.GetString(60722);
        } else {
            this.images = ImageSets2.h;
            this.logoPictureBox.Image = this.images[0];
            // Reads okButton.Text before the next line replaces it, so this subtitle ends with the
            // button text set in InitializeComponent.
            this.subtitleLabel.Text = ResourceStrings.GetString(60766) + this.okButton.Text;
            this.okButton.Text = ResourceStrings.GetString(60769);
            this.Text = ResourceStrings.GetString(60564);
            this.titleLabel.Text = this.Text;
            Config = header;
        }
        this.helpLink.HelpTopic = (null == header) ? Endpoints.FileLinks.Download : Endpoints.FileLinks.Preview;
        // Runs last so the OK button's enabled state matches the value just loaded; with a null
        // header the editor still has an empty name and value.
        this.OnInputChanged();
    }
    private void WireEvents() {
        this.okButton.Click += this.OnOkClick;
        this.cancelButton.Click += this.OnCancelClick;
    }
    private void OnOkClick(object sender, System.EventArgs e) {
        this.CloseWithResult(System.Windows.Forms.DialogResult.OK);
    }
    private void OnCancelClick(object sender, System.EventArgs e) {
        this.CloseWithResult(System.Windows.Forms.DialogResult.Cancel);
    }
    protected override System.Windows.Forms.Button DefaultButton {
        get {
            return this.okButton;
        }
    }
    protected override void OnInputChanged() {
        // OK stays enabled only while the editor reports both a name and a value.
        this.okButton.Enabled = this.entryEditor.HasBothValues;
    }
    protected override System.Windows.Forms.PictureBox LogoBox {
        get {
            return this.logoPictureBox;
        }
    }
    protected override System.Drawing.Image[] ButtonImages {
        get {
            return this.images;
        }
    }
    protected override System.Drawing.Size BaseMinimumSize {
        get {
            return minimumSize;
        }
    }
    private EntryEditor entryEditor;
    private ActionButton okButton;
    private ActionButton cancelButton;
    private HelpLinkLabel helpLink;
    private SeparatorLine separator;
    private TextLabel titleLabel;
    private TextLabel subtitleLabel;
    private System.Windows.Forms.PictureBox logoPictureBox;
    /// <summary>
    /// Reads and writes go straight to the editor; the dialog keeps no header of its own.
    /// </summary>
    public RequestHeader Config {
        get {
            return this.entryEditor.EditorValue;
        }
        set {
            this.entryEditor.EditorValue = value;
        }
    }
    public CredentialsDialog(RequestHeader header) : base(minimumSize) {
        // The controls must exist before ApplyHeader sets their texts and images, and the click
        // handlers are attached last.
        this.InitializeComponent();
        this.ApplyHeader(header);
        this.WireEvents();
    }
    protected override void Dispose(bool disposing) {
        if (disposing) {
            if (null != this.components) {
                this.components.Dispose();
            }
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent() {
        RequestHeader emptyHeader = new RequestHeader();
        this.logoPictureBox = new System.Windows.Forms.PictureBox();
        this.subtitleLabel = new TextLabel();
        this.okButton = new ActionButton();
        this.cancelButton = new ActionButton();
        this.helpLink = new HelpLinkLabel();
        this.separator = new SeparatorLine();
        this.titleLabel = new TextLabel();
        this.entryEditor = new EntryEditor();
        ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
        this.SuspendLayout();
        this.logoPictureBox.Location = new System.Drawing.Point(16, 15);
        this.logoPictureBox.Margin = new System.Windows.Forms.Padding(4);
        this.logoPictureBox.Name = ResourceStrings.GetString(53433);
        this.logoPictureBox.Size = new System.Drawing.Size(48, 48);
        this.logoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
        this.logoPictureBox.TabIndex = 40;
        this.logoPictureBox.TabStop = false;
        this.subtitleLabel.AutoSize = true;
        this.subtitleLabel.Location = new System.Drawing.Point(79, 47);
        this.subtitleLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.subtitleLabel.Name = ResourceStrings.GetString(53707);
        this.subtitleLabel.Size = new System.Drawing.Size(167, 16);
        this.subtitleLabel.TabIndex = 41;
        this.subtitleLabel.Text = ResourceStrings.GetString(53379);
        this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.okButton.AutoSize = true;
        this.okButton.Enabled = false;
        this.okButton.IconIndex = 1;
        this.okButton.Location = new System.Drawing.Point(258, 277);
        this.okButton.Margin = new System.Windows.Forms.Padding(4);
        this.okButton.Name = ResourceStrings.GetString(54148);
        this.okButton.Size = new System.Drawing.Size(185, 36);
        this.okButton.TabIndex = 1;
        this.okButton.Text = ResourceStrings.GetString(53643);
        this.okButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.okButton.UseVisualStyleBackColor = true;
        this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.cancelButton.IconIndex = 2;
        this.cancelButton.Location = new System.Drawing.Point(451, 277);
        this.cancelButton.Margin = new System.Windows.Forms.Padding(4);
        this.cancelButton.Name = ResourceStrings.GetString(53689);
        this.cancelButton.Size = new System.Drawing.Size(100, 36);
        this.cancelButton.TabIndex = 2;
        this.cancelButton.Text = ResourceStrings.GetString(53677);
        this.cancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.cancelButton.UseVisualStyleBackColor = true;
        this.helpLink.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        this.helpLink.AutoSize = true;
        this.helpLink.Location = new System.Drawing.Point(479, 9);
        this.helpLink.Name = ResourceStrings.GetString(53573);
        this.helpLink.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.helpLink.Size = new System.Drawing.Size(72, 16);
        this.helpLink.TabIndex = 3;
        this.helpLink.TabStop = true;
        this.helpLink.Text = ResourceStrings.GetString(53718);
        this.separator.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.separator.Location = new System.Drawing.Point(16, 81);
        this.separator.Name = ResourceStrings.GetString(53722);
        this.separator.Size = new System.Drawing.Size(534, 2);
        this.separator.TabIndex = 43;
        this.separator.TabStop = false;
        this.titleLabel.AutoSize = true;
        this.titleLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(53754), 10.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)204);
        this.titleLabel.Location = new System.Drawing.Point(79, 15);
        this.titleLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.titleLabel.Name = ResourceStrings.GetString(53525);
        this.titleLabel.Size = new System.Drawing.Size(161, 16);
        this.titleLabel.TabIndex = 42;
        this.titleLabel.Text = ResourceStrings.GetString(53511);
        this.entryEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.entryEditor.Font = new System.Drawing.Font(ResourceStrings.GetString(53754), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
        emptyHeader.Name = "";
        emptyHeader.Value = "";
        this.entryEditor.EditorValue = emptyHeader;
        this.entryEditor.Location = new System.Drawing.Point(13, 97);
        this.entryEditor.MinimumSize = new System.Drawing.Size(540, 165);
        this.entryEditor.Name = ResourceStrings.GetString(53421);
        this.entryEditor.Size = new System.Drawing.Size(540, 165);
        this.entryEditor.TabIndex = 0;
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.ClientSize = new System.Drawing.Size(564, 326);
        this.Controls.Add(this.subtitleLabel);
        this.Controls.Add(this.logoPictureBox);
        this.Controls.Add(this.helpLink);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.entryEditor);
        this.Controls.Add(this.separator);
        this.Controls.Add(this.titleLabel);
        this.Font = new System.Drawing.Font(ResourceStrings.GetString(53754), 9.75F);
        this.Margin = new System.Windows.Forms.Padding(4);
        this.Name = ResourceStrings.GetString(53553);
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = ResourceStrings.GetString(53545);
        ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
