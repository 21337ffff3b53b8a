/*
 * Shrinks a rectangle inward by each side of a Padding, with no clamping, so oversized padding
 * yields negative sizes.
 */
using System.Drawing;
using System.Windows.Forms;

internal sealed class PaddingHelper {
    public static Rectangle DeflateByPadding(Rectangle bounds, Padding padding) {
        bounds.X += padding.Left;
        bounds.Width -= padding.Left + padding.Right;
        bounds.Y += padding.Top;
        bounds.Height -= padding.Top + padding.Bottom;
        return bounds;
    }
}
