/*
 * Builds a fixed dialog with a title, message, hint and Yes, Retry and Cancel buttons that report
 * the choice through DialogResult, with Enter mapped to Retry and Escape to Cancel.
 */
using System.Windows.Forms;

internal sealed class InputDialog : MainForm6
{
	private static readonly System.Drawing.Size MinimumFormSize = new System.Drawing.Size(536, 204);

	private System.ComponentModel.IContainer components;

	private TextLabel titleLabel;

	private TextLabel messageLabel;

	private HintLabel hintLabel;

	private SeparatorLine separatorLine;

	private ActionButton yesButton;

	private ActionButton retryButton;

	private ActionButton cancelButton;

	protected override bool RestoresPosition
	{
		get
		{
			return false;
		}
	}

	public InputDialog()
		: base(MinimumFormSize)
	{
		InitializeComponent();
	}

	protected override void ApplyDpiScaling(int dpi)
	{
		// Scales from the unscaled 536x204 constant each time, so repeated dpi changes never
		// compound.
		MinimumSize = new System.Drawing.Size(DpiScaling.ScaleValue(MinimumFormSize.Width, dpi), DpiScaling.ScaleValue(MinimumFormSize.Height, dpi));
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
		this.components = new System.ComponentModel.Container();
		this.titleLabel = new TextLabel();
		this.messageLabel = new TextLabel();
		this.hintLabel = new HintLabel();
		this.separatorLine = new SeparatorLine();
		this.yesButton = new ActionButton();
		this.retryButton = new ActionButton();
		this.cancelButton = new ActionButton();
		this.SuspendLayout();
		this.titleLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		this.titleLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(1902), 11f);
		this.titleLabel.Location = new System.Drawing.Point(24, 20);
		this.titleLabel.Name = ResourceStrings.GetString(1692);
		this.titleLabel.Size = new System.Drawing.Size(472, 24);
		this.titleLabel.TabIndex = 0;
		this.titleLabel.Text = ResourceStrings.GetString(1656);
		this.messageLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		this.messageLabel.Location = new System.Drawing.Point(24, 54);
		this.messageLabel.Name = ResourceStrings.GetString(1848);
		this.messageLabel.Size = new System.Drawing.Size(472, 22);
		this.messageLabel.Text = ResourceStrings.GetString(1834);
		this.hintLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		this.hintLabel.Location = new System.Drawing.Point(24, 78);
		this.hintLabel.Name = ResourceStrings.GetString(1311);
		this.hintLabel.Size = new System.Drawing.Size(472, 22);
		this.hintLabel.TabIndex = 1;
		this.hintLabel.Text = ResourceStrings.GetString(1285);
		this.separatorLine.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.separatorLine.Location = new System.Drawing.Point(0, 112);
		this.separatorLine.Name = ResourceStrings.GetString(1679);
		this.separatorLine.Size = new System.Drawing.Size(520, 2);
		this.yesButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		this.yesButton.DialogResult = DialogResult.Yes;
		this.yesButton.Location = new System.Drawing.Point(24, 124);
		this.yesButton.Margin = new Padding(4);
		this.yesButton.Name = ResourceStrings.GetString(1461);
		this.yesButton.Size = new System.Drawing.Size(84, 30);
		this.yesButton.TabIndex = 2;
		this.yesButton.Text = ResourceStrings.GetString(1422);
		this.yesButton.UseVisualStyleBackColor = true;
		this.retryButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.retryButton.DialogResult = DialogResult.Retry;
		this.retryButton.Location = new System.Drawing.Point(272, 124);
		this.retryButton.Name = ResourceStrings.GetString(1245);
		this.retryButton.Size = new System.Drawing.Size(140, 30);
		this.retryButton.TabIndex = 3;
		this.retryButton.Text = ResourceStrings.GetString(2683);
		this.retryButton.UseVisualStyleBackColor = true;
		this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.cancelButton.DialogResult = DialogResult.Cancel;
		this.cancelButton.Location = new System.Drawing.Point(420, 124);
		this.cancelButton.Margin = new Padding(4);
		this.cancelButton.Name = ResourceStrings.GetString(1434);
		this.cancelButton.Size = new System.Drawing.Size(76, 30);
		this.cancelButton.TabIndex = 4;
		this.cancelButton.Text = ResourceStrings.GetString(1821);
		this.cancelButton.UseVisualStyleBackColor = true;
		this.AcceptButton = this.retryButton;
		this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
		this.AutoScaleMode = AutoScaleMode.Dpi;
		this.CancelButton = this.cancelButton;
		this.ClientSize = new System.Drawing.Size(520, 166);
		this.Controls.Add(this.separatorLine);
		this.Controls.Add(this.messageLabel);
		this.Controls.Add(this.retryButton);
		this.Controls.Add(this.cancelButton);
		this.Controls.Add(this.yesButton);
		this.Controls.Add(this.hintLabel);
		this.Controls.Add(this.titleLabel);
		this.Font = new System.Drawing.Font(ResourceStrings.GetString(1467), 9.75f);
		this.Margin = new Padding(4);
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = ResourceStrings.GetString(1702);
		this.StartPosition = FormStartPosition.Manual;
		this.Text = ResourceStrings.GetString(1624);
		this.ResumeLayout(false);
	}
}
