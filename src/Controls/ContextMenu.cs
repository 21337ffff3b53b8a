// ContextMenu: the program's context menu strip, with its items and Opening handler set as properties.
using System.ComponentModel;
using System.Windows.Forms;

internal class ContextMenu : ContextMenuStrip
{
    private CancelEventHandler openingHandler;

    public ContextMenu()
    {
    }

    public ContextMenu(IContainer container) : base(container)
    {
    }

    /// <summary>The menu items.</summary>
    [Browsable(false)]
    public ToolStripItem[] MenuItems
    {
        get
        {
            var ret = new ToolStripItem[Items.Count];
            Items.CopyTo(ret, 0);
            return ret;
        }
        set
        {
            Items.Clear();
            if (value != null)
            {
                Items.AddRange(value);
            }
        }
    }

    /// <summary>The Opening handler (updates the items' state before the menu shows).</summary>
    public CancelEventHandler OpeningHandler
    {
        get { return openingHandler; }
        set
        {
            if (openingHandler != null)
            {
                Opening -= openingHandler;
            }
            openingHandler = value;
            if (value != null)
            {
                Opening += value;
            }
        }
    }
}
