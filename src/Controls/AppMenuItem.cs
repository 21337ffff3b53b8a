// AppMenuItem: a menu item whose icon, click and drop-down handlers and sub items are set as properties.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal class AppMenuItem : ToolStripMenuItem
{
    private Image[] images;
    private EventHandler clickHandler;
    private EventHandler dropDownOpeningHandler;

    /// <summary>The icon in the sizes available; DpiScaling picks the one that fits the current DPI.</summary>
    public Image[] Images
    {
        get { return images ?? ImagesProvider?.Invoke(); }
        set
        {
            images = value;
            if (value != null && value.Length != 0)
            {
                Image = DpiScaling.FindClosestImage(value, 16);
            }
        }
    }

    /// <summary>Supplies the icon images when they are needed (for icons that follow the theme).</summary>
    public Func<Image[]> ImagesProvider { get; set; }

    /// <summary>The Click handler.</summary>
    public EventHandler ClickHandler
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

    /// <summary>The DropDownOpening handler.</summary>
    public EventHandler DropDownOpeningHandler
    {
        get { return dropDownOpeningHandler; }
        set
        {
            if (dropDownOpeningHandler != null)
            {
                DropDownOpening -= dropDownOpeningHandler;
            }
            dropDownOpeningHandler = value;
            if (value != null)
            {
                DropDownOpening += value;
            }
        }
    }

    /// <summary>The drop-down items.</summary>
    [Browsable(false)]
    public ToolStripItem[] SubItems
    {
        get
        {
            var ret = new ToolStripItem[DropDownItems.Count];
            DropDownItems.CopyTo(ret, 0);
            return ret;
        }
        set
        {
            DropDownItems.Clear();
            if (value != null)
            {
                DropDownItems.AddRange(value);
            }
        }
    }
}
