/*
 * Builds two arrays of eight bitmaps each from the resource class, once each on first access
 * through Lazy. Every later read of PrimaryImages or SecondaryImages returns that same array, so a
 * change made to its elements by one caller is seen by all others.
 */
using System;
using System.Drawing;
using cylelin.ui.Properties;

static internal class ButtonImages
{
    static readonly Lazy<Image[]> lz_stateIcons = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.ResourceBitmap123,
        Resources.ResourceBitmap124,
        Resources.ResourceBitmap125,
        Resources.ResourceBitmap126,
        Resources.ResourceBitmap127,
        Resources.ResourceBitmap128,
        Resources.ResourceBitmap129,
        Resources.ResourceBitmap130
    });

    /// <summary>
    /// This set also has eight entries, so any index that is valid for PrimaryImages is valid here.
    /// </summary>
    static readonly Lazy<Image[]> lz_stateIcons_black = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.ResourceBitmap115,
        Resources.ResourceBitmap116,
        Resources.ResourceBitmap117,
        Resources.ResourceBitmap118,
        Resources.ResourceBitmap119,
        Resources.ResourceBitmap120,
        Resources.ResourceBitmap121,
        Resources.ResourceBitmap122
    });

    public static Image[] PrimaryImages { get { return lz_stateIcons.Value; } }
    public static Image[] SecondaryImages { get { return lz_stateIcons_black.Value; } }
}
