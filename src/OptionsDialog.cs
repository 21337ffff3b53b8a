/*
 * Shows an options dialog that hosts a SettingsSelector over three panels and sizes itself around
 * that selector. The constructor runs three steps in a fixed order. The designer controls are
 * created first, then the selector is added and labelled and the form is sized to it, and finally
 * the events are wired. Form size follows the selector's MinimumSize plus fixed margins, scaled
 * for DPI, and it is recomputed after Applied and after DPI changes. OK is enabled only while the
 * selector reports CanEdit.
 */
using System.Drawing;
using System.Windows.Forms;
internal sealed class OptionsDialog : MainForm6 {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.PictureBox logoPictureBox;
    private TextLabel descriptionLabel;
    private TextLabel titleLabel;
    private ActionButton cancelButton;
    private ActionButton okButton;
    private SeparatorLine separatorLine;
    private HelpLinkLabel helpLinkLabel;
    private SettingsSelector hd;
    /// <summary>
    /// This size goes to the base constructor before the selector exists; LayoutSelector later
    /// replaces MinimumSize.
    /// </summary>
    private static readonly System.Drawing.Size InitialMinimumSize = new System.Drawing.Size(480, 280);
    public ConditionBase ViewModel {
        get {
            return this.hd.Owner;
        }
    }
    /// <summary>
    /// The order matters: InitializeSelector writes to the designer-created labels and picture box,
    /// and WireEvents subscribes to hd, which is created in InitializeSelector.
    /// </summary>
    public OptionsDialog() : base(InitialMinimumSize) {
        this.InitializeComponent();
        this.InitializeSelector();
        this.WireEvents();
    }
    private void InitializeSelector() {
        this.Controls.Add(hd = new SettingsSelector {
            Location = new System.Drawing.Point(13, 97), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right, ItemList = new PanelBase[] {new InfoPanel(), new OptionsPanel(), new SettingsEditor()}, Owner = new EmptyCondition()
        });
        this.logoPictureBox.Image = IconSets3.ListIconSet[0];
        this.descriptionLabel.Text = ResourceStrings.GetString(13738);
        // This overrides the designer title text and uses one string for both the window caption
        // and the title label.
        this.titleLabel.Text = this.Text = ResourceStrings.GetString(15442);
        this.okButton.Text = ResourceStrings.GetString(15400);
        this.LayoutSelector(true, ControlDpi.Of(this));
    }
    private void WireEvents() {
        // Passing initial=true resets the form to its new minimum size, discarding any size the
        // user set earlier.
        hd.Applied += (_0_, _1_) => this.LayoutSelector(true, ControlDpi.Of(this));
        HookKeyDown(hd);
        hd.Committed += (_0_, _1_) => DefaultButton.PerformClick();
        hd.Changed += (_0_, _1_) => OnInputChanged();
        this.okButton.Click += (_0_, _1_) => this.CloseWithResult(DialogResult.OK);
        this.cancelButton.Click += (_0_, _1_) => this.CloseWithResult(DialogResult.Cancel);
        this.helpLinkLabel.Click += (_0_, _1_) => this.ShowHelpTopic(Endpoints.MailLinks.Outbox);
    }
    protected override void ApplyDpiScaling(int dpi) {
        base.ApplyDpiScaling(dpi);
        // hd is null while scaling runs before InitializeSelector, and an empty MinimumSize gives
        // nothing to lay out.
        if (hd != null && !hd.MinimumSize.IsEmpty) {
            this.LayoutSelector(false, dpi);
        }
    }
    private void LayoutSelector(bool initial, int dpi) {
        System.Drawing.Size scaledSize = new System.Drawing.Size(DpiScaling.ScaleValue(this.hd.MinimumSize.Width, dpi), DpiScaling.ScaleValue(this.hd.MinimumSize.Height, dpi));
        // Right anchoring is dropped during the resize so that growing the form does not stretch
        // the selector; the anchor is restored at the end.
        this.hd.Anchor = AnchorStyles.Top | AnchorStyles.Left;
        // Margins are in 96-dpi units before scaling; for example, a 400×150 selector gives a
        // 452×347 minimum.
        MinimumSize = new System.Drawing.Size(scaledSize.Width + DpiScaling.ScaleValue(52, dpi), scaledSize.Height + DpiScaling.ScaleValue(197, dpi));
        if (initial) {
            // On a DPI change the form keeps its current size, but the new MinimumSize still
            // bounds it.
            this.Size = this.MinimumSize;
        }
        System.Drawing.Point location = new System.Drawing.Point(DpiScaling.ScaleValue(13, dpi), DpiScaling.ScaleValue(97, dpi));
        // The width fills the client area less 13 units on each side; the height stays at the
        // scaled minimum.
        this.hd.Bounds = new System.Drawing.Rectangle(location, new System.Drawing.Size(ClientSize.Width - DpiScaling.ScaleValue(26, dpi), scaledSize.Height));
        this.hd.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
    }
    protected override System.Windows.Forms.Button DefaultButton {
        get {
            return this.okButton;
        }
    }
    protected override System.Windows.Forms.PictureBox LogoBox {
        get {
            return this.logoPictureBox;
        }
    }
    protected override System.Drawing.Image[] ButtonImages {
        get {
            return IconSets3.ListIconSet;
        }
    }
    protected override void OnInputChanged() {
        this.okButton.Enabled = this.hd.CanEdit;
    }
    protected override void Dispose(bool disposing) {
        if (disposing) {
            // The null check is needed because InitializeComponent never assigns components.
            components?.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent() {
        this.logoPictureBox = new System.Windows.Forms.PictureBox();
        this.descriptionLabel = new TextLabel();
        this.titleLabel = new TextLabel();
        this.cancelButton = new ActionButton();
        this.okButton = new ActionButton();
        this.separatorLine = new SeparatorLine();
        this.helpLinkLabel = new HelpLinkLabel();
        ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
        this.SuspendLayout();
        // 
        // logoPictureBox
        // 
        this.logoPictureBox.Location = new System.Drawing.Point(16, 15);
        this.logoPictureBox.Margin = new System.Windows.Forms.Padding(4);
        this.logoPictureBox.Name = ResourceStrings.GetString(11844);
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
        this.descriptionLabel.Name = ResourceStrings.GetString(11860);
        this.descriptionLabel.Size = new System.Drawing.Size(163, 16);
        this.descriptionLabel.TabIndex = 4;
        this.descriptionLabel.Text = ResourceStrings.GetString(10254);
        // 
        // titleLabel
        // 
        this.titleLabel.AutoSize = true;
        this.titleLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(12117), 10.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.titleLabel.Location = new System.Drawing.Point(79, 15);
        this.titleLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.titleLabel.Name = ResourceStrings.GetString(11809);
        this.titleLabel.Size = new System.Drawing.Size(187, 16);
        this.titleLabel.TabIndex = 14;
        this.titleLabel.Text = ResourceStrings.GetString(11924);
        // 
        // cancelButton
        // 
        this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.cancelButton.IconIndex = 2;
        this.cancelButton.Location = new System.Drawing.Point(371, 232);
        this.cancelButton.Margin = new System.Windows.Forms.Padding(4);
        this.cancelButton.Name = ResourceStrings.GetString(10445);
        this.cancelButton.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
        this.cancelButton.Size = new System.Drawing.Size(100, 36);
        this.cancelButton.TabIndex = 8;
        this.cancelButton.Text = ResourceStrings.GetString(11832);
        this.cancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.cancelButton.UseVisualStyleBackColor = true;
        // 
        // okButton
        // 
        this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.okButton.AutoSize = true;
        this.okButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.okButton.IconIndex = 1;
        this.okButton.Location = new System.Drawing.Point(247, 232);
        this.okButton.Margin = new System.Windows.Forms.Padding(4);
        this.okButton.MinimumSize = new System.Drawing.Size(100, 36);
        this.okButton.Name = ResourceStrings.GetString(9118);
        this.okButton.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
        this.okButton.Size = new System.Drawing.Size(116, 36);
        this.okButton.TabIndex = 7;
        this.okButton.Text = ResourceStrings.GetString(9125);
        this.okButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.okButton.UseVisualStyleBackColor = true;
        // 
        // separatorLine
        // 
        this.separatorLine.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.separatorLine.Location = new System.Drawing.Point(16, 81);
        this.separatorLine.Name = ResourceStrings.GetString(11831);
        this.separatorLine.Size = new System.Drawing.Size(455, 2);
        this.separatorLine.TabIndex = 35;
        this.separatorLine.TabStop = false;
        // 
        // helpLinkLabel
        // 
        this.helpLinkLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.helpLinkLabel.AutoSize = true;
        this.helpLinkLabel.Location = new System.Drawing.Point(399, 9);
        this.helpLinkLabel.Name = ResourceStrings.GetString(11915);
        this.helpLinkLabel.Size = new System.Drawing.Size(73, 16);
        this.helpLinkLabel.TabIndex = 9;
        this.helpLinkLabel.TabStop = true;
        this.helpLinkLabel.Text = ResourceStrings.GetString(12096);
        // 
        // OptionsDialog
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.Controls.Add(this.helpLinkLabel);
        this.Controls.Add(this.separatorLine);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.titleLabel);
        this.Controls.Add(this.descriptionLabel);
        this.Controls.Add(this.logoPictureBox);
        this.Font = new System.Drawing.Font(ResourceStrings.GetString(12117), 9.75F);
        this.Margin = new System.Windows.Forms.Padding(4);
        this.Name = ResourceStrings.GetString(15476);
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = ResourceStrings.GetString(15460);
        ClientSize = new System.Drawing.Size(484, 281);
        ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
