// HintLabel: a label for explanatory hint text, drawn in a muted color.
using System.Drawing;
using System.Windows.Forms;

internal class HintLabel : TextLabel
{
    public HintLabel()
    {
        ForeColor = SystemColors.GrayText;
    }
}
