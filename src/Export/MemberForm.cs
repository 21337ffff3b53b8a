// MemberForm: asks to confirm an action on one bucket or folder of the account (ExportCommands.ConfirmAndEditMember): OK = go ahead.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class MemberForm : MainForm6
{
	private static readonly Size baseSize = new Size(475, 185);

	private IContainer components;

	private TextLabel promptLabel;

	private ActionButton okButton;

	private ActionButton cancelButton;

	public MemberForm(NameValueEntry item)
		: base(MemberForm.baseSize)
	{
		this.InitializeComponent();
		this.promptLabel.Text = item.FullText + ResourceStrings.GetString(124440);
		this.okButton.Click += new EventHandler(this.OnOkClick);
		this.cancelButton.Click += new EventHandler(this.OnCancelClick);
	}

	protected override Button DefaultButton {
		get {
			return this.okButton;
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void OnOkClick(object sender, EventArgs e)
	{
		this.CloseWithResult(DialogResult.OK);
	}

	private void OnCancelClick(object sender, EventArgs e)
	{
		this.CloseWithResult(DialogResult.Cancel);
	}

	private void InitializeComponent()
	{
		this.promptLabel = new TextLabel();
		this.okButton = new ActionButton();
		this.cancelButton = new ActionButton();
		base.SuspendLayout();
		this.promptLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		this.promptLabel.Location = new Point(13, 16);
		this.promptLabel.Margin = new Padding(4, 0, 4, 0);
		this.promptLabel.Name = "promptLabel";
		this.promptLabel.Size = new Size(433, 80);
		this.promptLabel.TabIndex = 0;
		this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.okButton.Location = new Point(226, 104);
		this.okButton.Margin = new Padding(4);
		this.okButton.Name = "okButton";
		this.okButton.Size = new Size(106, 30);
		this.okButton.TabIndex = 1;
		this.okButton.Text = "OK";
		this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.cancelButton.DialogResult = DialogResult.Cancel;
		this.cancelButton.Location = new Point(340, 104);
		this.cancelButton.Margin = new Padding(4);
		this.cancelButton.Name = "cancelButton";
		this.cancelButton.Size = new Size(106, 30);
		this.cancelButton.TabIndex = 2;
		this.cancelButton.Text = ResourceStrings.GetString(25);
		this.AutoScaleDimensions = new SizeF(96f, 96f);
		this.AutoScaleMode = AutoScaleMode.Dpi;
		base.CancelButton = this.cancelButton;
		base.ClientSize = new Size(459, 146);
		this.Controls.Add(this.cancelButton);
		this.Controls.Add(this.okButton);
		this.Controls.Add(this.promptLabel);
		this.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 204);
		this.Margin = new Padding(4);
		base.MaximizeBox = false;
		base.MinimizeBox = false;
		this.Name = "MemberForm";
		base.StartPosition = FormStartPosition.CenterParent;
		this.Text = ResourceStrings.GetString(124528);
		base.ResumeLayout(false);
	}
}
