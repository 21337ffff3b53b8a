/*
 * Supplies five fixed sets of eight bitmaps from the project resources, each exposed as a
 * read-only property. Each array is built on first access through Lazy<T> in its default
 * thread-safe mode, so every later read, from any thread, returns that same array instance.
 * Callers therefore share each array, and a change written into one of its slots is seen by every
 * other caller.
 */
using cylelin.ui.Properties;
using System;
using System.Drawing;

internal static class IconSets2
{
    /// <summary>
    /// Element order is the listing order, so index 0 is Picture193 and index 7 is ResourceBitmap5;
    /// every set holds exactly eight entries, which callers indexing by position rely on.
    /// </summary>
    private static readonly Lazy<System.Drawing.Image[]> primaryIcons = new Lazy<Image[]>(() => new[]
    {
        Resources.Picture193,
        Resources.Picture194,
        Resources.Picture195,
        Resources.ResourceBitmap1,
        Resources.ResourceBitmap2,
        Resources.ResourceBitmap3,
        Resources.ResourceBitmap4,
        Resources.ResourceBitmap5,
    });

    private static readonly Lazy<System.Drawing.Image[]> secondaryIcons = new Lazy<Image[]>(() => new[]
    {
        Resources.ResourceBitmap22,
        Resources.ResourceBitmap23,
        Resources.ResourceBitmap24,
        Resources.ResourceBitmap25,
        Resources.ResourceBitmap26,
        Resources.ResourceBitmap27,
        Resources.ResourceBitmap28,
        Resources.ResourceBitmap29,
    });

    private static readonly Lazy<System.Drawing.Image[]> tertiaryIcons = new Lazy<Image[]>(() => new[]
    {
        Resources.Picture185,
        Resources.Picture186,
        Resources.Picture187,
        Resources.Picture188,
        Resources.Picture189,
        Resources.Picture190,
        Resources.Picture191,
        Resources.Picture192,
    });

    private static readonly Lazy<System.Drawing.Image[]> quaternaryIcons = new Lazy<Image[]>(() => new[]
    {
        Resources.ResourceBitmap14,
        Resources.ResourceBitmap15,
        Resources.ResourceBitmap16,
        Resources.ResourceBitmap17,
        Resources.ResourceBitmap18,
        Resources.ResourceBitmap19,
        Resources.ResourceBitmap20,
        Resources.ResourceBitmap21,
    });

    /// <summary>
    /// The sets are not in resource-number order: this one holds ResourceBitmap6 to 13,
    /// QuaternaryIcons holds 14 to 21 and SecondaryIcons 22 to 29.
    /// </summary>
    private static readonly Lazy<System.Drawing.Image[]> quinaryIcons = new Lazy<Image[]>(() => new[]
    {
        Resources.ResourceBitmap6,
        Resources.ResourceBitmap7,
        Resources.ResourceBitmap8,
        Resources.ResourceBitmap9,
        Resources.ResourceBitmap10,
        Resources.ResourceBitmap11,
        Resources.ResourceBitmap12,
        Resources.ResourceBitmap13,
    });

    /// <summary>
    /// Reading one property builds only its own array; the other four stay unbuilt until first
    /// read.
    /// </summary>
    public static System.Drawing.Image[] PrimaryIcons
    {
        get { return primaryIcons.Value; }
    }

    public static System.Drawing.Image[] SecondaryIcons
    {
        get { return secondaryIcons.Value; }
    }

    public static System.Drawing.Image[] TertiaryIcons
    {
        get { return tertiaryIcons.Value; }
    }

    public static System.Drawing.Image[] QuaternaryIcons
    {
        get { return quaternaryIcons.Value; }
    }

    public static System.Drawing.Image[] QuinaryIcons
    {
        get { return quinaryIcons.Value; }
    }
}
