/*
 * A checkbox-and-hint row whose hint text is a resource format string, filled in once at
 * construction.
 */
using System.Windows.Forms;

internal sealed class FormattedCheckRowPanel : DpiScalingUserControl
{
	private System.ComponentModel.IContainer container;
	private HintLabel lblRootFolder;
	private CheckBox chkUseBrowserRoot;

	public bool IsChecked
	{
		get
		{
			return chkUseBrowserRoot.Checked;
		}
		set
		{
			chkUseBrowserRoot.Checked = value;
		}
	}

	public FormattedCheckRowPanel()
	{
		InitializeComponent();
		SetToolTip();
		CaptureInitialLayout(96);
	}

	private void SetToolTip()
	{
		// This needs the label that InitializeComponent creates, and a second call would format
		// the already filled-in text again.
		lblRootFolder.Text = string.Format(lblRootFolder.Text, ResourceStrings.GetString(30097));
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && container != null)
		{
			container.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		lblRootFolder = new HintLabel();
		chkUseBrowserRoot = new CheckBox();
		SuspendLayout();

		// label1
		lblRootFolder.AutoSize = true;
		lblRootFolder.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
		lblRootFolder.Location = new System.Drawing.Point(14, 24);
		lblRootFolder.Name = ResourceStrings.GetString(30071);
		lblRootFolder.Size = new System.Drawing.Size(449, 16);
		lblRootFolder.TabIndex = 47;
		lblRootFolder.Text = ResourceStrings.GetString(30196);

		// checkBox1
		chkUseBrowserRoot.AutoSize = true;
		chkUseBrowserRoot.BackColor = System.Drawing.Color.Transparent;
		chkUseBrowserRoot.Checked = true;
		chkUseBrowserRoot.CheckState = System.Windows.Forms.CheckState.Checked;
		chkUseBrowserRoot.Location = new System.Drawing.Point(0, 0);
		chkUseBrowserRoot.Margin = new System.Windows.Forms.Padding(0);
		chkUseBrowserRoot.Name = ResourceStrings.GetString(30941);
		chkUseBrowserRoot.Size = new System.Drawing.Size(278, 20);
		chkUseBrowserRoot.TabIndex = 46;
		chkUseBrowserRoot.Text = ResourceStrings.GetString(30989);
		chkUseBrowserRoot.UseVisualStyleBackColor = true;

		// FormattedCheckRowPanel
		AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
		AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
		Controls.Add(lblRootFolder);
		Controls.Add(chkUseBrowserRoot);
		Font = new System.Drawing.Font(ResourceStrings.GetString(30953), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
		Margin = new System.Windows.Forms.Padding(4);
		Name = ResourceStrings.GetString(30883);
		Size = new System.Drawing.Size(469, 45);
		ResumeLayout(false);
		PerformLayout();
	}
}
