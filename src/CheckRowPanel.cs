/*
 * A fixed-size row with a checkbox and a grey hint label beneath it, both texts drawn from
 * resource strings; callers read or set the tick through IsChecked and can recolor the whole row
 * at once.
 */
using System.Windows.Forms;
using System.ComponentModel;

internal sealed class CheckRowPanel : DpiScalingUserControl
{
	private IContainer components;
	private HintLabel hintLabel;
	private CheckBox checkBox;

	/// <summary>
	/// Sets the background color for the control and its children.
	/// </summary>
	public System.Drawing.Color RowBackColor
	{
		set
		{
			// The color goes to each child as well, so it replaces the checkbox's initial
			// Transparent background.
			base.BackColor = value;
			hintLabel.BackColor = value;
			checkBox.BackColor = value;
		}
	}

	/// <summary>
	/// Gets or sets the checked state of the checkbox.
	/// </summary>
	public bool IsChecked
	{
		get
		{
			return checkBox.Checked;
		}
		set
		{
			checkBox.Checked = value;
		}
	}

	public CheckRowPanel()
	{
		InitializeComponent();
		CaptureInitialLayout(96);
	}

	/// <summary>
	/// Disposes managed resources.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Initializes the UI components.
	/// </summary>
	private void InitializeComponent()
	{
		hintLabel = new HintLabel();
		checkBox = new CheckBox();
		SuspendLayout();

		// 
		// hintLabel
		// 
		hintLabel.AutoSize = true;
		hintLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
		hintLabel.Location = new System.Drawing.Point(14, 24);
		hintLabel.Name = ResourceStrings.GetString(30479);
		hintLabel.Size = new System.Drawing.Size(540, 16);
		hintLabel.TabIndex = 47;
		hintLabel.Text = ResourceStrings.GetString(30547);

		// 
		// checkBox
		// 
		checkBox.AutoSize = true;
		checkBox.BackColor = System.Drawing.Color.Transparent;
		checkBox.Checked = true;
		checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
		checkBox.Location = new System.Drawing.Point(0, 0);
		checkBox.Margin = new System.Windows.Forms.Padding(0);
		checkBox.Name = ResourceStrings.GetString(30349);
		checkBox.Size = new System.Drawing.Size(226, 20);
		checkBox.TabIndex = 46;
		checkBox.Text = ResourceStrings.GetString(30707);
		checkBox.UseVisualStyleBackColor = true;

		// 
		// CheckRowPanel
		// 
		AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
		AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
		Controls.Add(hintLabel);
		Controls.Add(checkBox);
		Font = new System.Drawing.Font(ResourceStrings.GetString(30381), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
		Margin = new System.Windows.Forms.Padding(4);
		Name = ResourceStrings.GetString(30424);
		Size = new System.Drawing.Size(560, 45);
		ResumeLayout(false);
		PerformLayout();
	}
}
