// ToolButton: a tool strip button whose Click handler is set as a property.
using System;
using System.Windows.Forms;

internal class ToolButton : ToolStripButton
{
    private EventHandler clickHandler;

    /// <summary>The Click handler.</summary>
    public EventHandler a
    {
        get { return clickHandler; }
        set
        {
            if (clickHandler != null)
            {
                Click -= clickHandler;
            }
            clickHandler = value;
            if (value != null)
            {
                Click += value;
            }
        }
    }
}
