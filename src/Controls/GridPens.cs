// GridPens: the pens the grid views draw their lines with (light theme; the dark theme uses ThemeColors.BorderColor).
using System.Drawing;

internal static class GridPens
{
    /// <summary>The line between cells and header columns.</summary>
    public static Pen GridLine
    {
        get { return SystemPens.ControlLight; }
    }
}
