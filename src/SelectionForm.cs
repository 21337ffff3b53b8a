/*
 * A window that offers three choices and closes only when one of them is clicked. Each option
 * button stores its number (1, 2 or 3) in Selection, allows closing and then closes the form. Any
 * other attempt to close is cancelled. After the window closes, the caller reads Selection and
 * IsConfirmed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class SelectionForm : MainForm6
{
	private static readonly Size DefaultMinimumSize = new Size(520, 330);

	/// <summary>
	/// Stays 0 until an option button sets it to 1, 2 or 3.
	/// </summary>
	public int Selection;

	private bool closeAllowed;

	private IContainer components = null;

	private TextLabel headerLabel;

	private ActionButton secondOptionButton;

	private ActionButton firstOptionButton;

	private TextLabel promptLabel;

	private ActionButton thirdOptionButton;

	private CheckBox confirmCheckBox;

	private TextBox detailTextBox;

	public bool IsConfirmed => confirmCheckBox.Checked;

	public SelectionForm(string detailText)
		: base(DefaultMinimumSize)
	{
		InitializeComponent();
		Text = Messages.ServiceUrl;
		detailTextBox.Text = detailText;
		AttachEventHandlers();
	}

	private void AttachEventHandlers()
	{
		base.FormClosing += FormClosingHandler;
		firstOptionButton.Click += FirstOptionButtonClick;
		secondOptionButton.Click += SecondOptionButtonClick;
		thirdOptionButton.Click += ThirdOptionButtonClick;
	}

	private void CloseWithSelection(int selection)
	{
		Selection = selection;
		// Must be set before Close(), or FormClosingHandler cancels the close.
		closeAllowed = true;
		Close();
	}

	protected override void ApplyDpiScaling(int dpi)
	{
		// Rescales the 520x330 base minimum for the given dpi; the static default itself is left
		// unchanged.
		base.MinimumSize = new Size(DpiScaling.ScaleValue(DefaultMinimumSize.Width, dpi), DpiScaling.ScaleValue(DefaultMinimumSize.Height, dpi));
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
		firstOptionButton = new ActionButton();
		secondOptionButton = new ActionButton();
		headerLabel = new TextLabel();
		promptLabel = new TextLabel();
		thirdOptionButton = new ActionButton();
		confirmCheckBox = new CheckBox();
		detailTextBox = new TextBox();
		base.SuspendLayout();
		firstOptionButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		firstOptionButton.IconIndex = 1;
		firstOptionButton.ImageAlign = ContentAlignment.MiddleRight;
		firstOptionButton.Location = new Point(13, 113);
		firstOptionButton.Margin = new Padding(4);
		firstOptionButton.Name = ResourceStrings.GetString(79740);
		firstOptionButton.Size = new Size(476, 36);
		firstOptionButton.TabIndex = 2;
		firstOptionButton.Text = ResourceStrings.GetString(79725);
		firstOptionButton.TextImageRelation = TextImageRelation.ImageBeforeText;
		firstOptionButton.UseVisualStyleBackColor = true;
		secondOptionButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		secondOptionButton.IconIndex = 2;
		secondOptionButton.ImageAlign = ContentAlignment.MiddleRight;
		secondOptionButton.Location = new Point(11, 157);
		secondOptionButton.Margin = new Padding(4);
		secondOptionButton.Name = ResourceStrings.GetString(79632);
		secondOptionButton.Size = new Size(476, 36);
		secondOptionButton.TabIndex = 3;
		secondOptionButton.Text = ResourceStrings.GetString(36110);
		secondOptionButton.TextImageRelation = TextImageRelation.ImageBeforeText;
		secondOptionButton.UseVisualStyleBackColor = true;
		headerLabel.AutoSize = true;
		headerLabel.Location = new Point(8, 9);
		headerLabel.Name = ResourceStrings.GetString(36468);
		headerLabel.Size = new Size(208, 16);
		headerLabel.TabIndex = 6;
		headerLabel.Text = ResourceStrings.GetString(78272);
		promptLabel.AutoSize = true;
		promptLabel.Location = new Point(10, 75);
		promptLabel.Name = ResourceStrings.GetString(36314);
		promptLabel.Size = new Size(221, 16);
		promptLabel.TabIndex = 7;
		promptLabel.Text = ResourceStrings.GetString(95645);
		thirdOptionButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		thirdOptionButton.IconIndex = 1;
		thirdOptionButton.ImageAlign = ContentAlignment.MiddleRight;
		thirdOptionButton.Location = new Point(11, 201);
		thirdOptionButton.Margin = new Padding(4);
		thirdOptionButton.Name = ResourceStrings.GetString(78235);
		thirdOptionButton.Size = new Size(476, 36);
		thirdOptionButton.TabIndex = 8;
		thirdOptionButton.Text = ResourceStrings.GetString(78219);
		thirdOptionButton.TextImageRelation = TextImageRelation.ImageBeforeText;
		thirdOptionButton.UseVisualStyleBackColor = true;
		confirmCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		confirmCheckBox.AutoSize = true;
		confirmCheckBox.Location = new Point(11, 259);
		confirmCheckBox.Margin = new Padding(0);
		confirmCheckBox.Name = ResourceStrings.GetString(36214);
		confirmCheckBox.Size = new Size(355, 20);
		confirmCheckBox.TabIndex = 10;
		confirmCheckBox.Text = ResourceStrings.GetString(95828);
		confirmCheckBox.BackColor = Color.Transparent;
		confirmCheckBox.UseVisualStyleBackColor = true;
		detailTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		detailTextBox.Location = new Point(11, 36);
		detailTextBox.Name = ResourceStrings.GetString(36232);
		detailTextBox.ReadOnly = true;
		detailTextBox.Size = new Size(476, 22);
		detailTextBox.TabIndex = 11;
		base.AutoScaleDimensions = new SizeF(96f, 96f);
		base.AutoScaleMode = AutoScaleMode.Dpi;
		base.ClientSize = new Size(504, 291);
		base.Controls.Add(detailTextBox);
		base.Controls.Add(confirmCheckBox);
		base.Controls.Add(thirdOptionButton);
		base.Controls.Add(promptLabel);
		base.Controls.Add(headerLabel);
		base.Controls.Add(firstOptionButton);
		base.Controls.Add(secondOptionButton);
		Font = new Font(ResourceStrings.GetString(79573), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 204);
		base.Margin = new Padding(4);
		base.MaximizeBox = false;
		base.MinimizeBox = false;
		base.Name = ResourceStrings.GetString(79549);
		base.StartPosition = FormStartPosition.Manual;
		base.ResumeLayout(false);
		base.PerformLayout();
	}

	private void FormClosingHandler(object sender, FormClosingEventArgs e)
	{
		// Cancels every close not started through CloseWithSelection, including the title-bar
		// close button.
		e.Cancel = !closeAllowed;
	}

	private void FirstOptionButtonClick(object sender, EventArgs e)
	{
		CloseWithSelection(1);
	}

	private void SecondOptionButtonClick(object sender, EventArgs e)
	{
		CloseWithSelection(2);
	}

	private void ThirdOptionButtonClick(object sender, EventArgs e)
	{
		CloseWithSelection(3);
	}
}
