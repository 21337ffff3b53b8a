/*
 * Shows a dialog that asks for a text value around a supplied name and exposes the typed text
 * through InputText. The constructor builds the controls, fills in the prompt, then calls OnStop
 * to attach the help, OK and Cancel click handlers. OK and Cancel close the dialog through
 * CloseWithResult with DialogResult.OK or Cancel. OnInputChanged keeps OK disabled while the text
 * box is empty.
 */
namespace cylelin.ui
{
	internal sealed class FolderPickerForm : StatusDialog
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox logoPictureBox;
		private TextLabel descriptionLabel;
		private TextLabel titleLabel;
		private TextLabel promptLabel;
		private System.Windows.Forms.TextBox inputTextBox;
		private ActionButton okButton;
		private ActionButton cancelButton;
		private SeparatorLine separatorLine;
		private HelpLinkLabel helpLinkLabel;
		private HintLabel hintLabel;

		public string InputText
		{
			get
			{
				// Returns the text exactly as typed, with no trimming or checks, so callers should
				// read the DialogResult before using it.
				return this.inputTextBox.Text;
			}
		}

		public FolderPickerForm(string name)
		  : base(FolderPickerForm.minimumFormSize, null)
		{
			this.InitializeComponent();
			this.SetPrompt(name);
			// Runs after InitializeComponent because the handlers attach to controls that are null
			// until that call creates them.
			this.OnStop();
		}

		protected override System.Windows.Forms.PictureBox LogoBox
		{
			get
			{
				return this.logoPictureBox;
			}
		}

		protected override System.Drawing.Image[] ButtonImages
		{
			get
			{
				return FolderPickerForm.formImages;
			}
		}

		protected override System.Drawing.Size BaseMinimumSize
		{
			get
			{
				return FolderPickerForm.minimumFormSize;
			}
		}

		private void SetPrompt(string name)
		{
			// The prompt is the caller's name placed between two resource strings, for example a
			// prefix, then the name, then a suffix.
			this.promptLabel.Text = ResourceStrings.GetString(510) + name + ResourceStrings.GetString(281);
		}

		protected override void OnStop()
		{
			this.helpLinkLabel.Click += new System.EventHandler(this.HelpLinkLabel_Click);
			this.okButton.Click += new System.EventHandler(this.OkButton_Click);
			this.cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
		}

		protected override System.Windows.Forms.Button DefaultButton
		{
			get
			{
				return this.okButton;
			}
		}

