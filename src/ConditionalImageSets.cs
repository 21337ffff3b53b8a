/*
 * Holds four image sets, each kept as a pair of eight-image arrays, and hands out one array of the
 * pair depending on the current dark-theme setting. Each array is built from the generated
 * resource properties only when its `Lazy` is first read, and is then cached for the life of the
 * process. The four public properties check `AppSettings.Instance.UsesDarkTheme` on every read. So
 * after the setting changes, the next read returns the other array of the pair, and the first one
 * stays cached alongside it.
 */
using System;
using System.Drawing;
using cylelin.ui.Properties;

internal static class ConditionalImageSets
{
    /// <summary>
    /// The default `Lazy&lt;T&gt;` constructor with a factory runs that factory at most once, even
    /// under concurrent first reads, and caches an exception the same way it caches a value. The
    /// arrays are `Bitmap[]` seen as `Image[]` through array covariance. Storing an `Image` that is
    /// not a `Bitmap` into one throws `ArrayTypeMismatchException`.
    /// </summary>
    private static readonly Lazy<Image[]> _firstDefaultImages = new Lazy<Image[]>(() => new Bitmap[]
    {
        Resources.Image1102,
        Resources.Image1112,
        Resources.Image1122,
        Resources.Image1132,
        Resources.Image1142,
        Resources.Image1152,
        Resources.Image1162,
        Resources.Image1172
    });

    private static readonly Lazy<Image[]> _firstAlternateImages = new Lazy<Image[]>(() => new Bitmap[]
    {
        Resources.Image1022,
        Resources.Image1032,
        Resources.Image1042,
        Resources.Image1052,
        Resources.Image1062,
        Resources.Image1072,
        Resources.Image1082,
        Resources.Image1092
    });

    /// <summary>
    /// Here the last three entries sort before the first five by resource name. The position of
    /// each entry is what an index into this array selects, so keep this order and match it in the
    /// alternate array of the pair.
    /// </summary>
    private static readonly Lazy<Image[]> _secondDefaultImages = new Lazy<Image[]>(() => new Bitmap[]
    {
        Resources.Image0972,
        Resources.Image0982,
        Resources.Image0992,
        Resources.Image1002,
        Resources.Image1012,
        Resources.Image0942,
        Resources.Image0952,
        Resources.Image0962
    });

    private static readonly Lazy<Image[]> _secondAlternateImages = new Lazy<Image[]>(() => new Bitmap[]
    {
        Resources.Image0732,
        Resources.Image0742,
        Resources.Image0752,
        Resources.Image0762,
        Resources.Image0772,
        Resources.Image0702,
        Resources.Image0712,
        Resources.Image0722
    });

    private static readonly Lazy<Image[]> _thirdDefaultImages = new Lazy<Image[]>(() => new Bitmap[]
    {
        Resources.Image0652,
        Resources.Image0662,
        Resources.Image0672,
        Resources.Image0682,
        Resources.Image0692,
        Resources.Image0622,
        Resources.Image0632,
        Resources.Image0642
    });

    private static readonly Lazy<Image[]> _thirdAlternateImages = new Lazy<Image[]>(() => new Bitmap[]
    {
        Resources.Image0572,
        Resources.Image0582,
        Resources.Image0592,
        Resources.Image0602,
        Resources.Image0612,
        Resources.Image0542,
        Resources.Image0552,
        Resources.Image0562
    });

    private static readonly Lazy<Image[]> _fourthDefaultImages = new Lazy<Image[]>(() => new Bitmap[]
    {
        Resources.Image0892,
        Resources.Image0902,
        Resources.Image0912,
        Resources.Image0922,
        Resources.Image0932,
        Resources.Image0862,
        Resources.Image0872,
        Resources.Image0882
    });

    private static readonly Lazy<Image[]> _fourthAlternateImages = new Lazy<Image[]>(() => new Bitmap[]
    {
        Resources.Image0812,
        Resources.Image0822,
        Resources.Image0832,
        Resources.Image0842,
        Resources.Image0852,
        Resources.Image0782,
        Resources.Image0792,
        Resources.Image0802
    });

    /// <summary>
    /// The setting is read at call time, not cached. A caller that keeps the returned array keeps
    /// the theme that was current when it read it, and must read the property again to follow a
    /// theme change.
    /// </summary>
    public static Image[] FirstSwitchableImages => AppSettings.Instance.UsesDarkTheme ? _firstAlternateImages.Value : _firstDefaultImages.Value;

    public static Image[] SecondSwitchableImages => AppSettings.Instance.UsesDarkTheme ? _secondAlternateImages.Value : _secondDefaultImages.Value;

    public static Image[] ThirdSwitchableImages => AppSettings.Instance.UsesDarkTheme ? _thirdAlternateImages.Value : _thirdDefaultImages.Value;

    public static Image[] FourthSwitchableImages => AppSettings.Instance.UsesDarkTheme ? _fourthAlternateImages.Value : _fourthDefaultImages.Value;
}
