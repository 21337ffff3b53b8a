/*
 * Groups bitmap resources into twelve fixed arrays. Each array is built on first access through
 * its own `Lazy` and then reused, so a resource is loaded only once its array is first asked for.
 * Unlike the theme-switching sets, these arrays do not depend on any setting, and each getter just
 * returns the cached value. The arrays hold 15, 8, 18, 18, 13, 18, 18, 13, 15, 8, 15 and 13
 * images, in property order. In many of them, a short run of lower-numbered resources sits at the
 * end rather than the start.
 */
using System;
using System.Drawing;
using cylelin.ui.Properties;

internal static class LazyImageSets
{
    /// <summary>
    /// The factory runs only on the first read of `Value`, and runs once even under concurrent
    /// access, because the default `Lazy` mode serialises the first call. If a resource getter
    /// throws, that exception is cached and rethrown on every later read. A `Bitmap[]` typed as
    /// `Image[]` accepts only `Bitmap` writes at run time.
    /// </summary>
    private static readonly Lazy<Image[]> _firstImages = new Lazy<Image[]>(() => new Bitmap[]
    {
        Resources.Bitmap117,
        Resources.Bitmap118,
        Resources.Bitmap119,
        Resources.Bitmap120,
        Resources.Bitmap121,
        Resources.Bitmap122,
        Resources.Bitmap123,
        Resources.Bitmap124,
        Resources.Bitmap125,
        Resources.Bitmap126,
        Resources.Bitmap127,
        Resources.Bitmap128,
        Resources.Bitmap114,
        Resources.Bitmap115,
        Resources.Bitmap116
    });

    /// <summary>
    /// This array has 8 entries and mixes `Bitmap`-named and `Image`-named resources. The last two
    /// come from the `Image` names, so an index of 6 or 7 reaches them.
    /// </summary>
    private static readonly Lazy<Image[]> _secondImages = new Lazy<Image[]>(() => new Bitmap[]
    {
        Resources.Bitmap191,
        Resources.Bitmap192,
        Resources.Bitmap193,
        Resources.Bitmap194,
        Resources.Bitmap195,
        Resources.Bitmap196,
        Resources.Image0032,
        Resources.Image0042
    });

    /// <summary>
    /// The fifteen entries from `Image0082` through `Image0222` come first, and `Image0052`,
    /// `Image0062` and `Image0072` follow at indexes 15 to 17. Sorting the list would move every
    /// index.
    /// </summary>
    private static readonly Lazy<Image[]> _thirdImages = new Lazy<Image[]>(() => new Bitmap[]
    {
        Resources.Image0082,
        Resources.Image0092,
        Resources.Image0102,
        Resources.Image0112,
        Resources.Image0122,
        Resources.Image0132,
        Resources.Image0142,
        Resources.Image0152,
        Resources.Image0162,
        Resources.Image0172,
        Resources.Image0182,
        Resources.Image0192,
        Resources.Image0202,
        Resources.Image0212,
        Resources.Image0222,
        Resources.Image0052,
        Resources.Image0062,
        Resources.Image0072
    });

    /// <summary>
    /// Resource name suffixes change partway through this list, from "3" to "2" and back, as each
    /// entry stands. The final three entries again sort lowest by name.
    /// </summary>
    private static readonly Lazy<Image[]> _fourthImages = new Lazy<Image[]>(() => new Bitmap[]
    {
        Resources.Image0393,
        Resources.Image0403,
        Resources.Image0413,
        Resources.Image0423,
        Resources.Image0433,
        Resources.Image0442,
        Resources.Image0452,
        Resources.Image0462,
        Resources.Image0472,
        Resources.Image0482,
        Resources.Image0492,
        Resources.Image0502,
        Resources.Image0512,
        Resources.Image0522,
        Resources.Image0532,
        Resources.Image0363,
        Resources.Image0373,
        Resources.Image0383
    });

    /// <summary>
    /// This array has 13 entries in plain ascending order, with no trailing run of lower names.
    /// Only the first entry has a different suffix from the rest.
    /// </summary>
    private static readonly Lazy<Image[]> _fifthImages = new Lazy<Image[]>(() => new Bitmap[]
    {
        Resources.Image0232,
        Resources.Image0243,
        Resources.Image0253,
        Resources.Image0263,
        Resources.Image0273,
        Resources.Image0283,
        Resources.Image0293,
        Resources.Image0303,
        Resources.Image0313,
        Resources.Image0323,
        Resources.Image0333,
        Resources.Image0343,
        Resources.Image0353
    });

    /// <summary>
    /// Indexes 0 to 14 are `Bitmap132` through `Bitmap146`, and indexes 15 to 17 are `Bitmap129` to
    /// `Bitmap131`.
    /// </summary>
    private static readonly Lazy<Image[]> _sixthImages = new Lazy<Image[]>(() => new Bitmap[]
    {
        Resources.Bitmap132,
        Resources.Bitmap133,
        Resources.Bitmap134,
        Resources.Bitmap135,
        Resources.Bitmap136,
        Resources.Bitmap137,
        Resources.Bitmap138,
        Resources.Bitmap139,
        Resources.Bitmap140,
        Resources.Bitmap141,
        Resources.Bitmap142,
        Resources.Bitmap143,
        Resources.Bitmap144,
        Resources.Bitmap145,
        Resources.Bitmap146,
        Resources.Bitmap129,
        Resources.Bitmap130,
        Resources.Bitmap131
    });