		protected override void OnInputChanged()
		{
			// Both null and "" disable OK, while whitespace-only text still enables it.
			this.okButton.Enabled =  ! string.IsNullOrEmpty(this.inputTextBox.Text);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.logoPictureBox = new System.Windows.Forms.PictureBox();
			this.descriptionLabel = new TextLabel();
			this.titleLabel = new TextLabel();
			this.promptLabel = new TextLabel();
			this.inputTextBox = new System.Windows.Forms.TextBox();
			this.okButton = new ActionButton();
			this.cancelButton = new ActionButton();
			this.separatorLine = new SeparatorLine();
			this.helpLinkLabel = new HelpLinkLabel();
			this.hintLabel = new HintLabel();
			((System.ComponentModel.ISupportInitialize)this.logoPictureBox).BeginInit();
			this.SuspendLayout();
			this.logoPictureBox.Image = Properties.Resources.Image1692;
			this.logoPictureBox.Location = new System.Drawing.Point(16, 15);
			this.logoPictureBox.Margin = new System.Windows.Forms.Padding(4);
			this.logoPictureBox.Name = ResourceStrings.GetString(2154);
			this.logoPictureBox.Size = new System.Drawing.Size(48, 48);
			this.logoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.logoPictureBox.TabIndex = 0;
			this.logoPictureBox.TabStop = false;
			this.descriptionLabel.AutoSize = true;
			this.descriptionLabel.Location = new System.Drawing.Point(79, 47);
			this.descriptionLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.descriptionLabel.Name = ResourceStrings.GetString(63624);
			this.descriptionLabel.Size = new System.Drawing.Size(378, 16);
			this.descriptionLabel.TabIndex = 4;
			this.descriptionLabel.Text = ResourceStrings.GetString(172);
			this.titleLabel.AutoSize = true;
			this.titleLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(238), 10.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)204);
			this.titleLabel.Location = new System.Drawing.Point(79, 15);
			this.titleLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.titleLabel.Name = ResourceStrings.GetString(3315);
			this.titleLabel.Size = new System.Drawing.Size(214, 16);
			this.titleLabel.TabIndex = 14;
			this.titleLabel.Text = ResourceStrings.GetString(4048);
			this.promptLabel.AutoSize = true;
			this.promptLabel.Location = new System.Drawing.Point(13, 97);
			this.promptLabel.Name = ResourceStrings.GetString(2);
			this.promptLabel.Size = new System.Drawing.Size(128, 16);
			this.promptLabel.TabIndex = 20;
			this.promptLabel.Text = ResourceStrings.GetString(2163);
			this.inputTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.inputTextBox.Location = new System.Drawing.Point(33, 123);
			this.inputTextBox.Name = ResourceStrings.GetString(63672);
			this.inputTextBox.Size = new System.Drawing.Size(494, 22);
			this.inputTextBox.TabIndex = 0;
			this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.okButton.IconIndex = 1;
			this.okButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.okButton.Location = new System.Drawing.Point(320, 187);
			this.okButton.Margin = new System.Windows.Forms.Padding(4);
			this.okButton.Name = ResourceStrings.GetString(3302);
			this.okButton.Size = new System.Drawing.Size(100, 36);
			this.okButton.TabIndex = 2;
			this.okButton.Text = ResourceStrings.GetString(63621);
			this.okButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.okButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.okButton.UseVisualStyleBackColor = true;
			this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.IconIndex = 2;
			this.cancelButton.Location = new System.Drawing.Point(428, 187);
			this.cancelButton.Margin = new System.Windows.Forms.Padding(4);
			this.cancelButton.Name = ResourceStrings.GetString(63708);
			this.cancelButton.Size = new System.Drawing.Size(100, 36);
			this.cancelButton.TabIndex = 3;
			this.cancelButton.Text = ResourceStrings.GetString(25);
			this.cancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.cancelButton.UseVisualStyleBackColor = true;
			this.separatorLine.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.separatorLine.Location = new System.Drawing.Point(16, 81);
			this.separatorLine.Name = ResourceStrings.GetString(4070);
			this.separatorLine.Size = new System.Drawing.Size(513, 2);
			this.separatorLine.TabIndex = 42;
			this.separatorLine.TabStop = false;
			this.helpLinkLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.helpLinkLabel.AutoSize = true;
			this.helpLinkLabel.Location = new System.Drawing.Point(459, 9);
			this.helpLinkLabel.Name = ResourceStrings.GetString(63660);
			this.helpLinkLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.helpLinkLabel.Size = new System.Drawing.Size(73, 16);
			this.helpLinkLabel.TabIndex = 43;
			this.helpLinkLabel.TabStop = true;
			this.helpLinkLabel.Text = ResourceStrings.GetString(63680);
			this.hintLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.hintLabel.BackColor = System.Drawing.SystemColors.Control;
			this.hintLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.hintLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.hintLabel.Location = new System.Drawing.Point(33, 151);
			this.hintLabel.Name = ResourceStrings.GetString(3893);
			this.hintLabel.Size = new System.Drawing.Size(494, 22);
			this.hintLabel.TabIndex = 96;
			this.hintLabel.Text = ResourceStrings.GetString(265);
			this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(539, 236);
			this.Controls.Add(this.hintLabel);
			this.Controls.Add(this.helpLinkLabel);
			this.Controls.Add(this.separatorLine);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.inputTextBox);
			this.Controls.Add(this.promptLabel);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.descriptionLabel);
			this.Controls.Add(this.logoPictureBox);
			this.Font = new System.Drawing.Font(ResourceStrings.GetString(238), 9.75f);
			this.Margin = new System.Windows.Forms.Padding(4);
			this.Name = ResourceStrings.GetString(4031);
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = ResourceStrings.GetString(4048);
			((System.ComponentModel.ISupportInitialize)this.logoPictureBox).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// The same size goes to the base constructor and is returned by BaseMinimumSize, so both
		/// always agree.
		/// </summary>
		private readonly static System.Drawing.Size minimumFormSize = new System.Drawing.Size(555, 275);
		private readonly static System.Drawing.Image[] formImages = new System.Drawing.Image[]
		{
			Properties.Resources.Image1692,
			Properties.Resources.Image1702,
			Properties.Resources.Image1712,
			Properties.Resources.Image1722,
			Properties.Resources.Image1732,
			Properties.Resources.Image1662,
			Properties.Resources.Image1672,
			Properties.Resources.Image1682
		};

		private void HelpLinkLabel_Click(object sender, System.EventArgs e)
		{
			this.ShowHelpTopic(Endpoints.UserLinks.Notifications.Read);
		}

		private void OkButton_Click(object sender, System.EventArgs e)
		{
			this.CloseWithResult(System.Windows.Forms.DialogResult.OK);
		}

		private void CancelButton_Click(object sender, System.EventArgs e)
		{
			this.CloseWithResult(System.Windows.Forms.DialogResult.Cancel);
		}
	}
}
