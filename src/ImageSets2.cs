using System;
using System.Drawing;
using Resources = cylelin.ui.Properties.Resources;

internal static class ImageSets2
{
    private static readonly Lazy<Image[]> imgList;
    private static readonly Lazy<Image[]> imgIcon;
    private static readonly Lazy<Image[]> imgValue;
    private static readonly Lazy<Image[]> imgClear;

    public static Image[] IconCollection { get { return imgIcon.Value; } }
    public static Image[] NamedPlate { get { return imgList.Value; } }
    public static Image[] ValueList { get { return imgValue.Value; } }
    public static Image[] ClearSheet { get { return imgClear.Value; } }
    // No art exists for these: blank sets (a menu icon; the logos of the header dialog, new and edit).
    private static readonly Lazy<Image[]> imgFirst = new Lazy<Image[]>(() => Resources.BlankSet(16));
    private static readonly Lazy<Image[]> imgNew = new Lazy<Image[]>(() => Resources.BlankSet(48));
    private static readonly Lazy<Image[]> imgEdit = new Lazy<Image[]>(() => Resources.BlankSet(48));
    public static Image[] FirstImages { get { return imgFirst.Value; } }
    public static Image[] g { get { return imgNew.Value; } }
    public static Image[] h { get { return imgEdit.Value; } }

    static ImageSets2()
    {
        imgList = new Lazy<Image[]>(() => new[]
                                              {
                                                  Resources.Bitmap063,
                                                  Resources.Bitmap064,
                                                  Resources.Bitmap065,
                                                  Resources.Bitmap066,
                                                  Resources.Bitmap067,
                                                  Resources.Bitmap060,
                                                  Resources.Bitmap061,
                                                  Resources.FallbackBitmap
                                              });
        imgIcon = new Lazy<Image[]>(() => new[]
                                              {
                                                  Resources.Bitmap047,
                                                  Resources.Bitmap048,
                                                  Resources.Bitmap049,
                                                  Resources.Bitmap050,
                                                  Resources.Bitmap051,
                                                  Resources.Bitmap044,
                                                  Resources.Bitmap045,
                                                  Resources.Bitmap046
                                              });
        imgValue = new Lazy<Image[]>(() => new[]
                                               {
                                                   Resources.Bitmap055,
                                                   Resources.Bitmap056,
                                                   Resources.Bitmap057,
                                                   Resources.Bitmap058,
                                                   Resources.Bitmap059,
                                                   Resources.Bitmap052,
                                                   Resources.Bitmap053,
                                                   Resources.Bitmap054
                                               });
        imgClear = new Lazy<Image[]>(() => new[]
                                               {
                                                   Resources.Bitmap068,
                                                   Resources.Bitmap069,
                                                   Resources.Bitmap070,
                                                   Resources.Bitmap071,
                                                   Resources.Bitmap072,
                                                   Resources.Bitmap073,
                                                   Resources.Bitmap074,
                                                   Resources.Bitmap075
                                               });
    }
}