    /// <summary>
    /// This follows the same layout as the sixth set, with 15 ascending names followed by the 3
    /// names just below them.
    /// </summary>
    private static readonly Lazy<Image[]> _seventhImages = new Lazy<Image[]>(() => new Bitmap[]
    {
        Resources.Bitmap163,
        Resources.Bitmap164,
        Resources.Bitmap165,
        Resources.Bitmap166,
        Resources.Bitmap167,
        Resources.Bitmap168,
        Resources.Bitmap169,
        Resources.Bitmap170,
        Resources.Bitmap171,
        Resources.Bitmap172,
        Resources.Bitmap173,
        Resources.Bitmap174,
        Resources.Bitmap175,
        Resources.Bitmap176,
        Resources.Bitmap177,
        Resources.Bitmap160,
        Resources.Bitmap161,
        Resources.Bitmap162
    });

    /// <summary>
    /// This array has 13 entries in plain ascending order, from `Bitmap147` through `Bitmap159`.
    /// </summary>
    private static readonly Lazy<Image[]> _eighthImages = new Lazy<Image[]>(() => new Bitmap[]
    {
        Resources.Bitmap147,
        Resources.Bitmap148,
        Resources.Bitmap149,
        Resources.Bitmap150,
        Resources.Bitmap151,
        Resources.Bitmap152,
        Resources.Bitmap153,
        Resources.Bitmap154,
        Resources.Bitmap155,
        Resources.Bitmap156,
        Resources.Bitmap157,
        Resources.Bitmap158,
        Resources.Bitmap159
    });

    /// <summary>
    /// Twelve ascending names come first, then the three lower names, giving 15 entries in total.
    /// </summary>
    private static readonly Lazy<Image[]> _ninthImages = new Lazy<Image[]>(() => new Bitmap[]
    {
        Resources.Bitmap079,
        Resources.Bitmap080,
        Resources.Bitmap081,
        Resources.Bitmap082,
        Resources.Bitmap083,
        Resources.Bitmap084,
        Resources.Bitmap085,
        Resources.Bitmap086,
        Resources.Bitmap087,
        Resources.Bitmap088,
        Resources.Bitmap089,
        Resources.Bitmap090,
        Resources.Bitmap076,
        Resources.Bitmap077,
        Resources.Bitmap078
    });

    /// <summary>
    /// The 8 entries are five ascending names, `Bitmap094` to `Bitmap098`, then `Bitmap091` to
    /// `Bitmap093`.
    /// </summary>
    private static readonly Lazy<Image[]> _tenthImages = new Lazy<Image[]>(() => new Bitmap[]
    {
        Resources.Bitmap094,
        Resources.Bitmap095,
        Resources.Bitmap096,
        Resources.Bitmap097,
        Resources.Bitmap098,
        Resources.Bitmap091,
        Resources.Bitmap092,
        Resources.Bitmap093
    });

    /// <summary>
    /// This array has 15 entries: `Bitmap102` to `Bitmap113` at indexes 0 to 11, then `Bitmap099`
    /// to `Bitmap101`.
    /// </summary>
    private static readonly Lazy<Image[]> _eleventhImages = new Lazy<Image[]>(() => new Bitmap[]
    {
        Resources.Bitmap102,
        Resources.Bitmap103,
        Resources.Bitmap104,
        Resources.Bitmap105,
        Resources.Bitmap106,
        Resources.Bitmap107,
        Resources.Bitmap108,
        Resources.Bitmap109,
        Resources.Bitmap110,
        Resources.Bitmap111,
        Resources.Bitmap112,
        Resources.Bitmap113,
        Resources.Bitmap099,
        Resources.Bitmap100,
        Resources.Bitmap101
    });

    /// <summary>
    /// This array has 13 entries in plain ascending order, from `Bitmap178` through `Bitmap190`.
    /// </summary>
    private static readonly Lazy<Image[]> _twelfthImages = new Lazy<Image[]>(() => new Bitmap[]
    {
        Resources.Bitmap178,
        Resources.Bitmap179,
        Resources.Bitmap180,
        Resources.Bitmap181,
        Resources.Bitmap182,
        Resources.Bitmap183,
        Resources.Bitmap184,
        Resources.Bitmap185,
        Resources.Bitmap186,
        Resources.Bitmap187,
        Resources.Bitmap188,
        Resources.Bitmap189,
        Resources.Bitmap190
    });

    /// <summary>
    /// Every getter returns the same cached array instance on each call. A write to an element by
    /// one caller is therefore seen by all others, and no getter copies or rebuilds the array.
    /// </summary>
    public static Image[] FirstImages => _firstImages.Value;
    public static Image[] SecondImages => _secondImages.Value;
    public static Image[] ThirdImages => _thirdImages.Value;
    public static Image[] FourthImages => _fourthImages.Value;
    public static Image[] FifthImages => _fifthImages.Value;
    public static Image[] SixthImages => _sixthImages.Value;
    public static Image[] SeventhImages => _seventhImages.Value;
    public static Image[] EighthImages => _eighthImages.Value;
    public static Image[] NinthImages => _ninthImages.Value;
    public static Image[] TenthImages => _tenthImages.Value;
    public static Image[] EleventhImages => _eleventhImages.Value;
    public static Image[] TwelfthImages => _twelfthImages.Value;
}
