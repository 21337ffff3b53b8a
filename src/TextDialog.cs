/*
 * Shows a block of text in a resizable dialog that cannot be edited and does not wrap, with OK and
 * Cancel buttons and a help link, and closes with the matching DialogResult. The constructor
 * builds the controls, loads the icon and text, wires the handlers, then applies theme and dark
 * mode, ignoring any exception from theming so the dialog still opens. Whenever the handle is
 * created or the DPI changes, fonts, minimum size and the logo image are rescaled for the current
 * DPI.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using cylelin.ui.Properties;

sealed class TextDialog : Form
{
    private IContainer components;
    private PictureBox logoBox;
    private TextLabel titleLabel;
    private TextBox textBox;
    private ActionButton okButton;
    private ActionButton cancelButton;
    private TextLabel infoLabel;
    private TextLabel detailsLabel;
    private TextLabel hintLabel;
    private TextLabel noteLabel;
    private HelpLinkLabel helpLink;

    public TextDialog(string text)
    {
        // InitializeComponent must run first so textBox and the buttons exist before LoadText and
        // HookEvents use them.
        this.InitializeComponent(); this.LoadText(text); this.HookEvents();
        try
        {
            MainForm6.ApplyThemeToForm(this); MainForm6.ApplyDarkModeIfActive(this);
        }
        catch
        {
        }
    }

    private void LoadText(string text)
    {
        Icon = Resources.ResourceIcon; textBox.Text = text;
    }

    private void HookEvents()
    {
        this.helpLink.Click += new EventHandler(this.OnHelpClicked);
        okButton.Click += new EventHandler(this.OnOkClicked);
        cancelButton.Click += new EventHandler(this.OnCancelClicked);
    }

    private void CloseWithResult(DialogResult result)
    {
        // Setting DialogResult before Close lets the code that opened the dialog read which button
        // was pressed.
        DialogResult = result;
        Close();
    }

    /// <summary>
    /// Base minimum size at 96 DPI; once the handle exists, ApplyDpi replaces the smaller 710 by
    /// 400 minimum set in InitializeComponent with a scaled copy of this one.
    /// </summary>
    private static readonly Size MinimumDialogSize = new Size(710, 600);
    private static readonly Image[] LogoImages = new Image[] { Resources.wt, Resources.wu, Resources.wv, Resources.ww, Resources.wx, Resources.wq, Resources.wr, Resources.ws };

    protected override void OnHandleCreated(EventArgs e)
    {
        // Scaling waits until the handle exists so ControlDpi can read the DPI of the monitor that
        // shows the form.
        base.OnHandleCreated(e); this.ApplyDpi(ControlDpi.Of(this));
    }

    protected override void OnDpiChangedAfterParent(EventArgs e)
    {
        // Runs again when the form moves to a monitor with another DPI, so fonts, minimum size and
        // logo follow the new scale.
        base.OnDpiChangedAfterParent(e); this.ApplyDpi(ControlDpi.Of(this));
    }

    private void ApplyDpi(int dpi)
    {
        DpiScaling.ScaleFontsRecursive(this); MinimumSize = new Size(DpiScaling.ScaleValue(MinimumDialogSize.Width, dpi), DpiScaling.ScaleValue(MinimumDialogSize.Height, dpi)); DpiScaling.SetPictureBoxImage(logoBox, 48, dpi, LogoImages);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
            if (components != null)
                components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        logoBox = new PictureBox(); titleLabel = new TextLabel(); textBox = new TextBox(); okButton = new ActionButton(); cancelButton = new ActionButton(); infoLabel = new TextLabel(); this.detailsLabel = new TextLabel(); this.hintLabel = new TextLabel(); this.noteLabel = new TextLabel(); this.helpLink = new HelpLinkLabel(); ((ISupportInitialize)logoBox).BeginInit();this.SuspendLayout(); logoBox.Image = Resources.wt; logoBox.Location = new Point(16, 16); logoBox.Margin = new Padding(4); logoBox.Name = ResourceStrings.GetString(78098); logoBox.Size = new Size(48, 48); logoBox.SizeMode = PictureBoxSizeMode.AutoSize; logoBox.TabIndex = 0; logoBox.TabStop = false; titleLabel.AutoSize = true; titleLabel.Font = new Font(ResourceStrings.GetString(75720), 10.75F, FontStyle.Bold, GraphicsUnit.Point, (byte)204); titleLabel.Location = new Point(79, 16); titleLabel.Margin = new Padding(5, 0, 5, 0); titleLabel.Name = ResourceStrings.GetString(75747); titleLabel.Size = new Size(208, 16); titleLabel.TabIndex = 16; titleLabel.Text = ResourceStrings.GetString(75449); textBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right; textBox.Font = new Font(ResourceStrings.GetString(75468), 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0); textBox.Location = new Point(16, 103); textBox.Margin = new Padding(4); textBox.Multiline = true; textBox.Name = ResourceStrings.GetString(75513); textBox.ReadOnly = true; textBox.ScrollBars = ScrollBars.Both; textBox.Size = new Size(670, 393); textBox.TabIndex = 17; textBox.WordWrap = false; okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right; okButton.IconIndex = 1; okButton.Location = new Point(478, 513); okButton.Margin = new Padding(4); okButton.Name = ResourceStrings.GetString(75028); okButton.Size = new Size(100, 36); okButton.TabIndex = 18; okButton.Text = ResourceStrings.GetString(75725); okButton.TextImageRelation = TextImageRelation.ImageBeforeText; okButton.UseVisualStyleBackColor = true; cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right; cancelButton.IconIndex = 2; cancelButton.Location = new Point(586, 513); cancelButton.Margin = new Padding(4); cancelButton.Name = ResourceStrings.GetString(75607); cancelButton.Size = new Size(100, 36); cancelButton.TabIndex = 19; cancelButton.Text = ResourceStrings.GetString(75557); cancelButton.TextImageRelation = TextImageRelation.ImageBeforeText; cancelButton.UseVisualStyleBackColor = true; this.infoLabel.AutoSize = true; this.infoLabel.Location = new Point(79, 48); this.infoLabel.Margin = new Padding(5, 0, 5, 0); this.infoLabel.Name = ResourceStrings.GetString(75168); this.infoLabel.Size = new Size(449, 16); this.infoLabel.TabIndex = 15; this.infoLabel.Text = ResourceStrings.GetString(75309); this.detailsLabel.AutoSize = true; this.detailsLabel.Font = new Font(ResourceStrings.GetString(75720), 9.75F); this.detailsLabel.Location = new Point(79, 74); this.detailsLabel.Margin = new Padding(5, 0, 5, 0); this.detailsLabel.Name = ResourceStrings.GetString(75278); this.detailsLabel.Size = new Size(611, 16); this.detailsLabel.TabIndex = 23; this.detailsLabel.Text = ResourceStrings.GetString(75538); this.hintLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left; this.hintLabel.AutoSize = true; this.hintLabel.Font = new Font(ResourceStrings.GetString(75720), 9.75F);
        this.hintLabel.Location = new Point(13, 510); this.hintLabel.Margin = new Padding(5, 0, 5, 0); this.hintLabel.Name = ResourceStrings.GetString(75566); this.hintLabel.Size = new Size(197, 16); this.hintLabel.TabIndex = 24; this.hintLabel.Text = ResourceStrings.GetString(75736); this.noteLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left; this.noteLabel.AutoSize = true; this.noteLabel.Font = new Font(ResourceStrings.GetString(75720), 9.75F); this.noteLabel.Location = new Point(79, 534); this.noteLabel.Margin = new Padding(5, 0, 5, 0); this.noteLabel.Name = ResourceStrings.GetString(75504); this.noteLabel.Size = new Size(319, 16); this.noteLabel.TabIndex = 25; this.noteLabel.Text = ResourceStrings.GetString(75047);this.helpLink.Anchor = AnchorStyles.Bottom | AnchorStyles.Left; this.helpLink.AutoSize = true; this.helpLink.Location = new Point(13, 534); this.helpLink.Name = ResourceStrings.GetString(75034);this.helpLink.Size = new Size(67, 16); this.helpLink.TabIndex = 26;
        this.helpLink.TabStop = true; this.helpLink.Text = ResourceStrings.GetString(75595); AutoScaleDimensions = new SizeF(96F, 96F); AutoScaleMode = AutoScaleMode.Dpi; ClientSize = new Size(703, 562); Controls.Add(this.helpLink); Controls.Add(this.noteLabel); Controls.Add(this.hintLabel); Controls.Add(this.detailsLabel); Controls.Add(okButton); Controls.Add(cancelButton); Controls.Add(textBox); Controls.Add(titleLabel); Controls.Add(this.infoLabel); Controls.Add(logoBox); Font = new Font(ResourceStrings.GetString(75720), 9.75F); Margin = new Padding(4); MinimumSize = new Size(710, 400); Name = ResourceStrings.GetString(75130); StartPosition = FormStartPosition.CenterScreen; Text = ResourceStrings.GetString(72117); ((ISupportInitialize)logoBox).EndInit();ResumeLayout(false);PerformLayout();
    }

    private void OnHelpClicked(object sender, EventArgs e)
    {
        Help.ShowHelp(this, Endpoints.SearchLinks.Query);
    }
    private void OnOkClicked(object sender, EventArgs e) => CloseWithResult(DialogResult.OK);
    private void OnCancelClicked(object sender, EventArgs e) => CloseWithResult(DialogResult.Cancel);
}
