/*
 * Shows a modal prompt that collects a password. OK stays disabled until the box holds text, and
 * Enter clicks it. OK and Cancel close the form through CloseWithResult, after which the caller
 * reads Password. StatusText sets a bold value label nested inside the caption label. UpdateLayout
 * then positions that value and derives the minimum size, and it runs again whenever DPI scaling
 * is applied.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class PasswordPromptForm : MainForm6 {
    /// <summary>
    /// Serves both as the starting size given to the base and as the base minimum size.
    /// </summary>
    private static readonly Size InitialSize=new Size(530,260);
    private IContainer components;
    private PictureBox logoPictureBox;
    private TextLabel descriptionLabel;
    private TextLabel titleLabel;
    private TextLabel captionLabel;
    private TextBox passwordTextBox;
    private ActionButton cancelButton;
    private SeparatorLine separatorLine;
    private HelpLinkLabel infoLinkLabel;
    private ActionButton okButton;
    private HelpLinkLabel helpLinkLabel;
    private TextLabel errorLabel;
    private TextLabel valueLabel;

    public string Password {
        get {
            return this.passwordTextBox.Text;
        }
    }
    public string StatusText {
        set {
            this.valueLabel.Text=value;
            // UpdateLayout draws with CreateGraphics, so it only runs here once the handle exists.
            // An earlier value is picked up when ApplyDpiScaling next runs.
            if (this.IsHandleCreated) {
                this.UpdateLayout(ControlDpi.Of(this));
            }
        }
    }

    public PasswordPromptForm():base(PasswordPromptForm.InitialSize) {
        this.InitializeComponent();
        this.HookEvents();
    }
    protected override PictureBox LogoBox {
        get {
            return this.logoPictureBox;
        }
    }
    protected override Image[] ButtonImages {
        get {
            return ImageSets4.NinthSet;
        }
    }
    protected override Size BaseMinimumSize {
        get {
            return PasswordPromptForm.InitialSize;
        }
    }
    protected override bool RestoresPosition {
        get {
            return false;
        }
    }
    protected override void ApplyDpiScaling(int dpi) {
        base.ApplyDpiScaling(dpi);
        this.UpdateLayout(dpi);
    }
    protected override void OnFormLoaded() {
        base.OnFormLoaded();
        // Shrinks the form to the minimum that UpdateLayout computed.
        Size=this.MinimumSize;
    }
    private void OnShown(object sender,EventArgs e) {
        // Pre-filled text is selected so that typing replaces it.
        if (!string.IsNullOrEmpty(this.passwordTextBox.Text)) {
            this.passwordTextBox.SelectAll();
        }
        this.passwordTextBox.Focus();
    }
    private void OnPasswordTextChanged(object sender,EventArgs e) {
        this.okButton.Enabled=!string.IsNullOrEmpty(this.passwordTextBox.Text);
    }
    private void OnPasswordKeyPress(object sender,KeyPressEventArgs e) {
        // Any keystroke hides a visible error message and its help link.
        this.SetExtrasVisible(false);
        if ('\r'==e.KeyChar) {
            // PerformClick does nothing while OK is disabled, so Enter on an empty box has no
            // effect.
            this.okButton.PerformClick();
        }
    }
    private void OnOkClick(object sender,EventArgs e) {
        this.CloseWithResult(DialogResult.OK);
    }
    private void OnCancelClick(object sender,EventArgs e) {
        this.CloseWithResult(DialogResult.Cancel);
    }
    private void OnInfoLinkClick(object sender,EventArgs e) {
        this.ShowHelpTopic(Endpoints.PlainLinks.Start);
    }
    private void OnHelpLinkClick(object sender,EventArgs e) {
        this.ShowHelpTopic(Endpoints.PlainLinks.Help);
    }
    private void UpdateLayout(int dpi) {
        using (Graphics graphics=this.CreateGraphics()) {
            using (StringFormat format=StringFormat.GenericTypographic) {
                format.FormatFlags|=StringFormatFlags.MeasureTrailingSpaces;
                // Measures the caption plus a suffix string, counting trailing spaces. The result
                // is the x-position of valueLabel inside captionLabel.
                this.valueLabel.Location=new Point((int)Math.Round(graphics.MeasureString(this.captionLabel.Text+ResourceStrings.GetString(3286),this.captionLabel.Font,PointF.Empty,format).Width),0);
                // Extends the caption to the value's right edge and uses the taller of the two
                // heights, so the bold value is not clipped.
                this.captionLabel.Size=new Size(this.valueLabel.Right,Math.Max(this.captionLabel.PreferredSize.Height,this.valueLabel.Height));
                int margin=DpiScaling.ScaleValue(13,dpi);
                // Height stacks the error label's bottom, a gap of 10, the OK height and the
                // margin. With the design values unscaled, that is 164 + 10 + 36 + 13 = 223. Width
                // is at least 514 scaled, or wider if the caption needs it.
                this.MinimumSize=this.SizeFromClientSize(new Size(Math.Max(DpiScaling.ScaleValue(514,dpi),this.captionLabel.Right+margin),this.errorLabel.Bottom+DpiScaling.ScaleValue(10,dpi)+this.okButton.Height+margin));
            }
        }
    }
    /// <summary>
    /// Must run after InitializeComponent, because it subscribes to controls that method creates.
    /// </summary>
    private void HookEvents() {
        this.Shown+=this.OnShown;
        this.passwordTextBox.TextChanged+=this.OnPasswordTextChanged;
        this.passwordTextBox.KeyPress+=this.OnPasswordKeyPress;
        this.okButton.Click+=this.OnOkClick;
        this.cancelButton.Click+=this.OnCancelClick;
        this.infoLinkLabel.Click+=this.OnInfoLinkClick;
        this.helpLinkLabel.Click+=this.OnHelpLinkClick;
    }
    /// <summary>
    /// Shows or hides the error text and the help link together.
    /// </summary>
    public void SetExtrasVisible(bool visible) {
        this.errorLabel.Visible=visible;
        this.helpLinkLabel.Visible=visible;
    }
    protected override void Dispose(bool disposing) {
        if (disposing) {
            if (null != this.components) {
                this.components.Dispose();
            }
        }
        base.Dispose(disposing);
    }
    /// <summary>
    /// Places controls at 96-dpi design coordinates. valueLabel sits inside captionLabel, so its
    /// location is relative to the caption. OK starts disabled, and both the error text and the
    /// help link start hidden.
    /// </summary>
    private void InitializeComponent() {
        this.logoPictureBox=new PictureBox();
        this.descriptionLabel=new TextLabel();
        this.titleLabel=new TextLabel();
        this.captionLabel=new TextLabel();
        this.passwordTextBox=new TextBox();
        this.cancelButton=new ActionButton();
        this.separatorLine=new SeparatorLine();
        this.infoLinkLabel=new HelpLinkLabel();
        this.okButton=new ActionButton();
        this.helpLinkLabel=new HelpLinkLabel();
        this.errorLabel=new TextLabel();
        this.valueLabel=new TextLabel();
        ((ISupportInitialize)this.logoPictureBox).BeginInit();
        this.SuspendLayout();
        this.logoPictureBox.Image=(Image)cylelin.ui.Properties.Resources.Image0282;
        this.logoPictureBox.Location=new Point(16,15);
        this.logoPictureBox.Margin=new Padding(4);
        this.logoPictureBox.Name=ResourceStrings.GetString(62007);
        this.logoPictureBox.Size=new Size(48,48);
        this.logoPictureBox.SizeMode=PictureBoxSizeMode.AutoSize;
        this.logoPictureBox.TabIndex=0;
        this.logoPictureBox.TabStop=false;
        this.descriptionLabel.AutoSize=true;
        this.descriptionLabel.Location=new Point(79,47);
        this.descriptionLabel.Margin=new Padding(4,0,4,0);
        this.descriptionLabel.Name=ResourceStrings.GetString(62386);
        this.descriptionLabel.Size=new Size(324,16);
        this.descriptionLabel.TabIndex=4;
        this.descriptionLabel.Text=ResourceStrings.GetString(62370);
        this.titleLabel.AutoSize=true;
        this.titleLabel.Font=new Font(ResourceStrings.GetString(62356),10.75f,FontStyle.Bold,GraphicsUnit.Point,204);
        this.titleLabel.Location=new Point(79,15);
        this.titleLabel.Margin=new Padding(4,0,4,0);
        this.titleLabel.Name=ResourceStrings.GetString(61833);
        this.titleLabel.Size=new Size(115,16);
        this.titleLabel.Text=ResourceStrings.GetString(62032);
        this.titleLabel.TabIndex=14;
        this.captionLabel.Controls.Add(this.valueLabel);
        this.captionLabel.Location=new Point(13,97);
        this.captionLabel.Name=ResourceStrings.GetString(62025);
        this.captionLabel.Size=new Size(488,16);
        this.captionLabel.TabIndex=20;
        this.captionLabel.Text=ResourceStrings.GetString(62075);
        this.infoLinkLabel.Anchor=AnchorStyles.Top|AnchorStyles.Right;
        this.infoLinkLabel.AutoSize=true;
        this.infoLinkLabel.Location=new Point(434,9);
        this.infoLinkLabel.Name=ResourceStrings.GetString(62097);
        this.infoLinkLabel.RightToLeft=RightToLeft.No;
        this.infoLinkLabel.Size=new Size(73,16);
        this.infoLinkLabel.TabIndex=43;
        this.infoLinkLabel.TabStop=true;
        this.infoLinkLabel.Text=ResourceStrings.GetString(62437);
        this.okButton.Anchor=AnchorStyles.Bottom|AnchorStyles.Right;
        this.okButton.Enabled=false;
        this.okButton.IconIndex=1;
        this.okButton.Location=new Point(293,172);
        this.okButton.Margin=new Padding(4);
        this.okButton.Name=ResourceStrings.GetString(61886);
        this.okButton.Size=new Size(100,36);
        this.okButton.TabIndex=44;
        this.okButton.Text=ResourceStrings.GetString(61908);
        this.okButton.TextImageRelation=TextImageRelation.ImageBeforeText;
        this.okButton.UseVisualStyleBackColor=true;
        this.helpLinkLabel.Anchor=AnchorStyles.Bottom|AnchorStyles.Left;
        this.helpLinkLabel.AutoSize=true;
        this.helpLinkLabel.Location=new Point(12,192);
        this.helpLinkLabel.Name=ResourceStrings.GetString(62309);
        this.helpLinkLabel.RightToLeft=RightToLeft.No;
        this.helpLinkLabel.Size=new Size(145,16);
        this.helpLinkLabel.TabIndex=45;
        this.helpLinkLabel.TabStop=true;
        this.helpLinkLabel.Text=ResourceStrings.GetString(62283);
        this.helpLinkLabel.Visible=false;
        this.errorLabel.AutoSize=true;
        this.errorLabel.ForeColor=Color.Red;
        this.errorLabel.Location=new Point(31,148);
        this.errorLabel.Name=ResourceStrings.GetString(61974);
        this.errorLabel.Size=new Size(340,16);
        this.errorLabel.TabIndex=46;
        this.errorLabel.Highlighted=true;
        this.errorLabel.Text=ResourceStrings.GetString(3161);
        this.errorLabel.Visible=false;
        this.valueLabel.AutoSize=true;
        this.valueLabel.Font=new Font(ResourceStrings.GetString(62356),9.75f,FontStyle.Bold);
        this.valueLabel.Location=new Point(312,0);
        this.valueLabel.Name=ResourceStrings.GetString(62351);
        this.valueLabel.Size=new Size(62,16);
        this.valueLabel.TabIndex=47;
        this.valueLabel.Text=ResourceStrings.GetString(62017);
        this.cancelButton.Anchor=AnchorStyles.Bottom|AnchorStyles.Right;
        this.cancelButton.DialogResult=DialogResult.Cancel;
        this.cancelButton.IconIndex=2;
        this.cancelButton.Location=new Point(401,172);
        this.cancelButton.Margin=new Padding(4);
        this.cancelButton.Name=ResourceStrings.GetString(62279);
        this.cancelButton.Size=new Size(100,36);
        this.cancelButton.TabIndex=3;
        this.cancelButton.Text=ResourceStrings.GetString(61979);
        this.cancelButton.TextImageRelation=TextImageRelation.ImageBeforeText;
        this.cancelButton.UseVisualStyleBackColor=true;
        this.separatorLine.Anchor=AnchorStyles.Top|AnchorStyles.Left|AnchorStyles.Right;
        this.separatorLine.Location=new Point(16,81);
        this.separatorLine.Name=ResourceStrings.GetString(62294);
        this.separatorLine.Size=new Size(488,2);
        this.separatorLine.TabIndex=42;
        this.separatorLine.TabStop=false;
        this.passwordTextBox.Anchor=AnchorStyles.Top|AnchorStyles.Left|AnchorStyles.Right;
        this.passwordTextBox.Location=new Point(34,123);
        this.passwordTextBox.Name=ResourceStrings.GetString(61956);
        this.passwordTextBox.Size=new Size(469,22);
        this.passwordTextBox.TabIndex=0;
        this.passwordTextBox.UseSystemPasswordChar=true;
        this.AutoScaleDimensions=new SizeF(96f,96f);
        this.AutoScaleMode=AutoScaleMode.Dpi;
        this.ClientSize=new Size(514,221);
        this.Controls.Add(this.errorLabel);
        this.Controls.Add(this.helpLinkLabel);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.infoLinkLabel);
        this.Controls.Add(this.separatorLine);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.passwordTextBox);
        this.Controls.Add(this.captionLabel);
        this.Controls.Add(this.titleLabel);
        this.Controls.Add(this.descriptionLabel);
        this.Controls.Add(this.logoPictureBox);
        this.Font=new Font(ResourceStrings.GetString(62356),9.75f);
        this.Margin=new Padding(4);
        this.Name=ResourceStrings.GetString(62011);
        this.StartPosition=FormStartPosition.Manual;
        this.Text=ResourceStrings.GetString(62032);
        ((ISupportInitialize)this.logoPictureBox).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
