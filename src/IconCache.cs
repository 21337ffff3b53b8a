using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IC = cylelin.ui.Properties.Resources;

/// <summary>Cache of file type icons for image lists of different DPI</summary>
public static class IconCache
{
    #region fields

    /// <summary>Index of the first default icon</summary>
    public const int KindZero = 0;

    /// <summary>Index of the second default icon, also used when a file icon cannot be loaded</summary>
    public const int KindOne = 1;

    /// <summary>Index of the third default icon</summary>
    public const int KindTwo = 2;

    /// <summary>Index of the fourth default icon</summary>
    public const int KindThree = 3;

    /// <summary>Index of the layout dependent icon in the default image lists</summary>
    public const int KindFour = 4;

    /// <summary>Index of the last default icon</summary>
    public const int KindFive = 5;

    /// <summary>The image index of each cached extension</summary>
    private static readonly Dictionary<string, int> iconIndices;

    /// <summary>The images of the first default icon</summary>
    private static readonly Image[] kindZeroImages;

    /// <summary>The images of the second default icon</summary>
    private static readonly Image[] kindOneImages;

    /// <summary>The images of the fourth default icon</summary>
    private static readonly Image[] kindThreeImages;

    /// <summary>The images of the third default icon</summary>
    private static readonly Image[] kindTwoImages;

    /// <summary>The layout dependent images for the standard layout</summary>
    private static readonly Image[] standardLayoutImages;

    /// <summary>The layout dependent images for the compact layout</summary>
    private static readonly Image[] compactLayoutImages;

    /// <summary>The image lists</summary>
    private static readonly Dictionary<int, ImageList> imageLists;

    #endregion

    #region Public methods

    /// <summary>Gets the list of images for the given DPI</summary>
    /// <param name="dpi">The requested DPI</param>
    /// <returns>The list of images</returns>
    public static ImageList GetImageList(int dpi)
    {
        var sync = iconIndices;

        lock (sync)
        {
            var key = Math.Max(96, dpi);
            if (imageLists.TryGetValue(key, out var list))
            {
                // Return referenced
                return list;
            }

            // Create file type icon lists
            var iconSize = DpiScaling.ScaleValue(16, key);
            var entries = new List<KeyValuePair<string, int>>(iconIndices);
            entries.Sort((a, b) => a.Value.CompareTo(b.Value));
            list = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(iconSize, iconSize) };
            AddDefaultImages(list, iconSize);
            foreach (var entry in entries)
            {
                AddFileIcon(list, entry.Key);
            }

            // Add it to cache
            imageLists.Add(key, list);
            return list;
        }
    }

    /// <summary>Applies the current layout to the layout dependent icon of the image lists</summary>
    public static void RefreshOverlayIcons()
    {
        lock (iconIndices)
        {
            foreach (var list in imageLists.Values)
            {
                list.Images[KindFour] = DpiScaling.FindClosestImage(AppSettings.Instance.UsesDarkTheme ? compactLayoutImages : standardLayoutImages, list.ImageSize.Height);
            }
        }
    }

    /// <summary>Gets the image index of certain file type</summary>
    /// <param name="ext">The extension</param>
    /// <returns>The index</returns>
    public static int GetIconIndex(string ext)
    {
        var index = KindZero;
        try
        {
            lock (iconIndices)
            {
                ext = LongPathFile.GetExtension(ext);
                if (string.IsNullOrEmpty(ext))
                {
                    return index;
                }

                if (iconIndices.TryGetValue(ext, out var cached))
                {
                    return cached;
                }

                // Do not load everything
                if (iconIndices.Count > 250)
                {
                    return index;
                }

                foreach (var list in imageLists.Values)
                {
                    AddFileIcon(list, ext);
                }

                // Appended after the default icons
                index = 6 + iconIndices.Count;
                iconIndices.Add(ext, index);
            }
        }
        catch (Exception ex)
        {
            Logger.LogError(string.Format(ResourceStrings.GetString(67019), ex));
        }

        return index;
    }

    #endregion

    #region Private methods

    /// <summary>Adds the default icons to the image list</summary>
    /// <param name="imageList">The image list</param>
    /// <param name="size">The icon size</param>
    private static void AddDefaultImages(ImageList imageList, int size)
    {
        imageList.Images.Add(DpiScaling.FindClosestImage(kindZeroImages, size));
        imageList.Images.Add(DpiScaling.FindClosestImage(kindOneImages, size));
        imageList.Images.Add(DpiScaling.FindClosestImage(kindTwoImages, size));
        imageList.Images.Add(DpiScaling.FindClosestImage(kindThreeImages, size));
        imageList.Images.Add(DpiScaling.FindClosestImage(AppSettings.Instance.UsesDarkTheme ? compactLayoutImages : standardLayoutImages, size));
        imageList.Images.Add(DpiScaling.FindClosestImage(ImageSets4.SecondSet, size));
    }

    /// <summary>Adds the icon of the file type to the image list</summary>
    /// <param name="imageList">The image list</param>
    /// <param name="extension">The extension</param>
    private static void AddFileIcon(ImageList imageList, string extension)
    {
        try
        {
            using (var icon = FileIconLoader.GetFileIcon(extension, imageList.ImageSize.Height > 16 ? 0 : 1, false))
            {
                imageList.Images.Add(icon);
            }
        }
        catch (Exception ex)
        {
            Logger.LogWarning(string.Format(ResourceStrings.GetString(66711), extension, ex));
            imageList.Images.Add(DpiScaling.FindClosestImage(kindOneImages, imageList.ImageSize.Height));
        }
    }

    #endregion

    #region  Constructors

    /// <summary>Loads the default images</summary>
    static IconCache()
    {
        iconIndices = new Dictionary<string, int>();
        imageLists = new Dictionary<int, ImageList>();

        // Load default images
        kindZeroImages = new[] { IC.Image127, IC.Image128, IC.Image129, IC.Image130, IC.Image131, IC.Image132, IC.Image133, IC.Image134 };
        kindOneImages = new[] { IC.aad, IC.aae, IC.aaf, IC.aag, IC.aah, IC.aai, IC.aaj, IC.aak };
        kindThreeImages = new[] { IC.Image1133, IC.Image1143, IC.Image1153, IC.Image1163, IC.Image1173, IC.Image1183, IC.Image1193, IC.Image1203 };
        kindTwoImages = new[] { IC.Image1293, IC.Image1303, IC.Image1313, IC.Image1323, IC.Image1333, IC.Image1343, IC.Image1353, IC.Image1363 };
        standardLayoutImages = new[] { IC.Image1502, IC.Image1512, IC.Image1522, IC.Image1532, IC.Image1542, IC.Image1552, IC.Image1562, IC.Image1572 };
        compactLayoutImages = new[] { IC.Image1582, IC.Image1592, IC.Image1602, IC.Image1612, IC.Image1622, IC.Image1632, IC.Image1642, IC.Image1652 };
    }

    #endregion
}
