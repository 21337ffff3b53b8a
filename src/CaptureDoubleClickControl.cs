/*
 * A list view that drops item-state changes arriving within one second of a mouse capture change.
 * It handles a left double-click message itself, raising OnMouseDoubleClick with null arguments
 * and skipping default handling.
 */
using System;
using System.Windows.Forms;

internal class CaptureDoubleClickControl : ScaledListView
{
    private const int LVM_SETITEMSTATE = 0x102B;
    private DateTime LastMouseCaptureChanged = DateTime.MinValue;
    protected override void WndProc(ref Message m)
    {
        if (m.Msg == LVM_SETITEMSTATE)
        {
            var tm = DateTime.Now - this.LastMouseCaptureChanged;
            // The time since the last capture change decides whether this state change is
            // discarded or passed to the base handler.
            if (tm.TotalSeconds < 1.0)
            {
                return;
            }
        }
        else if (m.Msg == 0x0203)
        {//WM_LBUTTONDBLCLK
            OnMouseDoubleClick(null);
            return;
        }
        base.WndProc(ref m);
    }
    protected override void OnMouseCaptureChanged(EventArgs e)
    {
        this.LastMouseCaptureChanged = DateTime.Now;
        base.OnMouseCaptureChanged(e);
    }
}
