// ActionButton: a dialog button that shows a standard icon (by index) scaled to the current DPI.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal class ActionButton : Button
{
    private int iconIndex;
    private int iconSize = 16;
    private Image iconImage;

    /// <summary>The standard icon: 0 none, 1 OK, 2 Cancel, 3 Add, 4 Copy, 5 Edit, 6 Remove.</summary>
    [DefaultValue(0)]
    public int IconIndex
    {
        get { return iconIndex; }
        set { iconIndex = value; UpdateIcon(); }
    }

    /// <summary>The icon size at 96 dpi.</summary>
    [DefaultValue(16)]
    public int g
    {
        get { return iconSize; }
        set { iconSize = value; UpdateIcon(); }
    }

    /// <summary>An explicit icon, shown instead of the standard one.</summary>
    public Image h
    {
        get { return iconImage; }
        set { iconImage = value; UpdateIcon(); }
    }

    /// <summary>The images of a standard icon, in the sizes available.</summary>
    public static Image[] GetIconImages(int index)
    {
        switch (index)
        {
            case 1: return ImageArrayCatalog.ImageArray44;
            case 2: return ImageArrayCatalog.ImageArray45;
            case 3: return ImageArrayCatalog.ImageArray06;
            case 4: return ImageArrayCatalog.ImageArray01;
            case 5: return ImageArrayCatalog.ImageArray09;
            case 6: return ImageArrayCatalog.ImageArray17;
            default: return null;
        }
    }

    protected override void OnDpiChangedAfterParent(EventArgs e)
    {
        base.OnDpiChangedAfterParent(e);
        UpdateIcon();
    }

    protected override void OnHandleCreated(EventArgs e)
    {
        base.OnHandleCreated(e);
        UpdateIcon();
    }

    private void UpdateIcon()
    {
        if (iconImage != null)
        {
            Image = iconImage;
            return;
        }
        Image[] images = GetIconImages(iconIndex);
        Image = images == null || images.Length == 0 ? null : DpiScaling.FindClosestImage(images, DpiScaling.ScaleValue(iconSize, ControlDpi.Of(this)));
    }
}
