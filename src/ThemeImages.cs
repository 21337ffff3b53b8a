/*
 * Hands out icon arrays that switch between a light and a dark set according to
 * AppSettings.Instance.UsesDarkTheme, which is read afresh on every property get. Each set is held
 * in a Lazy field whose factory is a method on the single nested loader, so resources load only on
 * first use and the same array is returned after that. Some sets are built by AddMarker, which
 * copies every image of a base set and draws a filled circle on it. Those factories read another
 * Lazy or an ImageArrayCatalog array first, so the base set is loaded before the marked copy is
 * built.
 */
using System;
using System.Drawing;
using cylelin.ui.Properties;


internal static class ThemeImages
{
    /// <summary>
    /// Each Lazy built from a delegate runs its factory at most once, even when several threads
    /// read Value together. It caches both the array and any exception the factory throws, so a
    /// failed resource load also fails every later read.
    /// </summary>
    private static readonly Lazy<Image[]> defaultIcons = new Lazy<Image[]>(ImageSetLoader.Instance.LoadDefaultIcons);
    private static readonly Lazy<Image[]> darkIcons = new Lazy<Image[]>(ImageSetLoader.Instance.LoadDarkIcons);
    private static readonly Lazy<Image[]> listIcons = new Lazy<Image[]>(ImageSetLoader.Instance.LoadListIcons);
    private static readonly Lazy<Image[]> darkListIcons = new Lazy<Image[]>(ImageSetLoader.Instance.LoadDarkListIcons);
    private static readonly Lazy<Image[]> toolbarIcons = new Lazy<Image[]>(ImageSetLoader.Instance.LoadToolbarIcons);
    private static readonly Lazy<Image[]> darkToolbarIcons = new Lazy<Image[]>(ImageSetLoader.Instance.LoadDarkToolbarIcons);
    private static readonly Lazy<Image[]> menuIcons = new Lazy<Image[]>(ImageSetLoader.Instance.LoadMenuIcons);
    private static readonly Lazy<Image[]> darkMenuIcons = new Lazy<Image[]>(ImageSetLoader.Instance.LoadDarkMenuIcons);
    private static readonly Lazy<Image[]> treeIcons = new Lazy<Image[]>(ImageSetLoader.Instance.LoadTreeIcons);
    private static readonly Lazy<Image[]> darkTreeIcons = new Lazy<Image[]>(ImageSetLoader.Instance.LoadDarkTreeIcons);
    private static readonly Lazy<Image[]> statusIcons = new Lazy<Image[]>(ImageSetLoader.Instance.LoadStatusIcons);
    private static readonly Lazy<Image[]> darkStatusIcons = new Lazy<Image[]>(ImageSetLoader.Instance.LoadDarkStatusIcons);
    private static readonly Lazy<Image[]> tabIcons = new Lazy<Image[]>(ImageSetLoader.Instance.LoadTabIcons);
    private static readonly Lazy<Image[]> darkTabIcons = new Lazy<Image[]>(ImageSetLoader.Instance.LoadDarkTabIcons);
    private static readonly Lazy<Image[]> buttonIcons = new Lazy<Image[]>(ImageSetLoader.Instance.LoadButtonIcons);
    private static readonly Lazy<Image[]> darkButtonIcons = new Lazy<Image[]>(ImageSetLoader.Instance.LoadDarkButtonIcons);
    /// <summary>
    /// These six sets are not loaded from resources directly: their factories pass an existing set
    /// to AddMarker, which returns marked copies and leaves the base arrays unchanged.
    /// </summary>
    private static readonly Lazy<Image[]> scaledListIcons = new Lazy<Image[]>(ImageSetLoader.Instance.LoadScaledListIcons);
    private static readonly Lazy<Image[]> scaledSharedIcons = new Lazy<Image[]>(ImageSetLoader.Instance.LoadScaledSharedIcons);
    private static readonly Lazy<Image[]> scaledToolbarIcons = new Lazy<Image[]>(ImageSetLoader.Instance.LoadScaledToolbarIcons);
    private static readonly Lazy<Image[]> scaledSharedDarkIcons = new Lazy<Image[]>(ImageSetLoader.Instance.LoadScaledSharedDarkIcons);
    private static readonly Lazy<Image[]> scaledStatusIcons = new Lazy<Image[]>(ImageSetLoader.Instance.LoadScaledStatusIcons);
    private static readonly Lazy<Image[]> scaledTabIcons = new Lazy<Image[]>(ImageSetLoader.Instance.LoadScaledTabIcons);
    /// <summary>
    /// The remaining six sets are plain resource lists of eight bitmaps each.
    /// </summary>
    private static readonly Lazy<Image[]> scrollIcons = new Lazy<Image[]>(ImageSetLoader.Instance.LoadScrollIcons);
    private static readonly Lazy<Image[]> arrowIcons = new Lazy<Image[]>(ImageSetLoader.Instance.LoadArrowIcons);
    private static readonly Lazy<Image[]> gripIcons = new Lazy<Image[]>(ImageSetLoader.Instance.LoadGripIcons);
    private static readonly Lazy<Image[]> cursorIcons = new Lazy<Image[]>(ImageSetLoader.Instance.LoadCursorIcons);
    private static readonly Lazy<Image[]> badgeIcons = new Lazy<Image[]>(ImageSetLoader.Instance.LoadBadgeIcons);
    private static readonly Lazy<Image[]> overlayIcons = new Lazy<Image[]>(ImageSetLoader.Instance.LoadOverlayIcons);
    
