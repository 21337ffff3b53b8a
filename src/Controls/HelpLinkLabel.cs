// HelpLinkLabel: a label that works as a link: hand cursor, hover color, and it opens its help topic (a web address) when clicked.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

internal class HelpLinkLabel : TextLabel
{
    /// <summary>The link color of the program's links.</summary>
    public static Color dzb = Color.FromArgb(0, 102, 204);

    /// <summary>The color of a link while it is pressed or pointed at.</summary>
    public static Color b = Color.FromArgb(38, 135, 200);

    private Color normalColor;
    private bool hovering;

    /// <summary>Called when the link is clicked.</summary>
    public EventHandler e;

    public HelpLinkLabel()
    {
        Cursor = Cursors.Hand;
        ForeColor = dzb;
        HoverColor = b;
        Highlighted = true;
    }

    /// <summary>The help topic (address) opened on click; empty when the owner handles the click.</summary>
    [DefaultValue("")]
    public string HelpTopic { get; set; } = string.Empty;

    /// <summary>The text color while the mouse is over the link.</summary>
    public Color HoverColor { get; set; }

    protected override void OnMouseEnter(EventArgs ea)
    {
        base.OnMouseEnter(ea);
        if (Enabled && !hovering)
        {
            hovering = true;
            normalColor = ForeColor;
            ForeColor = HoverColor;
        }
    }

    protected override void OnMouseLeave(EventArgs ea)
    {
        base.OnMouseLeave(ea);
        if (hovering)
        {
            hovering = false;
            ForeColor = normalColor;
        }
    }

    protected override void OnClick(EventArgs ea)
    {
        base.OnClick(ea);
        e?.Invoke(this, ea);
        OpenTopic(HelpTopic);
    }

    /// <summary>Opens a help topic (a web address) in the default browser.</summary>
    public static void OpenTopic(string topic)
    {
        if (string.IsNullOrEmpty(topic))
        {
            return;
        }
        try
        {
            Process.Start(new ProcessStartInfo(topic) { UseShellExecute = true });
        }
        catch (Exception ex) when (ex is Win32Exception || ex is InvalidOperationException || ex is System.IO.FileNotFoundException)
        {
            MessageBox.Show(topic, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
