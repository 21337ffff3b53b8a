// ToolbarPanel: a panel across the top of a view that lays out its controls in a row: left, centre and right.
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

internal class ToolbarPanel : Panel
{
    /// <summary>The controls on the panel, set all at once.</summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Control[] a
    {
        get
        {
            var ret = new Control[Controls.Count];
            Controls.CopyTo(ret, 0);
            return ret;
        }
        set
        {
            SuspendLayout();
            Controls.Clear();
            if (value != null)
            {
                Controls.AddRange(value);
            }
            ResumeLayout();
        }
    }

    /// <summary>Places the left-anchored controls on the left half, the centred ones in the middle and the right-anchored ones on the right half.</summary>
    protected override void OnLayout(LayoutEventArgs levent)
    {
        base.OnLayout(levent);
        Control[] controls = Controls.Cast<Control>().Where(aControl => aControl.Visible || !IsHandleCreated).ToArray();
        if (controls.Length == 0)
        {
            return;
        }
        int gap = DpiScaling.ScaleValue(3, ControlDpi.Of(this));
        Control[] centre = controls.Where(aControl => (aControl.Anchor & (AnchorStyles.Left | AnchorStyles.Right)) == AnchorStyles.None).ToArray();
        Control[] left = controls.Where(aControl => (aControl.Anchor & AnchorStyles.Left) != 0).ToArray();
        Control[] right = controls.Where(aControl => (aControl.Anchor & (AnchorStyles.Left | AnchorStyles.Right)) == AnchorStyles.Right).ToArray();
        int height = controls.Max(aControl => aControl.Height);
        int centreWidth = centre.Sum(aControl => aControl.Width + gap);
        int side = Math.Max(0, (ClientSize.Width - Padding.Horizontal - centreWidth - gap) / 2);
        int x = Padding.Left;
        foreach (Control control in left)
        {
            int width = Math.Max(0, side / left.Length - (left.Length > 1 ? gap : 0));
            control.SetBounds(x, Padding.Top + (height - control.Height) / 2, width, control.Height);
            x += width + gap;
        }
        x = Padding.Left + side + gap;
        foreach (Control control in centre)
        {
            control.SetBounds(x, Padding.Top + (height - control.Height) / 2, control.Width, control.Height);
            x += control.Width + gap;
        }
        foreach (Control control in right)
        {
            int width = Math.Max(0, side / right.Length - (right.Length > 1 ? gap : 0));
            control.SetBounds(x, Padding.Top + (height - control.Height) / 2, width, control.Height);
            x += width + gap;
        }
        Height = height + Padding.Vertical;
    }
}
