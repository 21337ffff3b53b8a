// ThemeColors: the colors of the dark theme (on while AppSettings.UsesDarkTheme is set).
using System.Drawing;

internal static class ThemeColors
{
    /// <summary>Window and panel background.</summary>
    public static readonly Color DarkBackground = Color.FromArgb(32, 32, 32);
    /// <summary>Normal text.</summary>
    public static readonly Color TextColor = Color.FromArgb(240, 240, 240);
    /// <summary>Background of input fields.</summary>
    public static readonly Color Input = Color.FromArgb(45, 45, 45);
    /// <summary>Disabled or secondary text.</summary>
    public static readonly Color Muted = Color.FromArgb(150, 150, 150);
    /// <summary>Borders, separators (dark side) and grid lines.</summary>
    public static readonly Color BorderColor = Color.FromArgb(85, 85, 85);
    /// <summary>Separators (light side) and disabled borders.</summary>
    public static readonly Color o = Color.FromArgb(60, 60, 60);
    /// <summary>Background of selected items.</summary>
    public static readonly Color SelectionBackColor = Color.FromArgb(0, 84, 153);
    /// <summary>Text of selected items.</summary>
    public static readonly Color e = Color.White;
    /// <summary>Background of column headers and buttons.</summary>
    public static readonly Color HeaderBackColor = Color.FromArgb(51, 51, 51);
    /// <summary>Background of grid cells.</summary>
    public static readonly Color CellBackColor = Color.FromArgb(40, 40, 40);
    /// <summary>Background of unselected page tabs (preview pager).</summary>
    public static readonly Color p = Color.FromArgb(45, 45, 45);
    /// <summary>Background of unselected tab pages.</summary>
    public static readonly Color t = Color.FromArgb(43, 43, 43);
    /// <summary>Progress bar track.</summary>
    public static readonly Color u = Color.FromArgb(45, 45, 45);
    /// <summary>Progress bar fill.</summary>
    public static readonly Color v = Color.FromArgb(6, 176, 37);
}