    /// <summary>
    /// The flag is read on every get, so a caller that stores the returned array keeps the old
    /// theme's icons after a theme switch and must read the property again. Both themes' arrays
    /// stay cached, so switching back returns the same instance as before. The light set has 13
    /// images and the dark set 8, so an index such as 10 works only in the light theme.
    /// </summary>
    public static Image[] DefaultIcons {
        get {
            // The expression is 0 exactly when UsesDarkTheme is false, so this branch is the light
            // theme; every property below uses the same test.
            if ((!AppSettings.Instance.UsesDarkTheme ? 0 : 1) == 0) {
                return ThemeImages.defaultIcons.Value;
            }
            return ThemeImages.darkIcons.Value;
        }
    }
    /// <summary>
    /// The light list set holds 13 images and the dark one 8.
    /// </summary>
    public static Image[] ListIcons {
        get {
            if ((!AppSettings.Instance.UsesDarkTheme ? 0 : 1) == 0) {
                return ThemeImages.listIcons.Value;
            }
            return ThemeImages.darkListIcons.Value;
        }
    }
    /// <summary>
    /// The light set has 13 images and the dark set 8. The light array is also the base that
    /// LoadScaledToolbarIcons marks.
    /// </summary>
    public static Image[] ToolbarIcons {
        get {
            if ((!AppSettings.Instance.UsesDarkTheme ? 0 : 1) == 0) {
                return ThemeImages.toolbarIcons.Value;
            }
            return ThemeImages.darkToolbarIcons.Value;
        }
    }
    /// <summary>
    /// Both sets hold 8 images, so indices 0 to 7 work in either theme.
    /// </summary>
    public static Image[] MenuIcons {
        get {
            if ((!AppSettings.Instance.UsesDarkTheme ? 0 : 1) == 0) {
                return ThemeImages.menuIcons.Value;
            }
            return ThemeImages.darkMenuIcons.Value;
        }
    }
    public static Image[] TreeIcons {
        get {
            if ((!AppSettings.Instance.UsesDarkTheme ? 0 : 1) == 0) {
                return ThemeImages.treeIcons.Value;
            }
            return ThemeImages.darkTreeIcons.Value;
        }
    }
    /// <summary>
    /// Both sets hold 13 images, and each is the base for one of the marked sets behind BadgeIcons.
    /// </summary>
    public static Image[] StatusIcons {
        get {
            if ((!AppSettings.Instance.UsesDarkTheme ? 0 : 1) == 0) {
                return ThemeImages.statusIcons.Value;
            }
            return ThemeImages.darkStatusIcons.Value;
        }
    }
    /// <summary>
    /// The light set has 8 images and the dark set 13, the reverse of DefaultIcons.
    /// </summary>
    public static Image[] TabIcons {
        get {
            if ((!AppSettings.Instance.UsesDarkTheme ? 0 : 1) == 0) {
                return ThemeImages.tabIcons.Value;
            }
            return ThemeImages.darkTabIcons.Value;
        }
    }
    public static Image[] ButtonIcons {
        get {
            if ((!AppSettings.Instance.UsesDarkTheme ? 0 : 1) == 0) {
                return ThemeImages.buttonIcons.Value;
            }
            return ThemeImages.darkButtonIcons.Value;
        }
    }
    /// <summary>
    /// The light branch returns an ImageArrayCatalog array rather than a Lazy field. The dark
    /// branch returns the cached array behind TabIcons, so in dark mode both properties hand out
    /// the same instance.
    /// </summary>
    public static Image[] SharedIcons {
        get {
            if ((!AppSettings.Instance.UsesDarkTheme ? 0 : 1) == 0) {
                return ImageArrayCatalog.ImageArray26;
            }
            return ThemeImages.darkTabIcons.Value;
        }
    }
    /// <summary>
    /// In light mode this is the same cached array DefaultIcons returns. Only the dark branch
    /// differs, taking an ImageArrayCatalog array instead of darkIcons.
    /// </summary>
    public static Image[] SharedDefaultIcons {
        get {
            if ((!AppSettings.Instance.UsesDarkTheme ? 0 : 1) == 0) {
                return ThemeImages.defaultIcons.Value;
            }
            return ImageArrayCatalog.ImageArray05;
        }
    }
    /// <summary>
    /// The light branch goes through the ListIcons property, which reads the flag a second time;
    /// with the flag unchanged it yields listIcons.Value. ImageArray30 is also the base that
    /// LoadScaledSharedIcons marks for ShadedIcons in dark mode.
    /// </summary>
    public static Image[] ListIconsOrShared {
        get {
            if ((!AppSettings.Instance.UsesDarkTheme ? 0 : 1) == 0) {
                return ListIcons;
            }
            return ImageArrayCatalog.ImageArray30;
        }
    }
    /// <summary>
    /// Both branches return marked copies: light is listIcons with the circle at offset 4, and dark
    /// is ImageArray30 with the circle at offset 0.5. The first get in each theme runs AddMarker
    /// once, and the result is reused after that.
    /// </summary>
    public static Image[] ShadedIcons {
        get {
            if ((!AppSettings.Instance.UsesDarkTheme ? 0 : 1) == 0) {
                return ThemeImages.scaledListIcons.Value;
            }
            return ThemeImages.scaledSharedIcons.Value;
        }
    }
    /// <summary>
    /// Light returns toolbarIcons marked at offset 4, and dark returns ImageArray29 marked at
    /// offset 0.5.
    /// </summary>
    public static Image[] OverlayIcons {
        get {
            if ((!AppSettings.Instance.UsesDarkTheme ? 0 : 1) == 0) {
                return ThemeImages.scaledToolbarIcons.Value;
            }
            return ThemeImages.scaledSharedDarkIcons.Value;
        }
    }
    /// <summary>
    /// Both themes mark a status set at offset 4: statusIcons in light and darkStatusIcons in dark.
    /// The base set behind StatusIcons is therefore loaded along the way.
    /// </summary>
    public static Image[] BadgeIcons {
        get {
            if ((!AppSettings.Instance.UsesDarkTheme ? 0 : 1) == 0) {
                return ThemeImages.scaledStatusIcons.Value;
            }
            return ThemeImages.scaledTabIcons.Value;
        }
    }
    /// <summary>
    /// Returns a new array of copies of source, each with a filled circle drawn on it whose size
    /// and position scale with the image width relative to 16 pixels. Neither source nor its images
    /// are changed. An empty source yields an empty array, and a null source throws at
    /// source.Length before the brush is created.
    /// </summary>
    private static Image[] AddMarker(Image[] source, float offset) {
        var bitmap = default(Bitmap);
        var scale = default(float);
        var imageArray = new Image[source.Length];
        // One brush serves all images and is disposed in the outer finally, whether the loop ends
        // normally or throws. Color.FromArgb with three arguments sets red, green and blue at full
        // opacity.
        var solidBrush = new SolidBrush(Color.FromArgb(32, 161, 255));
        try {
            var index = 0;
            while (index < source.Length) {
                var graphics = default(Graphics);
                try {
                    // new Bitmap(Image) draws the source into a fresh bitmap, so the marker lands
                    // on the copy that goes into the result, not on the cached source image.
                    bitmap = new Bitmap(source[index]);
                    // Scale comes from the width alone, so a non-square image gets a circle sized
                    // to its width. For a 32-pixel-wide image the scale is 2; with offset 4, the
                    // circle's box starts at (8, 8) and is 8 pixels wide and tall.
                    scale = (float) bitmap.Width / 16f;
                    graphics = Graphics.FromImage((Image) bitmap);
                    graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    // The ellipse's bounding square has side 4 * scale, and its top-left corner
                    // sits at offset * scale on both axes. On a 16-pixel image, offset 4 gives a
                    // 4-pixel circle at (4, 4), and offset 0.5 gives one at (0.5, 0.5).
                    graphics.FillEllipse((Brush) solidBrush, offset * scale, offset * scale, 4f * scale, 4f * scale);
                } finally {
                    // Graphics is disposed for each image before the bitmap is stored, which
                    // releases the drawing surface and leaves the bitmap itself usable in the
                    // result.
                    if (graphics != null) {
                        graphics.Dispose();
                    }
                }
                // The bitmap is stored undisposed because the caller owns it through the returned
                // array; the variable is reassigned on the next pass.
                imageArray[index] = (Image) bitmap;
                ++index;
            }
        } finally {
            if (solidBrush != null) {
                solidBrush.Dispose();
            }
        }
        return imageArray;
    }

