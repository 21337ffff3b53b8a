/*
 * Shows a small dialog with a title and an icon beside it, a caption centred beneath, and a cancel
 * link anchored bottom-right. Size changes, DPI changes and caption changes all go through
 * ArrangeControls, which recomputes positions from the current client size, so the title, icon and
 * caption do not rely on the designer coordinates set in InitializeComponent. Clicking the link
 * runs the optional callback, then closes the dialog with a Cancel result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class FolderNameDialog2 : MainForm6
{
	public string Caption
	{
		set
		{
			// The caption label autosizes, so its new width has to be re-centred right after the
			// text changes.
			this.captionLabel.Text = value;
			this.ArrangeControls();
		}
	}

	public Action CancelCallback
	{
		set
		{
			this.cancelCallback = value;
		}
	}

	public FolderNameDialog2() : base(FolderNameDialog2.InitialSize)
	{
		this.InitializeComponent();
		this.SetupDialog();
		this.AttachEventHandlers();
	}

	private void SetupDialog()
	{
		this.ArrangeControls();
		// Hides the title-bar buttons, leaving the cancel link as the dialog's own way out.
		base.ControlBox = false;
	}

	private void AttachEventHandlers()
	{
		base.SizeChanged += new EventHandler(this.OnDialogSizeChanged);
		this.cancelLink.Click += new EventHandler(this.OnCancelLinkClicked);
	}

	protected override void ApplyDpiScaling(int dpi)
	{
		DpiScaling.ResizePictureBoxFixed(this.iconBox, 16, dpi);
		// Keeps the dialog from shrinking below the 550 by 135 initial size, scaled to the current
		// DPI.
		base.MinimumSize = new Size(DpiScaling.ScaleValue(FolderNameDialog2.InitialSize.Width, dpi), DpiScaling.ScaleValue(FolderNameDialog2.InitialSize.Height, dpi));
		this.ArrangeControls();
	}

	private void ArrangeControls()
	{
		int spacing = DpiScaling.ScaleValue(6, ControlDpi.Of(this));
		// Centres title, spacing and icon as one row; with client width 499, title 450, icon 20
		// and spacing 6, the title starts at (499-450-6-20)/2 = 11 and the icon at 11+450+6 = 467.
		this.titleLabel.Left = (base.ClientSize.Width - this.titleLabel.Width - spacing - this.iconBox.Width) / 2;
		this.iconBox.Left = this.titleLabel.Right + spacing;
		this.captionLabel.Left = (base.ClientSize.Width - this.captionLabel.Width) / 2;
		// Puts the title a quarter of the leftover height down; with height 96 and both labels 24
		// high that is (96-24-24)/4 = 12, and the caption then sits at 12+24+spacing.
		this.titleLabel.Top = (base.ClientSize.Height - this.titleLabel.Height - this.captionLabel.Height) / 4;
		this.iconBox.Top = this.titleLabel.Top + (this.titleLabel.Height - this.iconBox.Height) / 2;
		this.captionLabel.Top = this.titleLabel.Bottom + spacing;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (this.components != null)
			{
				this.components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.titleLabel = new TextLabel();
		this.iconBox = new PictureBox();
		this.captionLabel = new TextLabel();
		this.cancelLink = new HelpLinkLabel();
		((ISupportInitialize)this.iconBox).BeginInit();
		base.SuspendLayout();
		this.titleLabel.AutoSize = true;
		this.titleLabel.Location = new Point(0, 7);
		this.titleLabel.Name = ResourceStrings.GetString(30638);
		this.titleLabel.Size = new Size(450, 24);
		this.titleLabel.TabIndex = 0;
		this.titleLabel.Text = ResourceStrings.GetString(28767);
		this.titleLabel.Font = new Font(ResourceStrings.GetString(32088), 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.iconBox.Location = new Point(456, 4);
		this.iconBox.Name = ResourceStrings.GetString(30615);
		this.iconBox.Size = new Size(20, 20);
		this.iconBox.TabIndex = 1;
		this.iconBox.TabStop = false;
		this.captionLabel.AutoSize = true;
		this.captionLabel.Font = new Font(ResourceStrings.GetString(32088), 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.captionLabel.Location = new Point(157, 48);
		this.captionLabel.Name = ResourceStrings.GetString(31986);
		this.captionLabel.Size = new Size(137, 24);
		this.captionLabel.TabIndex = 2;
		this.captionLabel.Text = ResourceStrings.GetString(25460);
		this.cancelLink.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
		this.cancelLink.AutoSize = true;
		this.cancelLink.Font = new Font(ResourceStrings.GetString(32088), 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.cancelLink.Location = new Point(418, 63);
		this.cancelLink.Name = ResourceStrings.GetString(31832);
		this.cancelLink.Size = new Size(69, 24);
		this.cancelLink.TabIndex = 3;
		this.cancelLink.TabStop = true;
		this.cancelLink.Text = ResourceStrings.GetString(25270);
		base.AutoScaleDimensions = new SizeF(96f, 96f);
		base.AutoScaleMode = AutoScaleMode.Dpi;
		base.ClientSize = new Size(499, 96);
		this.Controls.Add(this.iconBox);
		this.Controls.Add(this.titleLabel);
		this.Controls.Add(this.cancelLink);
		this.Controls.Add(this.captionLabel);
		FormBorderStyle = FormBorderStyle.SizableToolWindow;
		this.Name = ResourceStrings.GetString(32115);
		this.Text = ResourceStrings.GetString(31915);
		((ISupportInitialize)this.iconBox).EndInit();
		base.ResumeLayout(false);
		base.PerformLayout();
	}

	private static readonly Size InitialSize = new Size(550, 135);

	private void OnDialogSizeChanged(object sender, EventArgs e)
	{
		this.ArrangeControls();
	}

	private void OnCancelLinkClicked(object sender, EventArgs e)
	{
		// Copies the field before the null check, and runs the callback before Close so it runs
		// while the dialog is still open.
		Action callback = this.cancelCallback;
		if (callback != null)
		{
			callback();
		}
		base.DialogResult = DialogResult.Cancel;
		base.Close();
	}

	private IContainer components;

	private TextLabel titleLabel;

	private PictureBox iconBox;

	private TextLabel captionLabel;

	private HelpLinkLabel cancelLink;

	private Action cancelCallback;
}
