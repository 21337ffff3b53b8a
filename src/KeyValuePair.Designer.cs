using System;
using System.Drawing;
using System.Windows.Forms;
using Resources = cylelin.ui.Properties.Resources;

internal sealed partial class KeyValuePair
{
    private System.ComponentModel.IContainer components;
    private PictureBox pbIcon;
    private TextLabel lbValue;
    private TextLabel lbCaption;
    private ActionButton btCancel;
    private ActionButton btOK;
    private SeparatorLine sepLine;
    private AutoCompletePathSelector txtKey;
    private TextLabel txtKeyLabel;
    private HintLabel txtKeyError;
    private HelpLinkLabel lnkHelp;
    private AutoCompletePathSelector txtValue;
    private TextLabel txtValueLabel;
    private HintLabel txtValueError;
    private HintLabel lbError;
    private CheckBox ckError;
    private EntryEditor panel1;

    protected override Button DefaultButton { get { return this.btOK; } }

    protected override PictureBox LogoBox { get { return this.pbIcon; } }

    protected override Image[] ButtonImages { get { return this.images; } }

    protected override Size BaseMinimumSize { get { return DefaultSize; } }

    private static readonly Size DefaultSize = new Size(695, 615);

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (this.components != null)
            {
                this.components.Dispose();
            }
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        var header = new RequestHeader();
        this.pbIcon = new PictureBox();
        this.lbValue = new TextLabel();
        this.lbCaption = new TextLabel();
        this.btCancel = new ActionButton();
        this.btOK = new ActionButton();
        this.sepLine = new SeparatorLine();
        this.txtKey = new AutoCompletePathSelector();
        this.txtKeyLabel = new TextLabel();
        this.txtKeyError = new HintLabel();
        this.lnkHelp = new HelpLinkLabel();
        this.txtValue = new AutoCompletePathSelector();
        this.txtValueLabel = new TextLabel();
        this.txtValueError = new HintLabel();
        this.lbError = new HintLabel();
        this.ckError = new CheckBox();
        this.panel1 = new EntryEditor();
        ((System.ComponentModel.ISupportInitialize)(this.pbIcon)).BeginInit();
        this.SuspendLayout();
        this.pbIcon.Image = Resources.Bitmap047;
        this.pbIcon.Location = new Point(16, 15);
        this.pbIcon.Margin = new Padding(4);
        this.pbIcon.Name = ResourceStrings.GetString(82255);
        this.pbIcon.Size = new Size(48, 48);
        this.pbIcon.SizeMode = PictureBoxSizeMode.AutoSize;
        this.pbIcon.TabIndex = 0;
        this.pbIcon.TabStop = false;
        this.lbValue.AutoSize = true;
        this.lbValue.Location = new Point(79, 47);
        this.lbValue.Margin = new Padding(4, 0, 4, 0);
        this.lbValue.Name = ResourceStrings.GetString(75325);
        this.lbValue.Size = new Size(162, 16);
        this.lbValue.TabIndex = 4;
        this.lbValue.Text = ResourceStrings.GetString(75496);
        this.lbCaption.AutoSize = true;
        this.lbCaption.Font = new Font(ResourceStrings.GetString(79778), 10.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
        this.lbCaption.Location = new Point(79, 15);
        this.lbCaption.Margin = new Padding(4, 0, 4, 0);
        this.lbCaption.Name = ResourceStrings.GetString(82213);
        this.lbCaption.Size = new Size(186, 16);
        this.lbCaption.TabIndex = 14;
        this.lbCaption.Text = ResourceStrings.GetString(82216);
        this.btCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.btCancel.IconIndex = 2;
        this.btCancel.Location = new Point(573, 517);
        this.btCancel.Margin = new Padding(4);
        this.btCancel.Name = ResourceStrings.GetString(80191);
        this.btCancel.Padding = new Padding(5, 0, 0, 0);
        this.btCancel.Size = new Size(100, 36);
        this.btCancel.TabIndex = 5;
        this.btCancel.Text = ResourceStrings.GetString(74931);
        this.btCancel.TextImageRelation = TextImageRelation.ImageBeforeText;
        this.btCancel.UseVisualStyleBackColor = true;
        this.btOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.btOK.AutoSize = true;
        this.btOK.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.btOK.Enabled = false;
        this.btOK.IconIndex = 1;
        this.btOK.Location = new Point(450, 517);
        this.btOK.Margin = new Padding(4);
        this.btOK.MinimumSize = new Size(100, 36);
        this.btOK.Name = ResourceStrings.GetString(74940);
        this.btOK.Padding = new Padding(5, 0, 5, 0);
        this.btOK.Size = new Size(115, 36);
        this.btOK.TabIndex = 4;
        this.btOK.Text = ResourceStrings.GetString(82100);
        this.btOK.TextImageRelation = TextImageRelation.ImageBeforeText;
        this.btOK.UseVisualStyleBackColor = true;
        this.sepLine.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.sepLine.Location = new Point(16, 81);
        this.sepLine.Name = ResourceStrings.GetString(82160);
        this.sepLine.Size = new Size(657, 2);
        this.sepLine.TabIndex = 35;
        this.sepLine.TabStop = false;
        this.txtKey.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.txtKey.PathBox = null;
        this.txtKey.Location = new Point(33, 123);
        this.txtKey.Name = ResourceStrings.GetString(79805);
        this.txtKey.Size = new Size(639, 22);
        this.txtKey.TabIndex = 0;
        this.txtKeyLabel.AutoSize = true;
        this.txtKeyLabel.Location = new Point(13, 97);
        this.txtKeyLabel.Name = ResourceStrings.GetString(74803);
        this.txtKeyLabel.Size = new Size(139, 16);
        this.txtKeyLabel.TabIndex = 53;
        this.txtKeyLabel.Text = ResourceStrings.GetString(75189);
        this.txtKeyError.AutoSize = true;
        this.txtKeyError.ForeColor = SystemColors.ControlDarkDark;
        this.txtKeyError.Location = new Point(30, 153);
        this.txtKeyError.Name = ResourceStrings.GetString(75091);
        this.txtKeyError.Size = new Size(595, 16);
        this.txtKeyError.TabIndex = 52;
        this.txtKeyError.Text = ResourceStrings.GetString(75611);
        this.lnkHelp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.lnkHelp.AutoSize = true;
        this.lnkHelp.Location = new Point(601, 9);
        this.lnkHelp.Name = ResourceStrings.GetString(75484);
        this.lnkHelp.Size = new Size(72, 16);
        this.lnkHelp.TabIndex = 6;
        this.lnkHelp.TabStop = true;
        this.lnkHelp.Text = ResourceStrings.GetString(74904);
        this.txtValue.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.txtValue.PathBox = null;
        this.txtValue.Location = new Point(33, 213);
        this.txtValue.Name = ResourceStrings.GetString(74892);
        this.txtValue.Size = new Size(639, 22);
        this.txtValue.TabIndex = 1;
        this.txtValueLabel.AutoSize = true;
        this.txtValueLabel.Location = new Point(13, 187);
        this.txtValueLabel.Name = ResourceStrings.GetString(82548);
        this.txtValueLabel.Size = new Size(166, 16);
        this.txtValueLabel.TabIndex = 72;
        this.txtValueLabel.Text = ResourceStrings.GetString(82386);
        this.txtValueError.AutoSize = true;
        this.txtValueError.ForeColor = SystemColors.ControlDarkDark;
        this.txtValueError.Location = new Point(30, 243);
        this.txtValueError.Name = ResourceStrings.GetString(80433);
        this.txtValueError.Size = new Size(643, 16);
        this.txtValueError.TabIndex = 71;
        this.txtValueError.Text = ResourceStrings.GetString(80501);
        this.lbError.AutoSize = true;
        this.lbError.ForeColor = SystemColors.ControlDarkDark;
        this.lbError.Location = new Point(9, 482);
        this.lbError.Name = ResourceStrings.GetString(74916);
        this.lbError.Size = new Size(564, 16);
        this.lbError.TabIndex = 74;
        this.lbError.Text = ResourceStrings.GetString(74963);
        this.ckError.AutoSize = true;
        this.ckError.Location = new Point(12, 457);
        this.ckError.Margin = new Padding(0);
        this.ckError.Name = ResourceStrings.GetString(75087);
        this.ckError.Size = new Size(77, 20);
        this.ckError.TabIndex = 3;
        this.ckError.Text = ResourceStrings.GetString(75122);
        this.ckError.BackColor = Color.Transparent;
        this.ckError.UseVisualStyleBackColor = true;
        this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.panel1.Font = new Font(ResourceStrings.GetString(79778), 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        header.Name = @"";
        header.Value = @"";
        this.panel1.EditorValue = header;
        this.panel1.Location = new Point(13, 277);
        this.panel1.MinimumSize = new Size(640, 165);
        this.panel1.Name = ResourceStrings.GetString(82067);
        this.panel1.Size = new Size(659, 165);
        this.panel1.TabIndex = 2;
        this.AutoScaleDimensions = new SizeF(96F, 96F);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.ClientSize = new Size(686, 566);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.lbError);
        this.Controls.Add(this.ckError);
        this.Controls.Add(this.txtValue);
        this.Controls.Add(this.txtValueLabel);
        this.Controls.Add(this.txtValueError);
        this.Controls.Add(this.lnkHelp);
        this.Controls.Add(this.txtKey);
        this.Controls.Add(this.txtKeyLabel);
        this.Controls.Add(this.txtKeyError);
        this.Controls.Add(this.sepLine);
        this.Controls.Add(this.btOK);
        this.Controls.Add(this.btCancel);
        this.Controls.Add(this.lbCaption);
        this.Controls.Add(this.lbValue);
        this.Controls.Add(this.pbIcon);
        this.Font = new Font(ResourceStrings.GetString(79778), 9.75F);
        this.Margin = new Padding(4);
        this.Name = ResourceStrings.GetString(79837);
        this.StartPosition = FormStartPosition.Manual;
        this.Text = ResourceStrings.GetString(74787);
        ((System.ComponentModel.ISupportInitialize)(this.pbIcon)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private void lnkHelpNew_Click(object sender, EventArgs e)
    {
        this.ShowHelpTopic(Endpoints.ImageLinks.Full);
    }

    private void lnkHelpEdit_Click(object sender, EventArgs e)
    {
        this.ShowHelpTopic(Endpoints.ImageLinks.Original);
    }

    private void txtKey_PathSelected(object sender, EventArgs e)
    {
        this.txtValue.Text += ResourceStrings.GetString(76699);
    }

    private void txtValue_PathSelected(object sender, EventArgs e)
    {
        this.txtValue.Text += ResourceStrings.GetString(76687);
    }

    private void btOK_Click(object sender, EventArgs e)
    {
        this.CloseWithResult(DialogResult.OK);
    }

    private void btCancel_Click(object sender, EventArgs e)
    {
        this.CloseWithResult(DialogResult.Cancel);
    }
}
