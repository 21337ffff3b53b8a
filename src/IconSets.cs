/*
 * Cuts resource bitmaps into four icon sets at eight sizes, building a dark-theme copy and a
 * classic copy lazily, each only once. Every property checks the dark-theme setting on each call,
 * so a theme switch takes effect on the next access.
 */
using System;
using System.Drawing;
using cylelin.ui.Properties;

static internal class IconSets
{
    static readonly int[] sizes = new int[] { 16, 20, 24, 28, 32, 36, 40, 48 };
    static readonly Lazy<Image[][]> lz_classic = new Lazy<Image[][]>(() => LoadIcons(false));
    static readonly Lazy<Image[][]> lz_black = new Lazy<Image[][]>(() => LoadIcons(true));
    static Image[][] lzTabsResource { get { return AppSettings.Instance.UsesDarkTheme ? lz_black.Value : lz_classic.Value; } }
    static Image[][] LoadIcons(bool isBlack)
    {
        // Indexed as [set][size slot]: there are four sets, and each holds one image per entry in
        // sizes, in the same order.
        Image[][] arr = new Image[4][];
        for (int i = 0; i < arr.Length; i++)
            arr[i] = new Image[sizes.Length];

        string isBlackText = isBlack ? ResourceStrings.GetString(25591) : ResourceStrings.GetString(25542);
        for (int j = 0; j < sizes.Length; j++)
        {
            int size = sizes[j];
            // The resource name is the theme prefix followed by the size. Each bitmap holds the
            // four sets side by side, with set i at x = i * size, so at size 24 set 2 spans x 48
            // to 72.
            Bitmap bmp = (Bitmap)Resources.ResourceManager.GetObject(isBlackText + size.ToString());
            for (int i = 0; i < arr.Length; i++)
                arr[i][j] = bmp.Clone(new Rectangle(i * size, 0, size, size), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
        }
        return arr;
    }
    public static Image[] FirstIconSet { get { return lzTabsResource[0]; } }
    public static Image[] SecondIconSet { get { return lzTabsResource[1]; } }
    public static Image[] ThirdIconSet { get { return lzTabsResource[2]; } }
    public static Image[] FourthIconSet { get { return lzTabsResource[3]; } }
}