    /// <summary>
    /// Light goes through the ToolbarIcons property, which gives toolbarIcons.Value while the flag
    /// stays false. Dark returns ImageArray29, the same base that OverlayIcons marks in dark mode.
    /// </summary>
    public static Image[] SharedShadedIcons {
        get {
            if ((!AppSettings.Instance.UsesDarkTheme ? 0 : 1) == 0) {
                return ThemeImages.ToolbarIcons;
            }
            return ImageArrayCatalog.ImageArray29;
        }
    }
    /// <summary>
    /// Light returns the scrollIcons set and dark the arrowIcons set, each of eight images.
    /// </summary>
    public static Image[] CursorIcons {
        get {
            if ((!AppSettings.Instance.UsesDarkTheme ? 0 : 1) == 0) {
                return ThemeImages.scrollIcons.Value;
            }
            return ThemeImages.arrowIcons.Value;
        }
    }
    /// <summary>
    /// Light returns gripIcons and dark returns cursorIcons, each of eight images.
    /// </summary>
    public static Image[] ScrollIcons {
        get {
            if ((!AppSettings.Instance.UsesDarkTheme ? 0 : 1) == 0) {
                return ThemeImages.gripIcons.Value;
            }
            return ThemeImages.cursorIcons.Value;
        }
    }
    /// <summary>
    /// Light returns badgeIcons and dark returns overlayIcons, each of eight images.
    /// </summary>
    public static Image[] GripIcons {
        get {
            if ((!AppSettings.Instance.UsesDarkTheme ? 0 : 1) == 0) {
                return ThemeImages.badgeIcons.Value;
            }
            return ThemeImages.overlayIcons.Value;
        }
    }
    /// <summary>
    /// Holds the factory methods for every Lazy field above. Instance is the one object those
    /// delegates are bound to, and it is created when the outer fields are initialized. Each
    /// resource method returns a Bitmap[] typed as Image[], so storing a non-Bitmap Image into a
    /// returned array throws ArrayTypeMismatchException.
    /// </summary>
    [Serializable]
    private sealed class ImageSetLoader
    {
        public static readonly ImageSetLoader Instance = new ImageSetLoader();

