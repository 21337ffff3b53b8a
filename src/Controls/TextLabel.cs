// TextLabel: the program's plain label; a highlighted label keeps its own fore color when a theme is applied.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal class TextLabel : Label
{
    private Font normalFont;

    /// <summary>Keeps the label's own ForeColor (error, warning or emphasis text) when the theme colors are applied.</summary>
    [DefaultValue(false)]
    public bool Highlighted { get; set; }

    /// <summary>Underlines the text while the mouse is over the label.</summary>
    [DefaultValue(false)]
    public bool AutoUnderline { get; set; }

    protected override void OnMouseEnter(EventArgs e)
    {
        base.OnMouseEnter(e);
        if (AutoUnderline && Enabled && normalFont == null)
        {
            normalFont = Font;
            Font = new Font(normalFont, normalFont.Style | FontStyle.Underline);
        }
    }

    protected override void OnMouseLeave(EventArgs e)
    {
        base.OnMouseLeave(e);
        if (normalFont != null)
        {
            Font underlined = Font;
            Font = normalFont;
            normalFont = null;
            underlined.Dispose();
        }
    }
}
