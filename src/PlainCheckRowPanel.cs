/*
 * A checkbox with an indented hint label below it, ticked by default; IsChecked reads and writes
 * the box directly, and nothing else is exposed.
 */
using System.Windows.Forms;

internal sealed class PlainCheckRowPanel : DpiScalingUserControl
{
	private System.ComponentModel.IContainer components;

	private HintLabel hintLabel;

	private System.Windows.Forms.CheckBox checkBox;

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

	public PlainCheckRowPanel()
	{
		// This creates the checkbox that IsChecked relies on.
		InitializeComponent();
		CaptureInitialLayout(96);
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
		hintLabel = new HintLabel();
		checkBox = new System.Windows.Forms.CheckBox();
		SuspendLayout();
		
		// 
		// hintLabel
		// 
		hintLabel.AutoSize = true;
		hintLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
		hintLabel.Location = new System.Drawing.Point(14, 24);
		hintLabel.Name = ResourceStrings.GetString(32446);
		hintLabel.Size = new System.Drawing.Size(418, 16);
		hintLabel.TabIndex = 47;
		hintLabel.Text = ResourceStrings.GetString(30222);

		// 
		// checkBox
		// 
		checkBox.AutoSize = true;
		checkBox.BackColor = System.Drawing.Color.Transparent;
		checkBox.Checked = true;
		checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
		checkBox.Location = new System.Drawing.Point(0, 0);
		checkBox.Margin = new System.Windows.Forms.Padding(0);
		checkBox.Name = ResourceStrings.GetString(32456);
		checkBox.Size = new System.Drawing.Size(253, 20);
		checkBox.TabIndex = 46;
		checkBox.Text = ResourceStrings.GetString(30325);
		checkBox.UseVisualStyleBackColor = true;

		// 
		// PlainCheckRowPanel
		// 
		AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
		AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
		Controls.Add(hintLabel);
		Controls.Add(checkBox);
		Font = new System.Drawing.Font(ResourceStrings.GetString(32477), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
		Margin = new System.Windows.Forms.Padding(4);
		Name = ResourceStrings.GetString(30086);
		Size = new System.Drawing.Size(469, 45);
		ResumeLayout(false);
		PerformLayout();
	}
}
