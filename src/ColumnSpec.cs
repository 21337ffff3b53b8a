/*
 * Pairs a column with a fixed or flexible display mode.
 */
using System.Windows.Forms;

public class ColumnSpec
{
    public DisplayMode  Mode;
    public ColumnItem   Column;

    public ColumnSpec()
    {
    }

    public enum DisplayMode
    {
        Fixed =     0x0001,
        Flexible =  0x0002,
    }
}
