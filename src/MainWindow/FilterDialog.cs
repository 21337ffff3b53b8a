// FilterDialog: asks again for the password of an encrypted download after a wrong one (DelegatingResolver.FallbackResolve).
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed class FilterDialog : MainForm6
{
    private static readonly Size baseSize = new Size(460, 190);

    private System.ComponentModel.IContainer components = null;
    private TextLabel messageLabel;
    private TextBox passwordTextBox;
    private CheckBox keepOpenCheckBox;
    private ActionButton okButton;
    private ActionButton rawButton;
    private ActionButton skipButton;

    // The answer: Name = use the password typed in, Modified = keep the file encrypted, Created = skip it.
    public SortField Selection = SortField.None;

    // text: the file whose password was wrong.
    public FilterDialog(string text)
        : base(baseSize)
    {
        this.InitializeComponent();
        this.messageLabel.Text = text;
        this.okButton.Click += new EventHandler(this.OnOkClick);
        this.rawButton.Click += new EventHandler(this.OnRawClick);
        this.skipButton.Click += new EventHandler(this.OnSkipClick);
        this.passwordTextBox.TextChanged += new EventHandler(this.OnPasswordChanged);
        this.OnPasswordChanged(this, EventArgs.Empty);
    }

    // Use the answer for the rest of the files of the download.
    public bool KeepOpen => this.keepOpenCheckBox.Checked;

    public string InputText
    {
        get { return this.passwordTextBox.Text; }
        set { this.passwordTextBox.Text = value; }
    }

    protected override Size BaseMinimumSize => baseSize;

    protected override Button DefaultButton => this.okButton;

    private void OnPasswordChanged(object sender, EventArgs e)
    {
        this.okButton.Enabled = !string.IsNullOrEmpty(this.passwordTextBox.Text);
    }

    private void OnOkClick(object sender, EventArgs e)
    {
        this.Selection = SortField.Name;
        this.CloseWithResult(DialogResult.OK);
    }

    private void OnRawClick(object sender, EventArgs e)
    {
        this.Selection = SortField.Modified;
        this.CloseWithResult(DialogResult.OK);
    }

    private void OnSkipClick(object sender, EventArgs e)
    {
        this.Selection = SortField.Created;
        this.CloseWithResult(DialogResult.Cancel);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.messageLabel = new TextLabel();
        this.passwordTextBox = new TextBox();
        this.keepOpenCheckBox = new CheckBox();
        this.okButton = new ActionButton();
        this.rawButton = new ActionButton();
        this.skipButton = new ActionButton();
        this.SuspendLayout();
        this.messageLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.messageLabel.Location = new Point(16, 12);
        this.messageLabel.Name = "messageLabel";
        this.messageLabel.Size = new Size(428, 36);
        this.passwordTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.passwordTextBox.Location = new Point(16, 54);
        this.passwordTextBox.Name = "passwordTextBox";
        this.passwordTextBox.Size = new Size(428, 24);
        this.passwordTextBox.TabIndex = 0;
        this.passwordTextBox.UseSystemPasswordChar = true;
        this.keepOpenCheckBox.AutoSize = true;
        this.keepOpenCheckBox.Location = new Point(16, 88);
        this.keepOpenCheckBox.Name = "keepOpenCheckBox";
        this.keepOpenCheckBox.TabIndex = 1;
        this.keepOpenCheckBox.Text = ResourceStrings.GetString(53814);
        this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.okButton.Location = new Point(104, 140);
        this.okButton.Name = "okButton";
        this.okButton.Size = new Size(84, 30);
        this.okButton.TabIndex = 2;
        this.okButton.Text = ResourceStrings.GetString(51423);
        this.rawButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.rawButton.Location = new Point(196, 140);
        this.rawButton.Name = "rawButton";
        this.rawButton.Size = new Size(152, 30);
        this.rawButton.TabIndex = 3;
        this.rawButton.Text = "Download &Without Decrypting";
        this.skipButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.skipButton.DialogResult = DialogResult.Cancel;
        this.skipButton.Location = new Point(360, 140);
        this.skipButton.Name = "skipButton";
        this.skipButton.Size = new Size(84, 30);
        this.skipButton.TabIndex = 4;
        this.skipButton.Text = ResourceStrings.GetString(51753);
        this.AutoScaleDimensions = new SizeF(96F, 96F);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.CancelButton = this.skipButton;
        this.ClientSize = baseSize;
        this.Controls.Add(this.messageLabel);
        this.Controls.Add(this.passwordTextBox);
        this.Controls.Add(this.keepOpenCheckBox);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.rawButton);
        this.Controls.Add(this.skipButton);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.Name = "FilterDialog";
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = Messages.ProductName;
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
