// PromptDialog: asks for one line of text (a service's API key) with a title, a hint and a link to the service's page.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class PromptDialog : MainForm6
{
    private static readonly Size baseSize = new Size(460, 230);

    private readonly DialogContent content;
    private string inputText = string.Empty;

    private IContainer components;
    private PictureBox logoPictureBox;
    private TextLabel titleLabel;
    private TextLabel headerLabel;
    private SeparatorLine separatorLine;
    private TextLabel detailLabel;
    private TextBox inputTextBox;
    private HelpLinkLabel helpLinkLabel;
    private ActionButton okButton;
    private ActionButton cancelButton;

    public PromptDialog(DialogContent content)
        : base(baseSize)
    {
        this.content = content;
        InitializeComponent();
        Text = content.Caption;
        titleLabel.Text = content.Title;
        headerLabel.Text = content.Header;
        detailLabel.Text = content.Detail;
        helpLinkLabel.Text = content.Message;
        helpLinkLabel.Visible = !string.IsNullOrEmpty(content.ActionTarget);
        if (content.Images != null && content.Images.Length != 0)
        {
            logoPictureBox.Image = content.Images[0];
        }
        Shown += OnDialogShown;
        helpLinkLabel.Click += OnHelpLinkClick;
        okButton.Click += OnOkClick;
        cancelButton.Click += OnCancelClick;
    }

    // The text entered and confirmed with OK.
    public string InputText
    {
        get
        {
            return inputText;
        }
        set
        {
            inputText = value ?? string.Empty;
            inputTextBox.Text = inputText;
        }
    }

    protected override PictureBox LogoBox
    {
        get
        {
            return logoPictureBox;
        }
    }

    protected override Image[] ButtonImages
    {
        get
        {
            return content.Images;
        }
    }

    protected override Button DefaultButton
    {
        get
        {
            return okButton;
        }
    }

    private void OnDialogShown(object sender, EventArgs e)
    {
        inputTextBox.Text = inputText;
        inputTextBox.SelectAll();
        inputTextBox.Focus();
    }

    private void OnHelpLinkClick(object sender, EventArgs e)
    {
        ShowHelpTopic(content.ActionTarget);
    }

    private void OnOkClick(object sender, EventArgs e)
    {
        inputText = inputTextBox.Text.Trim();
        CloseWithResult(DialogResult.OK);
    }

    private void OnCancelClick(object sender, EventArgs e)
    {
        inputTextBox.Text = inputText;
        CloseWithResult(DialogResult.Cancel);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.logoPictureBox = new System.Windows.Forms.PictureBox();
        this.titleLabel = new TextLabel();
        this.headerLabel = new TextLabel();
        this.separatorLine = new SeparatorLine();
        this.detailLabel = new TextLabel();
        this.inputTextBox = new System.Windows.Forms.TextBox();
        this.helpLinkLabel = new HelpLinkLabel();
        this.okButton = new ActionButton();
        this.cancelButton = new ActionButton();
        ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
        this.SuspendLayout();
        //
        // logoPictureBox
        //
        this.logoPictureBox.Location = new System.Drawing.Point(16, 15);
        this.logoPictureBox.Name = "logoPictureBox";
        this.logoPictureBox.Size = new System.Drawing.Size(48, 48);
        this.logoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
        this.logoPictureBox.TabIndex = 0;
        this.logoPictureBox.TabStop = false;
        //
        // titleLabel
        //
        this.titleLabel.AutoSize = true;
        this.titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.titleLabel.Location = new System.Drawing.Point(79, 15);
        this.titleLabel.Name = "titleLabel";
        this.titleLabel.Size = new System.Drawing.Size(146, 18);
        this.titleLabel.TabIndex = 1;
        //
        // headerLabel
        //
        this.headerLabel.AutoSize = true;
        this.headerLabel.Location = new System.Drawing.Point(79, 47);
        this.headerLabel.Name = "headerLabel";
        this.headerLabel.Size = new System.Drawing.Size(295, 16);
        this.headerLabel.TabIndex = 2;
        //
        // separatorLine
        //
        this.separatorLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        this.separatorLine.Location = new System.Drawing.Point(16, 81);
        this.separatorLine.Name = "separatorLine";
        this.separatorLine.Size = new System.Drawing.Size(428, 2);
        this.separatorLine.TabIndex = 3;
        this.separatorLine.TabStop = false;
        //
        // detailLabel
        //
        this.detailLabel.AutoSize = true;
        this.detailLabel.Location = new System.Drawing.Point(13, 97);
        this.detailLabel.Name = "detailLabel";
        this.detailLabel.Size = new System.Drawing.Size(60, 16);
        this.detailLabel.TabIndex = 4;
        //
        // inputTextBox
        //
        this.inputTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        this.inputTextBox.Location = new System.Drawing.Point(16, 117);
        this.inputTextBox.Name = "inputTextBox";
        this.inputTextBox.Size = new System.Drawing.Size(428, 22);
        this.inputTextBox.TabIndex = 5;
        //
        // helpLinkLabel
        //
        this.helpLinkLabel.AutoSize = true;
        this.helpLinkLabel.Location = new System.Drawing.Point(13, 151);
        this.helpLinkLabel.Name = "helpLinkLabel";
        this.helpLinkLabel.Size = new System.Drawing.Size(100, 16);
        this.helpLinkLabel.TabIndex = 6;
        this.helpLinkLabel.TabStop = true;
        //
        // okButton
        //
        this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.okButton.IconIndex = 1;
        this.okButton.Location = new System.Drawing.Point(238, 185);
        this.okButton.Name = "okButton";
        this.okButton.Size = new System.Drawing.Size(100, 32);
        this.okButton.TabIndex = 7;
        this.okButton.Text = "OK";
        this.okButton.UseVisualStyleBackColor = true;
        //
        // cancelButton
        //
        this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.cancelButton.IconIndex = 2;
        this.cancelButton.Location = new System.Drawing.Point(344, 185);
        this.cancelButton.Name = "cancelButton";
        this.cancelButton.Size = new System.Drawing.Size(100, 32);
        this.cancelButton.TabIndex = 8;
        this.cancelButton.Text = "Cancel";
        this.cancelButton.UseVisualStyleBackColor = true;
        //
        // PromptDialog
        //
        this.AcceptButton = this.okButton;
        this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.cancelButton;
        this.ClientSize = new System.Drawing.Size(460, 230);
        this.Controls.Add(this.logoPictureBox);
        this.Controls.Add(this.titleLabel);
        this.Controls.Add(this.headerLabel);
        this.Controls.Add(this.separatorLine);
        this.Controls.Add(this.detailLabel);
        this.Controls.Add(this.inputTextBox);
        this.Controls.Add(this.helpLinkLabel);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.cancelButton);
        this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "PromptDialog";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
