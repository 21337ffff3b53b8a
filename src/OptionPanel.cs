/*
 * A fixed-size user control with one check box, checked when created, above a grey hint label;
 * IsChecked reads and writes the check box directly.
 */
using System.Windows.Forms;
using System.Drawing;

sealed class OptionPanel : DpiScalingUserControl {
	private System.ComponentModel.IContainer components;
	private HintLabel hintLabel;
	private CheckBox optionCheckBox;
	public bool IsChecked {
		get { return optionCheckBox.Checked; }
		set { optionCheckBox.Checked = value; }
	}
	public OptionPanel() {
		this.InitializeComponent();
		this.CaptureInitialLayout(96);
	}
	protected override void Dispose(bool disposing) {
		if (disposing) { if (components != null) { components.Dispose(); } }
		base.Dispose(disposing);
	}
	private void InitializeComponent() {
		this.hintLabel = new HintLabel();
		this.optionCheckBox = new CheckBox();
		this.SuspendLayout();
		// 
		// hintLabel
		// 
		this.hintLabel.AutoSize = true;
		this.hintLabel.ForeColor = SystemColors.ControlDarkDark;
		this.hintLabel.Location = new Point(14, 25);
		this.hintLabel.Name = ResourceStrings.GetString(6749);
		this.hintLabel.Size = new Size(541, 16);
		this.hintLabel.TabIndex = 111;
		this.hintLabel.Text = ResourceStrings.GetString(6720);
		// 
		// optionCheckBox
		// 
		this.optionCheckBox.AutoSize = true;
		this.optionCheckBox.Location = new Point(0, 0);
		this.optionCheckBox.Margin = new Padding(0);
		this.optionCheckBox.Name = ResourceStrings.GetString(6705);
		this.optionCheckBox.Size = new Size(208, 20);
		this.optionCheckBox.TabIndex = 0;
		this.optionCheckBox.Text = ResourceStrings.GetString(6889);
		this.optionCheckBox.BackColor = System.Drawing.Color.Transparent;
		this.optionCheckBox.UseVisualStyleBackColor = true;
		// 
		// this
		// 
		this.AutoScaleDimensions = new SizeF(96F, 96F);
		this.AutoScaleMode = AutoScaleMode.None;
		this.Controls.Add(this.hintLabel);
		this.Controls.Add(this.optionCheckBox);
		this.Font = new Font(ResourceStrings.GetString(6690), 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
		this.Margin = new Padding(4);
		this.Name = ResourceStrings.GetString(6667);
		this.Size = new Size(650, 55);
		optionCheckBox.Checked = true;
		optionCheckBox.CheckState = CheckState.Checked;
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
