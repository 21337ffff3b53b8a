using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class NumberInputDialog : MainForm6
{
	private static readonly Size baseSize = new Size(475, 185);

	private IContainer components;

	private ActionButton cancelButton;

	private ActionButton okButton;

	private TextLabel errorLabel;

	private TextLabel promptLabel;

	private NumericUpDown valueInput;

	public string Prompt {
		set {
			this.promptLabel.Text = value;
		}
	}

	public decimal Value {
		get {
			return this.valueInput.Value;
		}
		set {
			this.valueInput.Value = value;
		}
	}

	public decimal Minimum {
		set {
			this.valueInput.Minimum = value;
		}
	}

	public NumberInputDialog()
		: base(NumberInputDialog.baseSize)
	{
		this.InitializeComponent();
		this.UpdateOkButton();
		this.WireEvents();
	}

	private void UpdateOkButton()
	{
		this.OnInputChanged();
	}

	private void WireEvents()
	{
		this.Shown += new EventHandler(this.OnShown);
		this.cancelButton.Click += new EventHandler(this.OnCancelClick);
		this.okButton.Click += new EventHandler(this.OnOkClick);
		this.valueInput.KeyPress += new KeyPressEventHandler(this.OnValueKeyPress);
	}

	protected override Button DefaultButton {
		get {
			return this.okButton;
		}
	}

	protected override void ApplyDpiScaling(int dpi)
	{
		this.MinimumSize = new Size(DpiScaling.ScaleValue(NumberInputDialog.baseSize.Width, dpi), DpiScaling.ScaleValue(NumberInputDialog.baseSize.Height, dpi));
	}

	protected override void OnInputChanged()
	{
		this.okButton.Enabled = !string.IsNullOrEmpty(this.valueInput.Text);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void OnValueKeyPress(object sender, KeyPressEventArgs e)
	{
		this.errorLabel.Visible = false;
	}

	private void OnShown(object sender, EventArgs e)
	{
		this.valueInput.Focus();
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
		this.errorLabel = new TextLabel();
		this.valueInput = new NumericUpDown();
		((ISupportInitialize)this.valueInput).BeginInit();
		base.SuspendLayout();
		this.promptLabel.AutoSize = true;
		this.promptLabel.Location = new Point(13, 23);
		this.promptLabel.Margin = new Padding(4, 0, 4, 0);
		this.promptLabel.Name = ResourceStrings.GetString(12701);
		this.promptLabel.Size = new Size(138, 16);
		this.promptLabel.TabIndex = 0;
		this.promptLabel.Text = ResourceStrings.GetString(12901);
		this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.okButton.IconIndex = 1;
		this.okButton.Location = new Point(238, 97);
		this.okButton.Margin = new Padding(4);
		this.okButton.Name = ResourceStrings.GetString(12878);
		this.okButton.Size = new Size(100, 36);
		this.okButton.TabIndex = 2;
		this.okButton.Text = ResourceStrings.GetString(12833);
		this.okButton.TextImageRelation = TextImageRelation.ImageBeforeText;
		this.okButton.UseVisualStyleBackColor = true;
		this.okButton.Enabled = false;
		this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.cancelButton.IconIndex = 2;
		this.cancelButton.Location = new Point(346, 97);
		this.cancelButton.Margin = new Padding(4);
		this.cancelButton.Name = ResourceStrings.GetString(13001);
		this.cancelButton.Size = new Size(100, 36);
		this.cancelButton.TabIndex = 3;
		this.cancelButton.Text = ResourceStrings.GetString(12924);
		this.cancelButton.TextImageRelation = TextImageRelation.ImageBeforeText;
		this.cancelButton.UseVisualStyleBackColor = true;
		this.errorLabel.AutoSize = true;
		this.errorLabel.ForeColor = Color.Red;
		this.errorLabel.Location = new Point(23, 75);
		this.errorLabel.Name = ResourceStrings.GetString(12823);
		this.errorLabel.Size = new Size(219, 16);
		this.errorLabel.TabIndex = 21;
		this.errorLabel.Highlighted = true;
		this.errorLabel.Text = ResourceStrings.GetString(12828);
		this.errorLabel.Visible = false;
		this.valueInput.Anchor = (((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
		this.valueInput.Location = new Point(26, 48);
		this.valueInput.Name = ResourceStrings.GetString(12846);
		this.valueInput.Size = new Size(420, 22);
		this.valueInput.TabIndex = 22;
		this.AutoScaleDimensions = new SizeF(96f, 96f);
		this.AutoScaleMode = AutoScaleMode.Dpi;
		base.ClientSize = new Size(459, 146);
		this.Controls.Add(this.valueInput);
		this.Controls.Add(this.errorLabel);
		this.Controls.Add(this.okButton);
		this.Controls.Add(this.cancelButton);
		this.Controls.Add(this.promptLabel);
		this.Font = new Font(ResourceStrings.GetString(12883), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 204);
		this.Margin = new Padding(4);
		base.MaximizeBox = false;
		this.Name = ResourceStrings.GetString(12851);
		base.StartPosition = FormStartPosition.Manual;
		((ISupportInitialize)this.valueInput).EndInit();
		base.ResumeLayout(false);
		base.PerformLayout();
	}
}
