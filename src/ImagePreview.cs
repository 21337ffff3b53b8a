/*
 * Keeps one shared image viewer control with a context menu, and turns raw bytes into images for
 * it to show. CreateViewer sets the static viewer field that ShowImage, HideViewer and every menu
 * action read, so it has to run first. Either loader returns a displayable Image plus a
 * LoadedImage carrying metadata; ShowImage then stores that metadata in CurrentImage, hands the
 * image to the viewer and hides the text and CSV panels. HideViewer clears both the metadata and
 * the viewer's image. Menu handlers read the viewer and CurrentImage when they run, not when the
 * menu is built.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;

internal static class ImagePreview
{
    /// <summary>
    /// Replaced on each CreateViewer call, so later calls act on the newest viewer.
    /// </summary>
    private static ImageViewer viewer;

    /// <summary>
    /// Set by ShowImage and cleared by HideViewer.
    /// </summary>
    private static LoadedImage currentImage;

    public static ImageViewer Viewer
    {
        get
        {
            return viewer;
        }
    }

    public static LoadedImage CurrentImage
    {
        get
        {
            return currentImage;
        }
        private set
        {
            currentImage = value;
        }
    }

    public static Control CreateViewer()
    {
        ContextMenuStrip contextMenuStrip;
        viewer = new ImageViewer
        {
            Dock = DockStyle.Fill
        };
        contextMenuStrip = GetContextMenu();
        viewer.ContextMenuStrip = contextMenuStrip;
        // Ties the menu's lifetime to the viewer so the menu is disposed along with it.
        viewer.Disposed += delegate
        {
            contextMenuStrip.Dispose();
        };
        return viewer;
    }

    private static ContextMenuStrip GetContextMenu()
    {
        AppMenuItem firstMenuItem = new AppMenuItem
        {
            Text = ResourceStrings.GetString(107737),
            ImagesProvider = () => ImageArrayCatalog.ImageArray01
        };
        firstMenuItem.ClickHandler = delegate
        {
            // Copies the viewer's own image, not the LoadedImage metadata held in CurrentImage.
            ClipboardHelper.CopyImageToClipboard(viewer.CurrentImage);
        };
        AppMenuItem fourthMenuItem = new AppMenuItem
        {
            Text = ResourceStrings.GetString(107749),
            ImagesProvider = () => ImageArrayCatalog.ImageArray01
        };
        fourthMenuItem.ClickHandler = delegate
        {
            LoadedImage loaded = CurrentImage;
            // Passes null when no metadata is loaded.
            ClipboardHelper.CopyText(loaded == null ? null : loaded.ObjectPath);
        };
        AppMenuItem secondMenuItem = new AppMenuItem
        {
            Text = ResourceStrings.GetString(107541),
            ImagesProvider = () => IconSets.FirstIconSet
        };
        secondMenuItem.ClickHandler = delegate
        {
            viewer.FitToWindow();
        };
        AppMenuItem thirdMenuItem = new AppMenuItem
        {
            Text = ResourceStrings.GetString(107547),
            ImagesProvider = () => IconSets.SecondIconSet
        };
        thirdMenuItem.ClickHandler = delegate
        {
            viewer.ResetZoom();
        };
        AppMenuItem fifthMenuItem = new AppMenuItem
        {
            Text = ResourceStrings.GetString(107574),
            ImagesProvider = () => IconSets.ThirdIconSet,
            ShortcutKeyDisplayString = ResourceStrings.GetString(107605)
        };
        fifthMenuItem.ClickHandler = delegate
        {
            viewer.ZoomIn();
        };
        AppMenuItem sixthMenuItem = new AppMenuItem
        {
            Text = ResourceStrings.GetString(107603),
            ImagesProvider = () => IconSets.FourthIconSet,
            ShortcutKeyDisplayString = ResourceStrings.GetString(107610)
        };
        sixthMenuItem.ClickHandler = delegate
        {
            viewer.ZoomOut();
        };
        // This item and the next are disabled status lines; the opening handler fills in their
        // text.
        AppMenuItem seventhMenuItem = new AppMenuItem
        {
            Enabled = false
        };
        AppMenuItem eighthMenuItem = new AppMenuItem
        {
            Enabled = false,
            Images = ButtonImages.PrimaryImages
        };
        ContextMenu contextMenuStrip = new ContextMenu();
        AppMenuItem pathInfoItem = new AppMenuItem
        {
            Text = ResourceStrings.GetString(107608),
            ImagesProvider = () => ImageArrayCatalog.ImageArray01
        };
        pathInfoItem.ClickHandler = delegate
        {
            ClipboardHelper.CopyText(UrlHelper.BuildDefaultUrl(SessionState.Path, SessionState.First));
        };
        AppMenuItem sizeInfoItem = new AppMenuItem
        {
            Text = ResourceStrings.GetString(107593),
            ImagesProvider = () => ImageArrayCatalog.ImageArray01
        };
        sizeInfoItem.ClickHandler = delegate
        {
            ClipboardHelper.CopyText(string.Format(ResourceStrings.GetString(104854), viewer.ImageSize.Width) +
                 string.Format(ResourceStrings.GetString(104877), viewer.ImageSize.Height));
        };
        AppMenuItem detailedInfoItem = new AppMenuItem
        {
            Text = ResourceStrings.GetString(107619),
            ImagesProvider = () => ImageArrayCatalog.ImageArray01
        };
        detailedInfoItem.ClickHandler = delegate
        {
            ClipboardHelper.CopyText(string.Format(ResourceStrings.GetString(104788), UrlHelper.BuildDefaultUrl(SessionState.Path, SessionState.First),
                viewer.ImageSize.Width, viewer.ImageSize.Height,
                SessionState.First.Size));
        };
        // The array order sets the menu layout: copy actions, a separator, view actions, a
        // separator, then the two status lines.
        contextMenuStrip.MenuItems = new ToolStripItem[13]
        {
            firstMenuItem,
            fourthMenuItem,
            pathInfoItem,
            sizeInfoItem,
            detailedInfoItem,
            new ToolStripSeparator(),
            secondMenuItem,
            thirdMenuItem,
            fifthMenuItem,
            sixthMenuItem,
            new ToolStripSeparator(),
            seventhMenuItem,
            eighthMenuItem
        };
        // Runs each time the menu opens, so enabled states and status text match the viewer at
        // that moment.
        contextMenuStrip.OpeningHandler = delegate
        {
            firstMenuItem.Enabled = secondMenuItem.Enabled = thirdMenuItem.Enabled = viewer.HasImage;
            // Also needs CurrentImage, because the copied path comes from its ObjectPath.
            fourthMenuItem.Enabled = viewer.HasImage && CurrentImage != null;
            fifthMenuItem.Enabled = viewer.CanZoomIn;
            sixthMenuItem.Enabled = viewer.CanZoomOut;
            // Zoom is multiplied by 100 before formatting, e.g. a Zoom of 1.5 is passed as 150.
            seventhMenuItem.Text = string.Format(ResourceStrings.GetString(106145), viewer.Zoom * 100.0);
            Size imageSize = viewer.ImageSize;
            eighthMenuItem.Text = string.Format(ResourceStrings.GetString(106211), imageSize.Width, imageSize.Height);
        };
        return contextMenuStrip;
    }

    public static void SetMenuFlags(int dpi)
    {
        if (viewer != null)
        {
            // Scales the menu items from a 16-pixel base to the given dpi; does nothing if
            // CreateViewer has not run yet.
            DpiScaling.ScaleToolStripItems(viewer.ContextMenuStrip, 16, dpi);
        }
    }

    public static bool TryLoadImage(byte[] data, out Image image, out LoadedImage loadedImage)
    {
        image = null;
        loadedImage = null;
        try
        {
            // Image.FromStream needs its stream to stay open as long as the image lives, so the
            // image is copied into a new Bitmap and the stream and source image can then be
            // disposed.
            using (MemoryStream stream = new MemoryStream(data, false))
            using (Image image2 = Image.FromStream(stream))
            {
                // Records the byte length of the input; the third argument is null here, while the
                // decoder path passes a resource string.
                LoadedImage loadedImage2 = new LoadedImage(image2, data.Length, null);
                image = new Bitmap(image2);
                loadedImage = loadedImage2;
            }
        }
        catch
        {
        }
        // Any exception is swallowed, and the method then returns false with both out values null.
        return image != null;
    }

    public static bool TryLoadImageWithDecoder(byte[] data, out Image image, out LoadedImage loadedImage)
    {
        image = null;
        loadedImage = null;
        try
        {
            using (ImageDecoder decoder = new ImageDecoder())
            {
                // The rendered image is returned as is, with no copy, and is used after the
                // decoder is disposed.
                image = decoder.Render(data);
                loadedImage = new LoadedImage(image, data.Length, ResourceStrings.GetString(109391));
            }
        }
        catch
        {
            // If Render succeeded but building the LoadedImage threw, this frees the rendered
            // image so no half-filled result escapes.
            image?.Dispose();
            image = null;
        }
        return image != null;
    }

    public static void ShowImage(Image image, LoadedImage loadedImage)
    {
        // The metadata is stored before the image is set, so both describe the same picture.
        CurrentImage = loadedImage;
        viewer.SetImage(image);
        // Hides the other preview panels so only the image view is shown.
        TextViewer.HidePanel();
        CsvPreviewPanel.SetViewVisible(false);
        viewer.Visible = true;
        viewer.BringToFront();
    }

    public static void HideViewer()
    {
        CurrentImage = null;
        // The viewer is hidden first and then its image is cleared.
        viewer.Visible = false;
        viewer.SetImage(null);
    }
}
