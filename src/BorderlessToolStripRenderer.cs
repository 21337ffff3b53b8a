/*
 * Draws tool strips in the professional style but without a border, scaling arrows for DPI first.
 */
using System.Windows.Forms;

public class BorderlessToolStripRenderer : ToolStripProfessionalRenderer
{
    protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
    {
        DpiScaling.ScaleArrowRendererDpi(e);
        base.OnRenderArrow(e);
    }
    protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
    {
    }
}