        /// <summary>
        /// The order here fixes each image's index for callers: there are 13 entries, with the six
        /// short-named resources first and then Image001 to Image007.
        /// </summary>
        internal Image[] LoadDefaultIcons() {
            Image[] imageArray = new Bitmap[] {
                Resources.adh,
                Resources.adi,
                Resources.adj,
                Resources.adk,
                Resources.adl,
                Resources.adm,
                Resources.Image001,
                Resources.Image002,
                Resources.Image003,
                Resources.Image004,
                Resources.Image005,
                Resources.Image006,
                Resources.Image007
            };
            return imageArray;
        }

        /// <summary>
        /// Eight entries, Image008 to Image015, so this dark set is five shorter than the light one
        /// above.
        /// </summary>
        internal Image[] LoadDarkIcons() {
            Image[] imageArray = new Bitmap[] {
                Resources.Image008,
                Resources.Image009,
                Resources.Image010,
                Resources.Image011,
                Resources.Image012,
                Resources.Image013,
                Resources.Image014,
                Resources.Image015
            };
            return imageArray;
        }

        internal Image[] LoadListIcons() {
            Image[] imageArray = new Bitmap[] {
                Resources.abr,
                Resources.abs,
                Resources.abt,
                Resources.abu,
                Resources.abv,
                Resources.abw,
                Resources.abx,
                Resources.aby,
                Resources.abz,
                Resources.aca,
                Resources.acb,
                Resources.acc,
                Resources.acd
            };
            return imageArray;
        }

