// CellCollection: the paint style of a grid column's header or cells: colors, padding and text flags.
using System.Drawing;
using System.Windows.Forms;

public class CellCollection
{
    /// <summary>Background; Transparent leaves the row background.</summary>
    public Color BackColor { get; set; } = Color.Transparent;

    public Color ForeColor { get; set; } = SystemColors.ControlText;

    /// <summary>Space between the cell border and its text.</summary>
    public Padding Padding { get; set; } = new Padding(3, 0, 3, 0);

    /// <summary>The text flags for drawing the cell text: one line, vertically centred, no mnemonics.</summary>
    public TextFormatFlags GetTextFormatFlags()
    {
        return TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.Left;
    }
}
