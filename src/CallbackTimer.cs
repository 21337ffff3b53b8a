using System;
using System.Windows.Forms;

/// <summary>Timer extensions</summary>
internal sealed class CallbackTimer: Timer
{
    public EventHandler TickCallback;
    /// <summary>
    /// Raises the <see cref="E:Tick" /> event.
    /// </summary>
    /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
    protected override void OnTick(EventArgs e)
    {
        // The callback runs before base.OnTick, so it precedes any handlers subscribed to the Tick
        // event.
        if (null != this.TickCallback)
        {
            this.TickCallback.Invoke(this, e);
        }

        base.OnTick(e);
    }
}