        internal Image[] LoadDarkListIcons() {
            Image[] imageArray = new Bitmap[] {
                Resources.ace,
                Resources.acf,
                Resources.acg,
                Resources.ach,
                Resources.aci,
                Resources.acj,
                Resources.ack,
                Resources.acl
            };
            return imageArray;
        }

        internal Image[] LoadToolbarIcons() {
            Image[] imageArray = new Bitmap[] {
                Resources.Image032,
                Resources.Image033,
                Resources.Image034,
                Resources.Image035,
                Resources.Image036,
                Resources.Image037,
                Resources.Image038,
                Resources.Image039,
                Resources.Image040,
                Resources.Image041,
                Resources.Image042,
                Resources.Image043,
                Resources.Image044
            };
            return imageArray;
        }

        internal Image[] LoadDarkToolbarIcons() {
            Image[] imageArray = new Bitmap[] {
                Resources.Image045,
                Resources.Image046,
                Resources.Image047,
                Resources.Image048,
                Resources.Image049,
                Resources.Image050,
                Resources.Image051,
                Resources.Image052
            };
            return imageArray;
        }

        internal Image[] LoadMenuIcons() {
            Image[] imageArray = new Bitmap[] {
                Resources.abb,
                Resources.abc,
                Resources.abd,
                Resources.abe,
                Resources.abf,
                Resources.abg,
                Resources.abh,
                Resources.abi
            };
            return imageArray;
        }

