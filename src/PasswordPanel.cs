/*
 * A check box turns on a masked password text box, which is enabled only while checked. Toggling
 * or typing raises Changed, Enter in the text box raises EnterPressed, and Password, IsValid and
 * Snapshot read or load the controls.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

sealed class PasswordPanel : DpiScalingUserControl, IRunnable {
	private System.ComponentModel.IContainer components;
	private EventHandler changed;
	private EventHandler enterPressed;
	private HintLabel hintLabel;
	private CheckBox passwordCheckBox;
	private TextBox passwordTextBox;
	public event EventHandler Changed { add { changed = (EventHandler)Delegate.Combine(changed, value); } remove { changed = (EventHandler)Delegate.Remove(changed, value); } }
	public event EventHandler EnterPressed { add { enterPressed = (EventHandler)Delegate.Combine(enterPressed, value); } remove { enterPressed = (EventHandler)Delegate.Remove(enterPressed, value); } }
	/// <summary>
	/// Null when unchecked; when checked the text is returned even if empty, which IsValid rejects.
	/// </summary>
	public string Password { get { return (passwordCheckBox.Checked) ? passwordTextBox.Text : null; } }
	public ConfigItem3 Snapshot {
		set
		{
			// Once the constructor has wired handlers, changing Checked here raises Changed; when
			// HasId is false the old text stays.
			passwordCheckBox.Checked = value.HasId;
			passwordTextBox.Enabled = value.HasId;
			if (value.HasId) {
				passwordTextBox.Text = value.Id;
			}
		}
	}
	/// <summary>
	/// Unchecked counts as valid; checked is valid only with non-empty text, so checked with ""
	/// gives false.
	/// </summary>
	public bool IsValid { get { return (passwordCheckBox.Checked) ? (passwordCheckBox.Checked && (!(string.IsNullOrEmpty(passwordTextBox.Text)))) : true; } }
	public PasswordPanel() {
		this.InitializeComponent();
		this.CaptureInitialLayout(96);
		// Stop, not Start, subscribes the handlers, after InitializeComponent, so designer setup
		// raises no events.
		this.Start();
		this.Stop();
	}
	public void Start() {
	}
	public void Stop() {
		this.passwordCheckBox.CheckedChanged += new EventHandler(this.OnPasswordCheckBoxCheckedChanged);
		this.passwordTextBox.TextChanged += new EventHandler(this.OnPasswordTextBoxTextChanged);
		this.passwordTextBox.KeyPress += new KeyPressEventHandler(this.OnPasswordTextBoxKeyPress);
	}
	protected override void Dispose(bool disposing) {
		if (disposing) { if (components != null) { components.Dispose(); } }
		base.Dispose(disposing);
	}
	private void InitializeComponent() {
		this.hintLabel = new HintLabel();
		this.passwordCheckBox = new CheckBox();
		this.passwordTextBox = new TextBox();
		this.SuspendLayout();
		// 
		// hintLabel
		// 
		this.hintLabel.AutoSize = true;
		this.hintLabel.ForeColor = SystemColors.ControlDarkDark;
		this.hintLabel.Location = new Point(14, 56);
		this.hintLabel.Name = ResourceStrings.GetString(6262);
		this.hintLabel.Size = new Size(493, 16);
		this.hintLabel.TabIndex = 116;
		this.hintLabel.Text = ResourceStrings.GetString(6341);
		// 
		// passwordCheckBox
		// 
		this.passwordCheckBox.AutoSize = true;
		this.passwordCheckBox.Location = new Point(0, 0);
		this.passwordCheckBox.Margin = new Padding(0);
		this.passwordCheckBox.Name = ResourceStrings.GetString(6237);
		this.passwordCheckBox.Size = new Size(254, 20);
		this.passwordCheckBox.TabIndex = 0;
		this.passwordCheckBox.Text = ResourceStrings.GetString(1096);
		this.passwordCheckBox.BackColor = System.Drawing.Color.Transparent;
		this.passwordCheckBox.UseVisualStyleBackColor = true;
		// 
		// passwordTextBox
		// 
		this.passwordTextBox.Enabled = false;
		this.passwordTextBox.Location = new Point(17, 26);
		this.passwordTextBox.Margin = new Padding(5);
		this.passwordTextBox.Name = ResourceStrings.GetString(3036);
		this.passwordTextBox.PasswordChar = '*';
		this.passwordTextBox.Size = new Size(628, 22);
		this.passwordTextBox.TabIndex = 1;
		this.passwordTextBox.UseSystemPasswordChar = true;
		this.passwordTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		// 
		// this
		// 
		this.AutoScaleDimensions = new SizeF(96F, 96F);
		this.AutoScaleMode = AutoScaleMode.None;
		this.Controls.Add(this.hintLabel);
		this.Controls.Add(this.passwordCheckBox);
		this.Controls.Add(this.passwordTextBox);
		this.Font = new Font(ResourceStrings.GetString(2956), 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
		this.Margin = new Padding(4);
		this.Name = ResourceStrings.GetString(6193);
		this.Size = new Size(650, 90);
		this.ResumeLayout(false);
		this.PerformLayout();
	}
	private void OnPasswordCheckBoxCheckedChanged(object sender, EventArgs e) { this.passwordTextBox.Enabled = this.passwordCheckBox.Checked; EventHandler handler = this.changed; if (!(handler == null)) { handler.Invoke(this, new EventArgs()); } }
	private void OnPasswordTextBoxTextChanged(object sender, EventArgs e) { EventHandler handler = this.changed; if (!(handler == null)) { handler.Invoke(this, new EventArgs()); } }
	/// <summary>
	/// Enter arrives in KeyPress as carriage return.
	/// </summary>
	private void OnPasswordTextBoxKeyPress(object sender, KeyPressEventArgs e) { if ('\r' == e.KeyChar) { EventHandler handler = this.enterPressed; if (!(handler == null)) { handler.Invoke(this, new EventArgs()); } } }
}
