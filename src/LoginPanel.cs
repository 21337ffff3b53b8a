/*
 * Shows a user-name and password entry panel whose text boxes raise Changed on every edit and
 * Submitted when Enter is pressed. The constructor builds the controls, records the layout at 96
 * DPI, writes a status text into both hint labels through Start, and then attaches all text-box
 * handlers through Stop. Entering either box tries to fill both boxes from clipboard lines that
 * begin with prefixes loaded from resource strings.
 */
using System;
using System.Windows.Forms;
sealed class LoginPanel : DpiScalingUserControl, IRunnable
{
	public event EventHandler Changed;
	public event EventHandler Submitted;
	private System.ComponentModel.IContainer components;
	private HintLabel passwordHintLabel;
	private HintLabel userNameHintLabel;
	private PasswordTextBox passwordTextBox;
	private TextLabel passwordLabel;
	private System.Windows.Forms.TextBox userNameTextBox;
	private TextLabel userNameLabel;
	public string UserName
	{
		get
		{
			return this.userNameTextBox.Text.Trim();
		}
		set
		{
			this.userNameTextBox.Text = value?.Trim();
		}
	}
	public string Password
	{
		get
		{
			return this.passwordTextBox.Text.Trim();
		}
		set
		{
			this.passwordTextBox.Text = value?.Trim();
		}
	}
	public void ShowStatus(string text)
	{
		this.userNameHintLabel.Text = text;
		this.passwordHintLabel.Text = text;
	}
	/// <summary>
	/// True only when both trimmed values are non-empty, so input made only of spaces does not
	/// count.
	/// </summary>
	public bool CanSubmit => !string.IsNullOrEmpty(UserName) && !string.IsNullOrEmpty(Password);
	public LoginPanel()
	{
		InitializeComponent();
		CaptureInitialLayout(96);
		Start();
		Stop();
	}
	public void Start()
	{
		string text = ResourceStrings.GetString(6400) + Endpoints.RawPrefix;
		ShowStatus(text);
	}
	public void Stop()
	{
		// Each call adds one more subscription per handler, so the constructor's single call is
		// what keeps each event firing once.
		this.userNameTextBox.TextChanged += OnUserNameTextChanged;
		this.userNameTextBox.KeyPress += OnTextBoxKeyPress;
		this.passwordTextBox.KeyPress += OnTextBoxKeyPress;
		this.userNameTextBox.Enter += OnUserNameEnter;
		this.passwordTextBox.Enter += OnPasswordEnter;
		this.passwordTextBox.TextChanged += OnPasswordTextChanged;
	}
	public void SetPasswordMasked(bool masked)
	{
		this.userNameTextBox.UseSystemPasswordChar = masked;
		this.passwordTextBox.UseSystemPasswordChar = masked;
	}
	private void OnTextBoxKeyPress(object sender, KeyPressEventArgs e)
	{
		// Only the carriage return that the Enter key produces raises Submitted; other keys are
		// left to the text box.
		if ('\r' == e.KeyChar)
		{
			EventHandler eventHandler = this.Submitted;
			if (eventHandler != null)
			{
				eventHandler(this, new EventArgs());
			}
		}
	}
	/// <summary>
	/// Each box is set on its own, so a clipboard holding only the user-name line leaves the
	/// password box unchanged.
	/// </summary>
	private void PasteCredentialsFromClipboard()
	{
		if (TryGetClipboardValue(ResourceStrings.GetString(6191), out var userName))
		{
			this.userNameTextBox.Text = userName;
		}
		if (TryGetClipboardValue(ResourceStrings.GetString(6251), out var password))
		{
			this.passwordTextBox.Text = password;
		}
	}
	/// <summary>
	/// Returns true only when a line starts with prefix and splits on '=' into exactly two parts
	/// with a non-empty second part; for a prefix P, the line P=abc yields abc, while P=a=b and P=
	/// both fail.
	/// </summary>
	private bool TryGetClipboardValue(string prefix, out string value)
	{
		value = null;
		string text = ClipboardHelper.PasteText();
		if (string.IsNullOrEmpty(text))
		{
			return false;
		}
		string[] array = StringExtensions.SplitLines(text);
		if (CommonExtensions.IsNullOrEmpty(array))
		{
			return false;
		}
		// Only the first matching line is used, so a later valid line is ignored when the first
		// match is malformed.
		string text2 = System.Linq.Enumerable.FirstOrDefault(array, (string line) => line.StartsWith(prefix));
		if (text2 == null)
		{
			return false;
		}
		string[] array2 = StringExtensions.SplitByChar(text2, '=');
		if (2 != array2.Length)
		{
			return false;
		}
		value = array2[1];
		return !string.IsNullOrEmpty(value);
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
		this.passwordHintLabel = new HintLabel();
		this.userNameHintLabel = new HintLabel();
		this.passwordTextBox = new PasswordTextBox();
		this.passwordLabel = new TextLabel();
		this.userNameTextBox = new System.Windows.Forms.TextBox();
		this.userNameLabel = new TextLabel();
		SuspendLayout();
		this.passwordHintLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.passwordHintLabel.BackColor = System.Drawing.SystemColors.Control;
		this.passwordHintLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
		this.passwordHintLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
		this.passwordHintLabel.Location = new System.Drawing.Point(20, 146);
		this.passwordHintLabel.Name = ResourceStrings.GetString(7786);
		this.passwordHintLabel.Size = new System.Drawing.Size(625, 18);
		this.passwordHintLabel.TabIndex = 102;
		this.passwordHintLabel.TabStop = false;
		this.passwordHintLabel.Text = ResourceStrings.GetString(8003);
		this.userNameHintLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.userNameHintLabel.BackColor = System.Drawing.SystemColors.Control;
		this.userNameHintLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
		this.userNameHintLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
		this.userNameHintLabel.Location = new System.Drawing.Point(20, 56);
		this.userNameHintLabel.Name = ResourceStrings.GetString(7614);
		this.userNameHintLabel.Size = new System.Drawing.Size(625, 18);
		this.userNameHintLabel.TabIndex = 101;
		this.userNameHintLabel.TabStop = false;
		this.userNameHintLabel.Text = ResourceStrings.GetString(8003);
		this.passwordTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.passwordTextBox.Location = new System.Drawing.Point(20, 116);
		this.passwordTextBox.Margin = new System.Windows.Forms.Padding(5);
		this.passwordTextBox.Name = ResourceStrings.GetString(8188);
		this.passwordTextBox.Size = new System.Drawing.Size(625, 22);
		this.passwordTextBox.TabIndex = 1;
		this.passwordTextBox.UseSystemPasswordChar = true;
		this.passwordLabel.AutoSize = true;
		this.passwordLabel.Location = new System.Drawing.Point(0, 90);
		this.passwordLabel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
		this.passwordLabel.Name = ResourceStrings.GetString(7875);
		this.passwordLabel.Size = new System.Drawing.Size(124, 16);
		this.passwordLabel.TabIndex = 100;
		this.passwordLabel.Text = ResourceStrings.GetString(7553);
		this.userNameTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.userNameTextBox.Location = new System.Drawing.Point(20, 26);
		this.userNameTextBox.Margin = new System.Windows.Forms.Padding(5);
		this.userNameTextBox.Name = ResourceStrings.GetString(7802);
		this.userNameTextBox.Size = new System.Drawing.Size(625, 22);
		this.userNameTextBox.TabIndex = 0;
		this.userNameLabel.AutoSize = true;
		this.userNameLabel.Location = new System.Drawing.Point(0, 0);
		this.userNameLabel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
		this.userNameLabel.Name = ResourceStrings.GetString(7855);
		this.userNameLabel.Size = new System.Drawing.Size(98, 16);
		this.userNameLabel.TabIndex = 99;
		this.userNameLabel.Text = ResourceStrings.GetString(8018);
		this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
		this.Controls.Add(this.passwordHintLabel);
		this.Controls.Add(this.userNameHintLabel);
		this.Controls.Add(this.passwordTextBox);
		this.Controls.Add(this.passwordLabel);
		this.Controls.Add(this.userNameTextBox);
		this.Controls.Add(this.userNameLabel);
		this.Font = new System.Drawing.Font(ResourceStrings.GetString(7951), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
		this.Margin = new System.Windows.Forms.Padding(4);
		this.Name = ResourceStrings.GetString(7902);
		this.Size = new System.Drawing.Size(650, 180);
		base.ResumeLayout(false);
		PerformLayout();
	}
	/// <summary>
	/// Both text-change handlers pass the panel itself, not the text box, as the sender of Changed.
	/// </summary>
	private void OnUserNameTextChanged(object sender, EventArgs e)
	{
		EventHandler eventHandler = this.Changed;
		if (eventHandler != null)
		{
			eventHandler(this, new EventArgs());
		}
	}
	private void OnUserNameEnter(object sender, EventArgs e)
	{
		PasteCredentialsFromClipboard();
	}
	private void OnPasswordTextChanged(object sender, EventArgs e)
	{
		EventHandler eventHandler = this.Changed;
		if (eventHandler != null)
		{
			eventHandler(this, new EventArgs());
		}
	}
	private void OnPasswordEnter(object sender, EventArgs e)
	{
		PasteCredentialsFromClipboard();
	}
}
