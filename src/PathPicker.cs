/*
 * Base for path pickers: a picture click calls the subclass's SelectPath and raises PathSelected
 * only when it reports a selection. The constructor assigns catalog image arrays for the normal
 * and hover states.
 */
using System;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;

public abstract class PathPicker : ResizableControl
{
    public EventHandler PathSelected;
    public string InitialDirectory = string.Empty;
    public string DialogTitle = string.Empty;
    protected abstract bool SelectPath();

    protected override void PictureClicked()
    {
        if (SelectPath() == false) return;
        PathSelected?.Invoke(this, new EventArgs());
    }
    public PathPicker()
    {
        ResetImages();
    }

    /// <summary>
    /// Public so callers can restore the catalog arrays after replacing them.
    /// </summary>
    public void ResetImages()
    {
        NormalImages = ImageArrayCatalog.ImageArray33;
        HoverImages = ImageArrayCatalog.ImageArray34;
    }
}
