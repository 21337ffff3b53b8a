// ButtonBar: a DPI-aware tool strip whose items are set all at once.
using System.ComponentModel;
using System.Windows.Forms;

internal class ButtonBar : DpiAwareToolStrip
{
    /// <summary>The bar's items.</summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ToolStripItem[] a
    {
        get
        {
            var ret = new ToolStripItem[Items.Count];
            Items.CopyTo(ret, 0);
            return ret;
        }
        set
        {
            SuspendLayout();
            Items.Clear();
            if (value != null)
            {
                Items.AddRange(value);
            }
            ResumeLayout();
        }
    }
}
