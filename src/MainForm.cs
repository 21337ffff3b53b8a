/*
 * A dialog that shows a read-only path and three choice buttons, and records the user's choice as
 * a SortField in the public selection field before closing. HandleFormClosing cancels every close
 * until SelectAndClose has set closeAllowed, so the form ends only through one of the choice
 * buttons or OK. The first button hides itself and shows a prefix row in its place: a label, a
 * text box, OK and Cancel. OK is enabled only while the text box holds text, Enter clicks it, and
 * Cancel brings the button back. The prefix row's horizontal layout is recomputed in code whenever
 * the row is toggled and after DPI scaling. KeepOpen and InputText expose the check box and the
 * text box to the code that created the form.
 */
using System.Drawing;
using System.Windows.Forms;

#pragma warning disable 1591
#region Requires
using cylelin.ui.Properties;
#endregion

internal sealed class MainForm: MainForm6 {

    /// <summary>
    /// Passed to the base constructor and also returned as BaseMinimumSize, so the form starts at
    /// its minimum size.
    /// </summary>
    private static readonly System.Drawing.Size InitialSize = new System.Drawing.Size(670, 375);
    #region Private_Methods
    //------------------------------------------------------------
    private void WireEvents() {
        // Called once from the constructor; calling it again would attach every handler a second
        // time.
        this.helpLink.Click += new System.EventHandler(this.OnHelpClick);
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HandleFormClosing);
        this.defaultDirectoryButton.Click += new System.EventHandler(this.OnDefaultDirectoryClick);
        this.prefixTextBox.TextChanged += new System.EventHandler(this.OnPrefixTextChanged);
        this.okButton.Click += new System.EventHandler(this.OnOkClick);
        this.cancelButton.Click += new System.EventHandler(this.OnCancelClick);
        this.prefixTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnPrefixKeyUp);
        this.fileBinButton.Click += new System.EventHandler(this.OnFileBinClick);
        this.altBinButton.Click += new System.EventHandler(this.OnAltBinClick);
    }
    //------------------------------------------------------------
    private void OnHelpClick(object sender, System.EventArgs e) {
        ShowHelpTopic(Endpoints.PushLinks.PushStatus.Devices);
    }
    //------------------------------------------------------------
    private void HandleFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
        // Closing from the title bar or the system menu is refused until closeAllowed is true.
        e.Cancel = !this.closeAllowed;
    }
    //------------------------------------------------------------
    private void OnDefaultDirectoryClick(object sender, System.EventArgs e) {
        ShowPrefixInput(true);
    }
    //------------------------------------------------------------
    private void ShowPrefixInput(bool show) {
        // The designer places the button and the prefix row in the same band near y 200, so only
        // one of them is visible at a time.
        this.defaultDirectoryButton.Visible = !show;
        this.prefixTextBox.Visible = show;	
        this.cancelButton.Visible = show;
        this.prefixLabel.Visible = show;
        this.okButton.Visible = show;
        if (show) {
            this.prefixTextBox.Focus();
        }
        // The text box is not cleared on Cancel, so reopening the row shows the earlier entry and
        // refreshes OK for it.
        ArrangePrefixRow(ControlDpi.Of(this));
        UpdateOkButton();
    }
    //------------------------------------------------------------
    private void ArrangePrefixRow(int dpi) {
        // Overwrite designer layout.
        int gap = DpiScaling.ScaleValue(10, dpi);
        // With the designer bounds and a gap of 10, the label ends at 13 + 71 = 84, so the box
        // starts at 94 and gets 456 - 94 - 10 = 352 pixels before OK.
        this.prefixTextBox.Left = this.prefixLabel.Right + gap;
        this.prefixTextBox.Width = this.okButton.Left - this.prefixTextBox.Left - gap;
    }
    //------------------------------------------------------------
    private void UpdateOkButton() {
        // Whitespace-only text counts as non-empty and enables OK.
        okButton.Enabled = !string.IsNullOrEmpty(InputText);
    }
    //------------------------------------------------------------
    private void OnOkClick(object sender, System.EventArgs e) {
        // OK records SortField.Size; the other two buttons record Modified and Created.
        SelectAndClose(SortField.Size);	// Ok
    }
    //------------------------------------------------------------
    private void OnCancelClick(object sender, System.EventArgs e) {
        ShowPrefixInput(false);
    }
    //------------------------------------------------------------
    private void OnPrefixTextChanged(object sender, System.EventArgs e) {
        UpdateOkButton();
    }
    //------------------------------------------------------------
    private void OnPrefixKeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
        if (System.Windows.Forms.Keys.Enter == e.KeyCode) {
            // Enter goes through the OK button instead of calling SelectAndClose directly, so a
            // key press and a click take the same path.
            okButton.PerformClick();
        }
    }
    //------------------------------------------------------------
    private void OnFileBinClick(object sender, System.EventArgs e) {
        SelectAndClose(SortField.Modified);
    }
    //------------------------------------------------------------
    private void OnAltBinClick(object sender, System.EventArgs e) {
        SelectAndClose(SortField.Created);
    }
    #endregion
    #region Public_Methods
    //------------------------------------------------------------
    public MainForm(string path) : base(InitialSize) {
        // InitializeComponent creates the controls, so it must run before the path is written and
        // the events are wired. The path replaces the designer's placeholder text.
        this.InitializeComponent();
        this.pathTextBox.Text = path;
        this.WireEvents();
    }
    //------------------------------------------------------------
    public bool KeepOpen {
        get {
            // Reads the check box live, so it reports the state at the moment of the call.
            return this.keepOpenCheckBox.Checked;
        }
    }
    //------------------------------------------------------------
    public string InputText {
        get {
            return this.prefixTextBox.Text;
        }
        set {
            this.prefixTextBox.Text = value;
        }
    }
    #endregion
    #region Overrides
    //------------------------------------------------------------
    protected override PictureBox LogoBox {
        get {
            return this.logoPictureBox;
        }
    }
    //------------------------------------------------------------
    protected override Image[] ButtonImages {
        get {
            return ResourceImageSets.ImageSetThree;
        }
    }
    //------------------------------------------------------------
    protected override Size BaseMinimumSize {
        get {
            return InitialSize;
        }
    }
    //------------------------------------------------------------
    protected override void ApplyDpiScaling(int dpi) {
        // The base scaling runs first, so the prefix row is laid out from the already scaled label
        // and button bounds.
        base.ApplyDpiScaling(dpi);
        ArrangePrefixRow(dpi);
    }
    #endregion
    #region Fields
    private bool closeAllowed = false;
    #endregion Fields
    #region Current_Settings
    /// <summary>
    /// Keeps the enum's default value until one of the choice buttons sets it.
    /// </summary>
    public SortField selection;

    private void SelectAndClose(SortField value) {
        selection = value;
        // closeAllowed must be set before Close, or HandleFormClosing cancels this close too.
        closeAllowed = true;
        Close();
    }
    #endregion
    #region Visual_Studio_Code
    private System.ComponentModel.IContainer components = null;

    //------------------------------------------------------------
    protected override void Dispose(bool disposing) {
        if (disposing) {
            if (null != components) {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }
    //------------------------------------------------------------
    private void InitializeComponent() {
        this.defaultDirectoryButton = new ActionButton();
        this.fileBinButton = new ActionButton();
        this.altBinButton = new ActionButton();
        this.pathTextBox = new System.Windows.Forms.TextBox();
        this.keepOpenCheckBox = new System.Windows.Forms.CheckBox();
        this.separatorLine = new SeparatorLine();
        this.titleLabel = new TextLabel();
        this.messageLabel = new TextLabel();
        this.logoPictureBox = new System.Windows.Forms.PictureBox();
        this.helpLink = new HelpLinkLabel();
        this.prefixCaptionLabel = new TextLabel();
        this.prefixLabel = new TextLabel();
        this.prefixTextBox = new System.Windows.Forms.TextBox();
        this.okButton = new ActionButton();
        this.cancelButton = new ActionButton();
        ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
        this.SuspendLayout();
        // defaultDirectoryButton
        this.defaultDirectoryButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        this.defaultDirectoryButton.IconIndex = 5;
        this.defaultDirectoryButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.defaultDirectoryButton.Location = new System.Drawing.Point(13, 200);
        this.defaultDirectoryButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
        this.defaultDirectoryButton.Name = "lb";
        this.defaultDirectoryButton.Size = new System.Drawing.Size(629, 36);
        this.defaultDirectoryButton.TabIndex = 2;
        this.defaultDirectoryButton.Text = "Use &S3 default directory";
        this.defaultDirectoryButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.defaultDirectoryButton.UseVisualStyleBackColor = true;
        // fileBinButton
        this.fileBinButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        this.fileBinButton.IconIndex = 8;
        this.fileBinButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.fileBinButton.Location = new System.Drawing.Point(13, 244);
        this.fileBinButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
        this.fileBinButton.Name = "lk";
        this.fileBinButton.Size = new System.Drawing.Size(630, 36);
        this.fileBinButton.TabIndex = 4;
        this.fileBinButton.Text = "Use &File Bin";
        this.fileBinButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.fileBinButton.UseVisualStyleBackColor = true;
        // altBinButton
        this.altBinButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        this.altBinButton.IconIndex = 2;
        this.altBinButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.altBinButton.Location = new System.Drawing.Point(13, 288);
        this.altBinButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
        this.altBinButton.Name = "ld";
        this.altBinButton.Size = new System.Drawing.Size(630, 36);
        this.altBinButton.TabIndex = 5;
        this.altBinButton.Text = "Use &Ascn Bin";
        this.altBinButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.altBinButton.UseVisualStyleBackColor = true;
        // pathTextBox
        this.pathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
        this.pathTextBox.Location = new System.Drawing.Point(16, 126);
        this.pathTextBox.Name = "x1";
        this.pathTextBox.ReadOnly = true;
        this.pathTextBox.Size = new System.Drawing.Size(627, 22);
        this.pathTextBox.TabIndex = 7;
        this.pathTextBox.Text = "Saved in c:\\s3";
        // keepOpenCheckBox
        this.keepOpenCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.keepOpenCheckBox.AutoSize = true;
        this.keepOpenCheckBox.Location = new System.Drawing.Point(16, 163);
        this.keepOpenCheckBox.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
        this.keepOpenCheckBox.Name = "x2";
        this.keepOpenCheckBox.Size = new System.Drawing.Size(312, 20);
        this.keepOpenCheckBox.TabIndex = 9;
        this.keepOpenCheckBox.Text = ResourceStrings.GetString(53814);
        this.keepOpenCheckBox.BackColor = System.Drawing.Color.Transparent;
        this.keepOpenCheckBox.UseVisualStyleBackColor = true;
        // separatorLine
        this.separatorLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        this.separatorLine.Location = new System.Drawing.Point(16, 81);
        this.separatorLine.Name = "aja";
        this.separatorLine.Size = new System.Drawing.Size(620, 10);
        this.separatorLine.TabIndex = 48;
        this.separatorLine.TabStop = false;
        // titleLabel
        this.titleLabel.AutoSize = true;
        this.titleLabel.Font = new System.Drawing.Font("Segoe UI", 10.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.titleLabel.Location = new System.Drawing.Point(79, 15);
        this.titleLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.titleLabel.Name = "aj";
        this.titleLabel.Size = new System.Drawing.Size(221, 16);
        this.titleLabel.TabIndex = 47;
        this.titleLabel.Text = "Download S3 File and Folders";
        // messageLabel
        this.messageLabel.AutoSize = true;
        this.messageLabel.Location = new System.Drawing.Point(79, 47);
        this.messageLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.messageLabel.Name = "ak";
        this.messageLabel.Size = new System.Drawing.Size(350, 16);
        this.messageLabel.TabIndex = 46;
        this.messageLabel.Text = "Would you like to download these to your local PC?";
        // logoPictureBox
        this.logoPictureBox.Image = Resources.tj;
        this.logoPictureBox.Location = new System.Drawing.Point(16, 15);
        this.logoPictureBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
        this.logoPictureBox.Name = "al";
        this.logoPictureBox.Size = new System.Drawing.Size(48, 48);
        this.logoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
        this.logoPictureBox.TabIndex = 45;
        this.logoPictureBox.TabStop = false;
        // helpLink
        this.helpLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.helpLink.AutoSize = true;
        this.helpLink.Location = new System.Drawing.Point(569, 9);
        this.helpLink.Name = "ah";
        this.helpLink.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.helpLink.Size = new System.Drawing.Size(73, 16);
        this.helpLink.TabIndex = 44;
        this.helpLink.TabStop = true;
        this.helpLink.Text = "Download";
        // prefixCaptionLabel
        this.prefixCaptionLabel.AutoSize = true;
        this.prefixCaptionLabel.Location = new System.Drawing.Point(13, 97);
        this.prefixCaptionLabel.Name = "ir";
        this.prefixCaptionLabel.Size = new System.Drawing.Size(221, 16);
        this.prefixCaptionLabel.TabIndex = 49;
        this.prefixCaptionLabel.Text = "Downloading S3 Prefix Directory";
        // prefixLabel
        this.prefixLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.prefixLabel.AutoSize = true;
        this.prefixLabel.Location = new System.Drawing.Point(13, 210);
        this.prefixLabel.Name = "lg";
        this.prefixLabel.Size = new System.Drawing.Size(71, 16);
        this.prefixLabel.TabIndex = 50;
        this.prefixLabel.Text = "New Prefix";
        this.prefixLabel.Visible = false;
        // prefixTextBox
        this.prefixTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        this.prefixTextBox.Location = new System.Drawing.Point(116, 207);
        this.prefixTextBox.Name = "lh";
        this.prefixTextBox.Size = new System.Drawing.Size(334, 22);
        this.prefixTextBox.TabIndex = 51;
        this.prefixTextBox.Visible = false;
        // okButton
        this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.okButton.IconIndex = 1;
        this.okButton.Location = new System.Drawing.Point(456, 200);
        this.okButton.Name = "li";
        this.okButton.Size = new System.Drawing.Size(90, 36);
        this.okButton.TabIndex = 52;
        this.okButton.Text = "OK";
        this.okButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.okButton.UseVisualStyleBackColor = true;
        this.okButton.Visible = false;
        // cancelButton
        this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.cancelButton.IconIndex = 2;
        this.cancelButton.Location = new System.Drawing.Point(552, 200);
        this.cancelButton.Name = "lj";
        this.cancelButton.Size = new System.Drawing.Size(90, 36);
        this.cancelButton.TabIndex = 53;
        this.cancelButton.Text = "Cancel";
        this.cancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.Visible = false;
        // DscDownloadDirectories
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.ClientSize = new System.Drawing.Size(654, 337);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.prefixTextBox);
        this.Controls.Add(this.prefixLabel);
        this.Controls.Add(this.prefixCaptionLabel);
        this.Controls.Add(this.separatorLine);
        this.Controls.Add(this.titleLabel);
        this.Controls.Add(this.messageLabel);
        this.Controls.Add(this.logoPictureBox);
        this.Controls.Add(this.helpLink);
        this.Controls.Add(this.keepOpenCheckBox);
        this.Controls.Add(this.pathTextBox);
        this.Controls.Add(this.altBinButton);
        this.Controls.Add(this.fileBinButton);
        this.Controls.Add(this.defaultDirectoryButton);
        this.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "DscDownloadDirectories";
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = "Download S3 File and Folders";
        ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }
    #endregion
    #region {Get}
    /// <summary>
    /// Created and laid out in InitializeComponent; each button's Click handler is attached in
    /// WireEvents.
    /// </summary>
    private ActionButton defaultDirectoryButton;
    private ActionButton fileBinButton;
    private ActionButton altBinButton;
    private System.Windows.Forms.TextBox pathTextBox;
    private System.Windows.Forms.CheckBox keepOpenCheckBox;
    private SeparatorLine separatorLine;
    private TextLabel titleLabel;
    private TextLabel messageLabel;
    private System.Windows.Forms.PictureBox logoPictureBox;
    private HelpLinkLabel helpLink;
    private TextLabel prefixCaptionLabel;
    private TextLabel prefixLabel;
    private System.Windows.Forms.TextBox prefixTextBox;
    private ActionButton okButton;
    private ActionButton cancelButton;
    #endregion {Get}
}
