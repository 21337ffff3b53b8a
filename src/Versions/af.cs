// af: the message bar above the Versions list: shows the progress or error text of the listing and a Close link that stops it.
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed class af : Panel
{
    /// <summary>Raised when the user closes the bar.</summary>
    public EventHandler e;

    private readonly TextLabel messageLabel;
    private readonly System.Windows.Forms.LinkLabel closeLink;

    public af()
    {
        this.messageLabel = new TextLabel();
        this.closeLink = new System.Windows.Forms.LinkLabel();
        this.SuspendLayout();
        this.messageLabel.AutoEllipsis = true;
        this.messageLabel.Dock = DockStyle.Fill;
        this.messageLabel.TextAlign = ContentAlignment.MiddleLeft;
        this.messageLabel.Padding = new Padding(4, 0, 0, 0);
        this.closeLink.AutoSize = true;
        this.closeLink.Dock = DockStyle.Right;
        this.closeLink.Padding = new Padding(0, 6, 4, 0);
        this.closeLink.Text = "Close";
        this.closeLink.LinkClicked += this.OnCloseClicked;
        this.Controls.Add(this.messageLabel);
        this.Controls.Add(this.closeLink);
        this.Height = 28;
        this.Visible = false;
        this.b(null, false);
        this.ResumeLayout(false);
    }

    /// <summary>Shows a message; an error is shown on a red background.</summary>
    public void b(string message, bool isError)
    {
        this.messageLabel.Text = message ?? string.Empty;
        this.BackColor = isError ? Color.MistyRose : SystemColors.Info;
        this.messageLabel.ForeColor = isError ? Color.DarkRed : SystemColors.InfoText;
    }

    private void OnCloseClicked(object sender, LinkLabelLinkClickedEventArgs args)
    {
        this.Visible = false;
        this.e?.Invoke(this, EventArgs.Empty);
    }
}