        internal Image[] LoadDarkMenuIcons() {
            Image[] imageArray = new Bitmap[] {
                Resources.abj,
                Resources.abk,
                Resources.abl,
                Resources.abm,
                Resources.abn,
                Resources.abo,
                Resources.abp,
                Resources.abq
            };
            return imageArray;
        }

        internal Image[] LoadTreeIcons() {
            Image[] imageArray = new Bitmap[] {
                Resources.Image016,
                Resources.Image017,
                Resources.Image018,
                Resources.Image019,
                Resources.Image020,
                Resources.Image021,
                Resources.Image022,
                Resources.Image023
            };
            return imageArray;
        }

        internal Image[] LoadDarkTreeIcons() {
            Image[] imageArray = new Bitmap[] {
                Resources.Image0242,
                Resources.Image0252,
                Resources.Image0262,
                Resources.Image0272,
                Resources.Image028,
                Resources.Image029,
                Resources.Image030,
                Resources.Image031
            };
            return imageArray;
        }

        internal Image[] LoadStatusIcons() {
            Image[] imageArray = new Bitmap[] {
                Resources.Image053,
                Resources.Image054,
                Resources.Image055,
                Resources.Image056,
                Resources.Image057,
                Resources.Image058,
                Resources.Image059,
                Resources.Image060,
                Resources.Image061,
                Resources.Image062,
                Resources.Image063,
                Resources.Image064,
                Resources.Image065
            };
            return imageArray;
        }

        internal Image[] LoadDarkStatusIcons() {
            Image[] imageArray = new Bitmap[] {
                Resources.Image066,
                Resources.Image067,
                Resources.Image068,
                Resources.Image069,
                Resources.Image070,
                Resources.Image071,
                Resources.Image072,
                Resources.Image073,
                Resources.Image074,
                Resources.Image075,
                Resources.Image076,
                Resources.Image077,
                Resources.Image078
            };
            return imageArray;
        }

        internal Image[] LoadTabIcons() {
            Image[] imageArray = new Bitmap[] {
                Resources.acm,
                Resources.acn,
                Resources.aco,
                Resources.acp,
                Resources.acq,
                Resources.acr,
                Resources.acs,
                Resources.act
            };
            return imageArray;
        }

        internal Image[] LoadDarkTabIcons() {
            Image[] imageArray = new Bitmap[] {
                Resources.acu,
                Resources.acv,
                Resources.acw,
                Resources.acx,
                Resources.acy,
                Resources.acz,
                Resources.ada,
                Resources.adb,
                Resources.adc,
                Resources.add,
                Resources.ade,
                Resources.adf,
                Resources.adg
            };
            return imageArray;
        }

        /// <summary>
        /// The list starts at aao and places aal through aan at indices 5 to 7. LoadDarkButtonIcons
        /// keeps the same shape, with aat to aav at indices 5 to 7.
        /// </summary>
        internal Image[] LoadButtonIcons() {
            Image[] imageArray = new Bitmap[] {
                Resources.aao,
                Resources.aap,
                Resources.aaq,
                Resources.aar,
                Resources.aas,
                Resources.aal,
                Resources.aam,
                Resources.aan
            };
            return imageArray;
        }

        internal Image[] LoadDarkButtonIcons() {
            Image[] imageArray = new Bitmap[] {
                Resources.aaw,
                Resources.aax,
                Resources.aay,
                Resources.aaz,
                Resources.aba,
                Resources.aat,
                Resources.aau,
                Resources.aav
            };
            return imageArray;
        }

        /// <summary>
        /// Reading listIcons.Value here loads the base set first if needed. Because it is a
        /// different Lazy, this factory does not re-enter its own, which Lazy would reject with an
        /// InvalidOperationException.
        /// </summary>
        internal Image[] LoadScaledListIcons() {
            return AddMarker(ThemeImages.listIcons.Value, 4f);
        }

