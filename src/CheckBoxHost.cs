/*
 * Hosts a transparent-backed CheckBox on a ToolStrip or StatusStrip, exposes its Checked state and
 * forwards each CheckedChanged to the CheckedChangedCallback field, passing the CheckBox itself as
 * sender.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

// Toolstrip fix for embeded control (CheckBox)
[ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.StatusStrip)]
public class CheckBoxHost : ToolStripControlHost
{
    public EventHandler CheckedChangedCallback;

    public CheckBoxHost() : 
        base(new CheckBox() { BackColor = Color.Transparent })
    {
        ((CheckBox)Control).CheckedChanged += new EventHandler(Fire_CheckedChanged);
    }

    public bool Checked
    {
        get { return ((CheckBox)Control).Checked; }
        set { ((CheckBox)Control).Checked = value; }
    }

    protected override void OnMouseLeave(EventArgs e)
    {
        base.OnMouseLeave(e);
        // Gives focus back to the owning strip once the pointer leaves, so the check box does not
        // keep keyboard focus.
        Parent.Focus();
    }

    void Fire_CheckedChanged(object sender, EventArgs e)
    {
        EventHandler handler = CheckedChangedCallback;
        if (handler != null) handler(sender, e);
    }
}
