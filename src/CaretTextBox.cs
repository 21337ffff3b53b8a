/*
 * Sizes a ToolStrip text box to fill the width its owner has left after the other visible items,
 * splitting it evenly among several such boxes. Callers can also move the caret to the end of the
 * text and receive key presses through a callback field.
 */
using System.Drawing;
using System.Windows.Forms;

// TextBox for ToolStrip that stretches over the free width of its owner
public class CaretTextBox : ToolStripTextBox
{
    public KeyPressEventHandler KeyPressCallback;

    public override Size GetPreferredSize(Size constrainingSize)
    {
        if (IsOnOverflow || Owner.Orientation == Orientation.Vertical)
        {
            return base.DefaultSize;
        }
        // Example: a display width of 600 minus a visible 20-wide overflow button with margin 2
        // leaves 578; a 100-wide label with margin 2 leaves 476; two text boxes with margin 2 each
        // leave 472, and 472 / 2 gives 236 each.
        int costrei = Owner.DisplayRectangle.Width;
        if (Owner.OverflowButton.Visible)
        {
            costrei = costrei - Owner.OverflowButton.Width - Owner.OverflowButton.Margin.Horizontal;
        }
        int textBoxCount = 0;
        foreach (ToolStripItem toolStripItem in Owner.Items)
        {
            if (toolStripItem.IsOnOverflow)
            {
                continue;
            }
            if (toolStripItem is CaretTextBox)
            {
                textBoxCount++;
                costrei -= toolStripItem.Margin.Horizontal;
            }
            else
            {
                costrei = costrei - toolStripItem.Width - toolStripItem.Margin.Horizontal;
            }
        }
        if (textBoxCount > 1)
        {
            costrei /= textBoxCount;
        }
        if (costrei < base.DefaultSize.Width)
        {
            costrei = base.DefaultSize.Width;
        }
        Size size = base.GetPreferredSize(constrainingSize);
        size.Width = costrei;
        return size;
    }

    public void PlaceCaretAtEnd()
    {
        if (!string.IsNullOrEmpty(this.Text))
        {
            SelectionStart = this.Text.Length;
            if (this.Text.Length > 1)
            {
                this.SelectionLength = 0;
            }
        }
    }

    protected override void OnKeyPress(KeyPressEventArgs e)
    {
        // Runs before base.OnKeyPress, so the callback sees each key ahead of KeyPress event
        // subscribers.
        KeyPressEventHandler handler = KeyPressCallback;
        if (handler != null) handler(this, e);
        base.OnKeyPress(e);
    }
}