        /// <summary>
        /// The ImageArrayCatalog arrays get the small offset 0.5, so their circle sits near the
        /// top-left corner, while the resource-based sets use offset 4.
        /// </summary>
        internal Image[] LoadScaledSharedIcons() {
            return AddMarker(ImageArrayCatalog.ImageArray30, 0.5f);
        }

        internal Image[] LoadScaledToolbarIcons() {
            return AddMarker(ThemeImages.toolbarIcons.Value, 4f);
        }

        internal Image[] LoadScaledSharedDarkIcons() {
            return AddMarker(ImageArrayCatalog.ImageArray29, 0.5f);
        }

        internal Image[] LoadScaledStatusIcons() {
            return AddMarker(ThemeImages.statusIcons.Value, 4f);
        }

        /// <summary>
        /// This marks darkStatusIcons, the set StatusIcons returns in dark mode, at offset 4.
        /// </summary>
        internal Image[] LoadScaledTabIcons() {
            return AddMarker(ThemeImages.darkStatusIcons.Value, 4f);
        }

        /// <summary>
        /// From here on, the six factories only list resources, eight bitmaps each, and array
        /// indices follow the listed order.
        /// </summary>
        internal Image[] LoadScrollIcons() {
            Image[] imageArray = new Bitmap[] {
                Resources.ResourceBitmap1052,
                Resources.ResourceBitmap1062,
                Resources.ResourceBitmap1072,
                Resources.ResourceBitmap1082,
                Resources.ResourceBitmap1092,
                Resources.ResourceBitmap1102,
                Resources.ResourceBitmap1112,
                Resources.ResourceBitmap1122
            };
            return imageArray;
        }

        internal Image[] LoadArrowIcons() {
            Image[] imageArray = new Bitmap[] {
                Resources.ResourceBitmap972,
                Resources.ResourceBitmap982,
                Resources.ResourceBitmap992,
                Resources.ResourceBitmap1002,
                Resources.ResourceBitmap1012,
                Resources.ResourceBitmap1022,
                Resources.ResourceBitmap1032,
                Resources.ResourceBitmap1042
            };
            return imageArray;
        }

        internal Image[] LoadGripIcons() {
            Image[] imageArray = new Bitmap[] {
                Resources.ResourceBitmap1372,
                Resources.ResourceBitmap1382,
                Resources.ResourceBitmap1392,
                Resources.ResourceBitmap1402,
                Resources.ResourceBitmap1412,
                Resources.ResourceBitmap1422,
                Resources.ResourceBitmap1432,
                Resources.ResourceBitmap1442
            };
            return imageArray;
        }

        internal Image[] LoadCursorIcons() {
            Image[] imageArray = new Bitmap[] {
                Resources.ResourceBitmap1292,
                Resources.ResourceBitmap1302,
                Resources.ResourceBitmap1312,
                Resources.ResourceBitmap1322,
                Resources.ResourceBitmap1332,
                Resources.ResourceBitmap1342,
                Resources.ResourceBitmap1352,
                Resources.ResourceBitmap1362
            };
            return imageArray;
        }

        internal Image[] LoadBadgeIcons() {
            Image[] imageArray = new Bitmap[] {
                Resources.ResourceBitmap1212,
                Resources.ResourceBitmap1222,
                Resources.ResourceBitmap1232,
                Resources.ResourceBitmap1242,
                Resources.ResourceBitmap1252,
                Resources.ResourceBitmap1262,
                Resources.ResourceBitmap1272,
                Resources.ResourceBitmap1282
            };
            return imageArray;
        }

        internal Image[] LoadOverlayIcons() {
            Image[] imageArray = new Bitmap[] {
                Resources.ResourceBitmap1132,
                Resources.ResourceBitmap1142,
                Resources.ResourceBitmap1152,
                Resources.ResourceBitmap1162,
                Resources.ResourceBitmap1172,
                Resources.ResourceBitmap1182,
                Resources.ResourceBitmap1192,
                Resources.ResourceBitmap1202
            };
            return imageArray;
        }
    }
}
