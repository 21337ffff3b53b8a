/*
 * Makes a ToolStripLabel act as a never-underlined link that takes ActiveLinkColor while the
 * pointer is over it and goes back to HelpLinkLabel.dzb when the pointer leaves. Clicks reach the
 * ClickCallback field before the base Click handling.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;

// LinkToolStripLabel: label with link color based on mouse positioning events
[ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.StatusStrip)]
public class LinkLabel : ToolStripLabel
{
    public EventHandler ClickCallback;

    public LinkLabel()
    {
        IsLink = true;
        LinkColor = HelpLinkLabel.dzb;
        // Visited links keep the same color, so clicking does not leave the label recolored.
        VisitedLinkColor = LinkColor;
        ActiveLinkColor = HelpLinkLabel.b;
        TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        Margin = new Padding(0, 0, 0, 0);
        LinkBehavior = LinkBehavior.NeverUnderline;
    }

    protected override void OnMouseEnter(EventArgs e)
    {
        base.OnMouseEnter(e);
        LinkColor = ActiveLinkColor;
    }

    protected override void OnMouseLeave(EventArgs e)
    {
        base.OnMouseLeave(e);
        LinkColor = HelpLinkLabel.dzb;
    }

    protected override void OnClick(EventArgs e)
    {
        EventHandler handler = this.ClickCallback;
        if (handler != null) handler(this, e);
        base.OnClick(e);
    }
}
