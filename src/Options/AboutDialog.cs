// AboutDialog: the program's name, version and licence state, opened from the licence key dialog (MainForm5).
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed class AboutDialog : MainForm6
{
    private static readonly Size baseSize = new Size(420, 190);

    private System.ComponentModel.IContainer components = null;
    private TextLabel productLabel;
    private TextLabel versionLabel;
    private TextLabel licenceLabel;
    private HelpLinkLabel homeLinkLabel;
    private ActionButton okButton;

    public AboutDialog()
        : base(baseSize)
    {
        this.InitializeComponent();
        this.productLabel.Text = Messages.ProductName;
        this.versionLabel.Text = Messages.Version;
        this.licenceLabel.Text = AppState.IsLicensed
            ? string.Format(ResourceText.LoadText(1), AppState.dtx.i)
            : ResourceText.LoadText(0);
        this.homeLinkLabel.Text = Endpoints.HomePage;
        this.homeLinkLabel.HelpTopic = Endpoints.HomePage;
        this.okButton.Click += this.OnOkClick;
    }

    protected override Size BaseMinimumSize => baseSize;

    protected override Button DefaultButton => this.okButton;

    private void OnOkClick(object sender, EventArgs e) => this.CloseWithResult(DialogResult.OK);

    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.productLabel = new TextLabel();
        this.versionLabel = new TextLabel();
        this.licenceLabel = new TextLabel();
        this.homeLinkLabel = new HelpLinkLabel();
        this.okButton = new ActionButton();
        this.SuspendLayout();
        //
        // productLabel
        //
        this.productLabel.AutoSize = true;
        this.productLabel.Font = new Font("Tahoma", 10.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
        this.productLabel.Location = new Point(16, 15);
        this.productLabel.Margin = new Padding(4, 0, 4, 0);
        this.productLabel.Name = "productLabel";
        this.productLabel.Size = new Size(100, 18);
        this.productLabel.TabIndex = 0;
        //
        // versionLabel
        //
        this.versionLabel.AutoSize = true;
        this.versionLabel.Location = new Point(16, 45);
        this.versionLabel.Margin = new Padding(4, 0, 4, 0);
        this.versionLabel.Name = "versionLabel";
        this.versionLabel.Size = new Size(60, 16);
        this.versionLabel.TabIndex = 1;
        //
        // licenceLabel
        //
        this.licenceLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
        this.licenceLabel.Location = new Point(16, 72);
        this.licenceLabel.Margin = new Padding(4, 0, 4, 0);
        this.licenceLabel.Name = "licenceLabel";
        this.licenceLabel.Size = new Size(388, 36);
        this.licenceLabel.TabIndex = 2;
        //
        // homeLinkLabel
        //
        this.homeLinkLabel.AutoSize = true;
        this.homeLinkLabel.Location = new Point(16, 120);
        this.homeLinkLabel.Margin = new Padding(4, 0, 4, 0);
        this.homeLinkLabel.Name = "homeLinkLabel";
        this.homeLinkLabel.Size = new Size(120, 16);
        this.homeLinkLabel.TabIndex = 3;
        //
        // okButton
        //
        this.okButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
        this.okButton.IconIndex = 1;
        this.okButton.Location = new Point(304, 142);
        this.okButton.Margin = new Padding(4);
        this.okButton.Name = "okButton";
        this.okButton.Size = new Size(100, 36);
        this.okButton.TabIndex = 4;
        this.okButton.Text = "OK";
        this.okButton.TextImageRelation = TextImageRelation.ImageBeforeText;
        this.okButton.UseVisualStyleBackColor = true;
        //
        // AboutDialog
        //
        this.AutoScaleDimensions = new SizeF(96F, 96F);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.ClientSize = new Size(420, 190);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.homeLinkLabel);
        this.Controls.Add(this.licenceLabel);
        this.Controls.Add(this.versionLabel);
        this.Controls.Add(this.productLabel);
        this.Font = new Font("Tahoma", 9.75F);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.Margin = new Padding(4);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "AboutDialog";
        this.ShowInTaskbar = false;
        this.Text = "About";
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
