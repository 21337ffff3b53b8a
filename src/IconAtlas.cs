/*
 * Cuts cursor icons out of one sprite sheet per size and makes small square PNG thumbnails that
 * travel as base64 text. Each entry's Sprites property indexes a lazily built table, so the first
 * access loads every sheet for every size. LoadImageAsBase64 shrinks an image file to at most 128
 * pixels square and encodes it. DecodeThumbnail accepts only data within those limits and redraws
 * it at the size the caller asks for. Both go through RenderSquare.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

internal static class IconAtlas
{
    internal sealed class IconEntry
    {
        public readonly string Name;

        public readonly string Label;

        public readonly int Index;

        /// <summary>
        /// Element i of the result is the icon drawn at Sizes[i] pixels, because LoadSprites fills
        /// the cache in that order.
        /// </summary>
        public Image[] Sprites => SpriteCache.Value[Index];

        public IconEntry(string name, string label, int index)
        {
            this.Name = name;
            this.Label = label;
            this.Index = index;
        }
    }

    /// <summary>
    /// Index is the icon's column in every sheet, so it must match the entry's position in this
    /// array.
    /// </summary>
    public static readonly IconEntry[] Entries = new IconEntry[20]
    {
        new IconEntry("MouseTool.Arrow", "MouseCursor.Arrow", 0),
        new IconEntry("MouseTool.Pan", "MouseCursor.Pan", 1),
        new IconEntry("MouseTool.Magnify", "MouseCursor.Magnify", 2),
        new IconEntry("MouseTool.Resize", "MouseCursor.Resize", 3),
        new IconEntry("MouseTool.Rotate", "MouseCursor.Rotate", 4),
        new IconEntry("MouseTool.DiagSizing", "MouseCursor.DiagSizing", 5),
        new IconEntry("MouseTool.VertSizing", "MouseCursor.VertSizing", 6),
        new IconEntry("MouseTool.HorizSizing", "MouseCursor.HorizSizing", 7),
        new IconEntry("MouseTool.Hand", "MouseCursor.Hand", 8),
        new IconEntry("MouseTool.Cross", "MouseCursor.Cross", 9),
        new IconEntry("MouseTool.FreeTransform", "MouseCursor.FreeTransform", 10),
        new IconEntry("MouseTool.Skew", "MouseCursor.FreeTransform", 11),
        new IconEntry("MouseTool.Distort", "MouseCursor.FreeTransform", 12),
        new IconEntry("MouseTool.Warp", "MouseCursor.FreeTransform", 13),
        new IconEntry("MouseTool.Line", "MouseCursor.FreeTransform", 14),
        new IconEntry("MouseTool.Eyedropper", "MouseCursor.FreeTransform", 15),
        new IconEntry("MouseTool.SquiggleEraser", "MouseCursor.FreeTransform", 16),
        new IconEntry("MouseTool.SaltPepperEraser", "MouseCursor.FreeTransform", 17),
        new IconEntry("MouseTool.StretchHand", "MouseCursor.FreeTransform", 18),
        new IconEntry("MouseTool.ColorPickup", "MouseCursor.FreeTransform", 19)
    };

    private static readonly int[] Sizes = new int[8] { 16, 20, 24, 28, 32, 36, 40, 48 };

    private static readonly Lazy<Image[][]> SpriteCache = new Lazy<Image[][]>(LoadSprites);

    private static Image[][] LoadSprites()
    {
        Bitmap bitmap = null;
        // Builds one row per entry and one slot per size.
        Image[][] imageCache = (from _ in Entries
                                select new Image[Sizes.Length]).ToArray();
        for (int i = 0; i < Sizes.Length; i++)
        {
            int size = Sizes[i];
            // Each size has its own sheet resource, for example "MOUSE_24" for size 24.
            bitmap = (Bitmap)cylelin.ui.Properties.Resources.ResourceManager.GetObject("MOUSE_" + size);
            for (int j = 0; j < Entries.Length; j++)
            {
                // Icons sit side by side. At size 24, entry 3 is cut from x 72 to 96, so each
                // sheet must be at least Entries.Length times size wide.
                imageCache[j][i] = bitmap.Clone(new Rectangle(j * size, 0, size, size), PixelFormat.Format32bppArgb);
            }
        }

        return imageCache;
    }

    public static IconEntry FindEntryByName(string name)
    {
        // Returns null when no entry has that name.
        return Entries.FirstOrDefault((IconEntry _) => _.Name == name);
    }

    public static string LoadImageAsBase64(string path)
    {
        using FileStream stream = File.OpenRead(path);
        using Image image = Image.FromStream(stream, useEmbeddedColorManagement: false, validateImageData: true);
        if (image.Width > 8192 || image.Height > 8192)
        {
            throw new ArgumentException("Image dimensions exceed maximum allowed size of 8192x8192");
        }

        // The side limit alone still allows 8000x8000 (64,000,000 pixels), so this also caps the
        // total area.
        if ((long)image.Width * (long)image.Height > 32000000)
        {
            throw new ArgumentException("Image dimensions exceed maximum allowed size of 8192x8192");
        }

        using Bitmap bitmap = RenderSquare(image, Math.Min(128, Math.Max(image.Width, image.Height)));
        using MemoryStream memoryStream = new MemoryStream();
        bitmap.Save(memoryStream, ImageFormat.Png);
        return Convert.ToBase64String(memoryStream.ToArray());
    }

    public static Bitmap DecodeThumbnail(string data, int size)
    {
        if (string.IsNullOrEmpty(data))
        {
            return null;
        }

        try
        {
            // Base64 uses four characters for three bytes, so this allows about 98,304 bytes of
            // image data.
            if (data.Length > 131072)
            {
                throw new ArgumentException("Image data exceeds maximum allowed size");
            }

            using MemoryStream stream = new MemoryStream(Convert.FromBase64String(data));
            using Image image = Image.FromStream(stream, useEmbeddedColorManagement: false, validateImageData: true);
            // 128 matches the largest square that LoadImageAsBase64 writes.
            if (image.Width > 128 || image.Height > 128)
            {
                throw new ArgumentException("Image dimensions exceed maximum allowed size");
            }

            return RenderSquare(image, size);
        }
        catch (Exception ex)
        {
            // Errors from bad base64, unreadable images and the size checks above all end here, so
            // callers see only a null result.
            Logger.LogWarning("Failed to load base64 image: " + ex.Message);
            return null;
        }
    }

    /// <summary>
    /// Fits the source inside a transparent square of the given side, keeping its aspect ratio and
    /// centring it. The caller owns the returned bitmap.
    /// </summary>
    private static Bitmap RenderSquare(Image source, int size)
    {
        Bitmap bitmap = new Bitmap(size, size, PixelFormat.Format32bppArgb);
        using Graphics graphics = Graphics.FromImage(bitmap);
        using ImageAttributes imageAttributes = new ImageAttributes();
        graphics.Clear(Color.Transparent);
        graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
        graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
        // SourceCopy writes the source pixels, alpha included, directly over the cleared
        // background instead of blending with it.
        graphics.CompositingMode = CompositingMode.SourceCopy;
        // Mirrored wrapping lets the bicubic filter sample reflected pixels at the edges instead
        // of an empty border.
        imageAttributes.SetWrapMode(WrapMode.TileFlipXY);
        double scale = Math.Min((double)size / (double)source.Width, (double)size / (double)source.Height);
        int width = Math.Max(1, (int)Math.Round((double)source.Width * scale));
        int height = Math.Max(1, (int)Math.Round((double)source.Height * scale));
        // Continuing the 300x150 example at size 128, the scale is 128/300, so the drawn size is
        // 128x64 at offset (0, 32).
        graphics.DrawImage(source, new Rectangle((size - width) / 2, (size - height) / 2, width, height), 0, 0, source.Width, source.Height, GraphicsUnit.Pixel, imageAttributes);
        return bitmap;
    }
}
