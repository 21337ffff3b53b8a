/*
 * A checkbox-and-hint row whose hint is a resource format string filled in at construction, and
 * whose RowBackColor recolors the panel and both children together.
 */
using System.Windows.Forms;

internal sealed class TextCheckRowPanel : DpiScalingUserControl
{
	private System.ComponentModel.IContainer components;

	private HintLabel hintLabel;

	private System.Windows.Forms.CheckBox checkBox;

	public System.Drawing.Color RowBackColor
	{
		set
		{
			BackColor = value;
			hintLabel.BackColor = value;
			checkBox.BackColor = value;
		}
	}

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

	public TextCheckRowPanel()
	{
		InitializeComponent();
		// This runs once, after the label exists, because repeating it would format the already
		// filled-in text.
		SetToolTip();
		CaptureInitialLayout(96);
	}

	private void SetToolTip()
	{
		hintLabel.Text = string.Format(hintLabel.Text, ResourceStrings.GetString(30159));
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
		hintLabel.Name = ResourceStrings.GetString(30056);
		hintLabel.Size = new System.Drawing.Size(449, 16);
		hintLabel.TabIndex = 47;
		hintLabel.Text = ResourceStrings.GetString(30724);
		// 
		// checkBox
		// 
		checkBox.AutoSize = true;
		checkBox.BackColor = System.Drawing.Color.Transparent;
		checkBox.Checked = true;
		checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
		checkBox.Location = new System.Drawing.Point(0, 0);
		checkBox.Margin = new System.Windows.Forms.Padding(0);
		checkBox.Name = ResourceStrings.GetString(30853);
		checkBox.Size = new System.Drawing.Size(278, 20);
		checkBox.TabIndex = 46;
		checkBox.Text = ResourceStrings.GetString(30793);
		checkBox.UseVisualStyleBackColor = true;
		// 
		// TextCheckRowPanel
		// 
		AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
		AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
		Controls.Add(hintLabel);
		Controls.Add(checkBox);
		Font = new System.Drawing.Font(ResourceStrings.GetString(31016), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
		Margin = new System.Windows.Forms.Padding(4);
		Name = ResourceStrings.GetString(29893);
		Size = new System.Drawing.Size(469, 45);
		ResumeLayout(false);
		PerformLayout();
	}
}
