/*
 * A dialog for entering an access key beside a read-only region name taken from AppState. Save is
 * enabled only for a trimmed key of 24 characters that starts with a resource-loaded prefix, and
 * Save passes that trimmed key to SubmitKey. The constructor builds the controls, fills the name,
 * attaches handlers, then calls InitializeState. SetBusy shows the busy picture and locks the
 * inputs while work runs. When unlicensed, DPI scaling also moves the account link.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed partial class MainForm5 : StatusDialog {
  /// <summary>
  /// Passed to the base and also returned as BaseMinimumSize.
  /// </summary>
  private static readonly Size baseSize = new Size(615, 300);
  public MainForm5()
    : base(baseSize, null) {

    InitializeComponent();

    // OnStart fills the name box and OnStop attaches the event handlers, so both must follow
    // InitializeComponent.
    OnStart();
    OnStop();
    InitializeState();
  }

  protected override PictureBox LogoBox => logoPictureBox;
  protected override Image[] ButtonImages => ToolIconSets.FifthIcons;
  protected override PictureBox FooterLogo => busyPictureBox;
  protected override Size BaseMinimumSize => baseSize;
  protected override ToolStripStatusLabel StatusLabel => statusLabel;

  protected override void ApplyDpiScaling(int perc) {
    base.ApplyDpiScaling(perc);
    // The hint and account link are laid out only in the unlicensed state.
    if (!AppState.IsLicensed)
      LayoutLinks(perc);
  }

  protected override void OnStart() => nameTextBox.Text = AppState.dtx.i;

  protected override void OnStop() {
    helpLinkLabel.Click += OnHelpLinkClick;
    logoPictureBox.MouseDoubleClick += OnLogoDoubleClick;
    keyTextBox.TextChanged += OnKeyTextChanged;
    keyTextBox.KeyPress += OnKeyTextKeyPress;
    saveButton.Click += OnSaveClick;
    cancelButton.Click += OnCancelClick;
  }

  private void LayoutLinks(int perc) {
    // The link starts 8 scaled pixels inside the hint label's right edge, on the same top line.
    accountLinkLabel.Left = hintLabel.Right - DpiScaling.ScaleValue(8, perc);
    accountLinkLabel.Top = hintLabel.Top;
    busyPictureBox.Left = cancelButton.Left - busyPictureBox.Width - DpiScaling.ScaleValue(10, perc);
  }

  private void ShowRequestError(BaseRequest request) =>
    ErrorReporter.ShowErrorDetails(request, StatusLabel, ResourceText.LoadText(6));

  /// <summary>
  /// True disables the name box, key box and Save, and false enables all three without checking the
  /// key.
  /// </summary>
  protected override void SetBusy(bool canDo) {
    busyPictureBox.Visible = canDo;
    nameTextBox.Enabled = !canDo;
    keyTextBox.Enabled = !canDo;
    saveButton.Enabled = !canDo;
  }

  protected override void Dispose(bool disposing) {
    if (disposing && (components != null)) {
      components.Dispose();
    }
    base.Dispose(disposing);
  }

  void InitializeComponent() {
    this.logoPictureBox = new PictureBox();
    this.descriptionLabel = new TextLabel();
    this.helpLinkLabel = new HelpLinkLabel();
    this.titleLabel = new TextLabel();
    this.saveButton = new ActionButton();
    this.cancelButton = new ActionButton();
    this.keyTextBox = new TextBox();
    this.keyLabel = new TextLabel();
    this.nameTextBox = new EditBox();
    this.nameLabel = new TextLabel();
    this.separatorLine = new SeparatorLine();
    this.statusStrip = new StatusStrip();
    this.statusLabel = new ToolStripStatusLabel();
    this.busyPictureBox = new PictureBox();
    this.hintLabel = new TextLabel();
    this.accountLinkLabel = new HelpLinkLabel();
    ((ISupportInitialize)(this.logoPictureBox)).BeginInit();
    this.statusStrip.SuspendLayout();
    ((ISupportInitialize)(this.busyPictureBox)).BeginInit();
    this.SuspendLayout();


    this.logoPictureBox.Image = cylelin.ui.Properties.Resources.Bitmap007;
    this.logoPictureBox.Location = new Point(16, 15);
    this.logoPictureBox.Margin = new Padding(4);
    this.logoPictureBox.Name = "logoPictureBox";
    this.logoPictureBox.Size = new Size(48, 48);
    this.logoPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
    this.logoPictureBox.TabIndex = 0;
    this.logoPictureBox.TabStop = false;

    this.descriptionLabel.AutoSize = true;
    this.descriptionLabel.Location = new Point(79, 47);
    this.descriptionLabel.Margin = new Padding(4, 0, 4, 0);
    this.descriptionLabel.Name = "descriptionLabel";
    this.descriptionLabel.Size = new Size(502, 16);
    this.descriptionLabel.TabIndex = 4;
    this.descriptionLabel.Text = "Specify your AWS credentials. If you need help obtain";

    this.helpLinkLabel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
    this.helpLinkLabel.AutoSize = true;
    this.helpLinkLabel.Location = new Point(16, 209);
    this.helpLinkLabel.Name = "helpLinkLabel";
    this.helpLinkLabel.RightToLeft = RightToLeft.No;
    this.helpLinkLabel.Size = new Size(201, 16);
    this.helpLinkLabel.TabIndex = 12;
    this.helpLinkLabel.TabStop = true;
    this.helpLinkLabel.Text = ResourceStrings.GetString(76242);

    this.titleLabel.AutoSize = true;
    this.titleLabel.Font = new Font("Tahoma", 10.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
    this.titleLabel.Location = new Point(79, 15);
    this.titleLabel.Margin = new Padding(4, 0, 4, 0);
    this.titleLabel.Name = "titleLabel";
    this.titleLabel.Size = new Size(160, 16);
    this.titleLabel.TabIndex = 14;
    this.titleLabel.Text = "h34550127ca82";

    this.saveButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
    this.saveButton.Enabled = false;
    this.saveButton.IconIndex = 1;
    this.saveButton.Location = new Point(385, 189);
    this.saveButton.Margin = new Padding(4);
    this.saveButton.Name = "saveButton";
    this.saveButton.Size = new Size(100, 36);
    this.saveButton.TabIndex = 1;
    this.saveButton.Text = "&Save";
    this.saveButton.TextImageRelation = TextImageRelation.ImageBeforeText;
    this.saveButton.UseVisualStyleBackColor = true;

    this.cancelButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
    this.cancelButton.IconIndex = 2;
    this.cancelButton.Location = new Point(493, 189);
    this.cancelButton.Margin = new Padding(4);
    this.cancelButton.Name = "cancelButton";
    this.cancelButton.Size = new Size(100, 36);
    this.cancelButton.TabIndex = 2;
    this.cancelButton.Text = "Cancel";
    this.cancelButton.TextImageRelation = TextImageRelation.ImageBeforeText;
    this.cancelButton.UseVisualStyleBackColor = true;

    this.keyTextBox.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right))));
    this.keyTextBox.Location = new Point(119, 149);
    this.keyTextBox.Margin = new Padding(4);
    this.keyTextBox.Name = "keyTextBox";
    this.keyTextBox.Size = new Size(475, 22);
    this.keyTextBox.TabIndex = 0;

    this.keyLabel.AutoSize = true;
    this.keyLabel.Location = new Point(16, 152);
    this.keyLabel.Margin = new Padding(4, 0, 4, 0);
    this.keyLabel.Name = "keyLabel";
    this.keyLabel.Size = new Size(83, 16);
    this.keyLabel.TabIndex = 15;
    this.keyLabel.Text = "Access key:";

    this.nameTextBox.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right))));
    this.nameTextBox.Location = new Point(119, 102);
    this.nameTextBox.Margin = new Padding(4);
    this.nameTextBox.Name = "nameTextBox";
    this.nameTextBox.ReadOnly = true;
    this.nameTextBox.Size = new Size(478, 22);
    this.nameTextBox.TabIndex = 23;

    this.nameLabel.AutoSize = true;
    this.nameLabel.Location = new Point(16, 105);
    this.nameLabel.Margin = new Padding(4, 0, 4, 0);
    this.nameLabel.Name = "nameLabel";
    this.nameLabel.Size = new Size(85, 16);
    this.nameLabel.TabIndex = 22;
    this.nameLabel.Text = "Region name:";

    this.separatorLine.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
    this.separatorLine.Location = new Point(16, 81);
    this.separatorLine.Name = "separatorLine";
    this.separatorLine.Size = new Size(578, 2);
    this.separatorLine.TabIndex = 36;
    this.separatorLine.TabStop = false;

    this.statusStrip.Items.AddRange(new ToolStripItem[] {
          this.statusLabel});
    this.statusStrip.Location = new Point(0, 234);
    this.statusStrip.Name = "statusStrip1";
    this.statusStrip.Size = new Size(607, 22);
    this.statusStrip.TabIndex = 42;
    this.statusStrip.Text = "statusStrip1";

    this.statusLabel.Name = "statusLabel";
    this.statusLabel.Size = new Size(592, 17);
    this.statusLabel.Spring = true;
    this.statusLabel.TextAlign = ContentAlignment.MiddleLeft;

    this.busyPictureBox.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
    this.busyPictureBox.Location = new Point(353, 194);
    this.busyPictureBox.Name = "busyPictureBox";
    this.busyPictureBox.Size = new Size(25, 25);
    this.busyPictureBox.TabIndex = 43;
    this.busyPictureBox.TabStop = false;
    this.busyPictureBox.Visible = false;

    this.hintLabel.AutoSize = true;
    this.hintLabel.ForeColor = Color.Green;
    this.hintLabel.Location = new Point(16, 175);
    this.hintLabel.Margin = new Padding(4, 0, 0, 0);
    this.hintLabel.Name = "hintLabel";
    this.hintLabel.Size = new Size(254, 16);
    this.hintLabel.TabIndex = 44;
    this.hintLabel.Text = "This page will be available immediately after you save.";
    this.hintLabel.Highlighted = true;
    this.hintLabel.Visible = false;

    this.accountLinkLabel.AutoSize = true;
    this.accountLinkLabel.Location = new Point(273, 178);
    this.accountLinkLabel.Name = "accountLinkLabel";
    this.accountLinkLabel.RightToLeft = RightToLeft.No;
    this.accountLinkLabel.Size = new Size(319, 16);
    this.accountLinkLabel.TabIndex = 45;
    this.accountLinkLabel.TabStop = true;
    this.accountLinkLabel.Text = "Create free account";
    this.accountLinkLabel.Visible = false;

    this.AutoScaleDimensions = new SizeF(96F, 96F);
    this.AutoScaleMode = AutoScaleMode.Dpi;
    this.ClientSize = new Size(607, 256);
    this.Controls.Add(this.accountLinkLabel);
    this.Controls.Add(this.hintLabel);
    this.Controls.Add(this.busyPictureBox);
    this.Controls.Add(this.statusStrip);
    this.Controls.Add(this.separatorLine);
    this.Controls.Add(this.nameTextBox);
    this.Controls.Add(this.nameLabel);
    this.Controls.Add(this.saveButton);
    this.Controls.Add(this.cancelButton);
    this.Controls.Add(this.keyTextBox);
    this.Controls.Add(this.keyLabel);
    this.Controls.Add(this.titleLabel);
    this.Controls.Add(this.helpLinkLabel);
    this.Controls.Add(this.descriptionLabel);
    this.Controls.Add(this.logoPictureBox);
    this.Font = new Font("Tahoma", 9.75F);

    this.Margin = new Padding(4);
    this.Name = "MainForm5";
    this.StartPosition = FormStartPosition.Manual;
    this.Text = "h34550127ca82";
    ((ISupportInitialize)(this.logoPictureBox)).EndInit();
    this.statusStrip.ResumeLayout(false);
    this.statusStrip.PerformLayout();
    ((ISupportInitialize)(this.busyPictureBox)).EndInit();
    this.ResumeLayout(false);
    this.PerformLayout();



  }

  private IContainer components;
  private PictureBox logoPictureBox;
  private TextLabel descriptionLabel;
  private HelpLinkLabel helpLinkLabel;
  private TextLabel titleLabel;
  private ActionButton saveButton;
  private ActionButton cancelButton;
  private System.Windows.Forms.TextBox keyTextBox;
  private TextLabel keyLabel;
  private EditBox nameTextBox;
  private TextLabel nameLabel;
  private SeparatorLine separatorLine;
  private StatusStrip statusStrip;
  private ToolStripStatusLabel statusLabel;
  private System.Windows.Forms.PictureBox busyPictureBox;
  private TextLabel hintLabel;
  private HelpLinkLabel accountLinkLabel;

  private void OnHelpLinkClick(object a, EventArgs b) =>
    ShowHelpTopic(Endpoints.SignedRequests.BuildCodeUrl(ResourceStrings.GetString(67143)));

  private void OnLogoDoubleClick(object a, MouseEventArgs b) {
    AboutDialog about = new AboutDialog();

    if (System.Windows.Forms.DialogResult.OK == about.ShowDialog()) {

      // State is reloaded only when the About dialog returns OK.
      ReloadState();
    }
  }

  private void OnKeyTextChanged(object a, EventArgs b) {
    string val = keyTextBox.Text.Trim();

    // Checks the trimmed text, so " " plus a valid 24-character key still passes, while 23 or 25
    // characters keep Save disabled.
    bool ena = !string.IsNullOrEmpty(val) && 24 == val.Length && val.StartsWith(ResourceStrings.GetString(67003));

    saveButton.Enabled = ena;
  }

  private void OnKeyTextKeyPress(object a, KeyPressEventArgs b) {
    if ('\r' == b.KeyChar) {
      saveButton.PerformClick();
    }
    else if ((char)(int)Keys.Escape == b.KeyChar) {
      cancelButton.PerformClick();
    }
  }

  /// <summary>
  /// Trims the key the same way OnKeyTextChanged did when validating it.
  /// </summary>
  private void OnSaveClick(object a, EventArgs b) => SubmitKey(keyTextBox.Text.Trim());

  private void OnCancelClick(object a, EventArgs b) =>
    CloseWithResult(DialogResult.Cancel);

  private void OnRefreshClick(object sender, EventArgs e) => RefreshStatus();
}
