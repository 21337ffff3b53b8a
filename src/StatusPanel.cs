/*
 * Shows a bottom-docked strip with a message, a help link and a close link. The strip stays hidden
 * until ShowMessage supplies text. ApplyTheme sets colours, offsets and border, then calls
 * UpdateLayout, which places both links to the right of the message and sizes the panel height to
 * the text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

sealed class StatusPanel : Panel
{
	/// <summary>
	/// MinValue lets the first ShowMessage call pass the two-minute check.
	/// </summary>
	private DateTime lastShown = DateTime.MinValue;
	private readonly TextLabel messageLabel;
	private readonly HelpLinkLabel helpLink;
	private readonly HelpLinkLabel closeLink;
	public StatusPanel(Control parent)
	{
		this.Visible = false;
		this.Dock = DockStyle.Bottom;
		this.BackColor = System.Drawing.Color.PaleGreen;
		messageLabel = new TextLabel();
		messageLabel.BackColor = System.Drawing.Color.PaleGreen;
		messageLabel.Parent = this;
		messageLabel.Text = "";
		messageLabel.AutoSize = true;
		messageLabel.Left = 2;
		messageLabel.Top = 5;
		helpLink = new HelpLinkLabel();
		helpLink.BackColor = System.Drawing.Color.PaleGreen;
		helpLink.Parent = this;
		helpLink.Text = ResourceStrings.GetString(38992);
		helpLink.AutoSize = true;
		helpLink.Top = 5;
		helpLink.Click += this.OnHelpClick;
		closeLink = new HelpLinkLabel();
		closeLink.BackColor = System.Drawing.Color.PaleGreen;
		closeLink.Parent = this;
		closeLink.Text = ResourceStrings.GetString(33685);
		closeLink.AutoSize = true;
		closeLink.Top = 5;
		closeLink.Click += this.OnCloseClick;
		// Runs before the panel joins its parent, so the theme colours replace the PaleGreen set
		// above.
		this.ApplyTheme();
		this.Parent = parent;
	}

	public void ApplyTheme()
	{
		if (AppSettings.Instance.UsesDarkTheme)
		{
			this.BackColor = ThemeColors.DarkBackground;
			messageLabel.ForeColor = System.Drawing.Color.FromArgb(0, 255, 0);
		}
		else
		{
			this.BackColor = System.Drawing.Color.PaleGreen;
			messageLabel.ForeColor = SystemColors.ControlText;
		}
		messageLabel.Highlighted = AppSettings.Instance.UsesDarkTheme;
		int top = (AppSettings.Instance.UsesDarkTheme ? 3 : 5);
		messageLabel.Top = top;
		helpLink.Top = top;
		closeLink.Top = top;
		this.BorderStyle = (AppSettings.Instance.UsesDarkTheme ? BorderStyle.FixedSingle : BorderStyle.None);
		this.UpdateLayout();
	}

	private void UpdateLayout()
	{
		try
		{
			helpLink.Left = messageLabel.Right;
			closeLink.Left = helpLink.Right;
			Size size = TextRenderer.MeasureText(messageLabel.Text, messageLabel.Font);
			// Height is the measured text height plus 8 pixels scaled to this control's DPI; a
			// failure here is logged as a warning rather than thrown.
			this.Height = size.Height + DpiScaling.ScaleValue(8, ControlDpi.Of(this));
		}
		catch (Exception ex)
		{
			Logger.LogWarning(ResourceStrings.GetString(33537) + ex.ToString());
		}
	}
	public void ShowMessage(string text)
	{
		// Calls made while silent, or within two minutes of the last shown message, are ignored.
		if (AppState.IsSilent)
		{
			return;
		}
		// A message arriving less than two minutes after the last one is dropped, not queued, and
		// does not reset the timer.
		TimeSpan timeSpan = DateTime.Now - lastShown;
		if (timeSpan.TotalMinutes < 2d)
		{
			return;
		}
		lastShown = DateTime.Now;
		messageLabel.Text = text;
		this.UpdateLayout();
		this.Show();
	}
	private void OnHelpClick(object sender, EventArgs e)
	{
		Help.ShowHelp(this, Endpoints.ImportUrl);
	}
	private void OnCloseClick(object sender, EventArgs e)
	{
		// closeLink's parent is this panel, so this hides the whole strip.
		closeLink.Parent.Hide();
	}
}
