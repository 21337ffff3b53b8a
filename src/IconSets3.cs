/*
 * Supplies the image arrays used for window logos and buttons, one light and one dark variant per
 * group. Each of the eight arrays holds eight bitmaps from the application resources and is built
 * only on first use, through its Lazy wrapper. Each public property checks
 * AppSettings.Instance.UsesDarkTheme on every read and returns the dark or light array. Callers
 * therefore share a single array instance per variant, and a theme change only affects images read
 * after it.
 */
using System;
using System.Drawing;
internal static class IconSets3 {
    /// <summary>
    /// The Lazy wrapper defers loading the resources until Value is first read. Its default
    /// thread-safe mode means concurrent first reads still build one array, and every later read
    /// returns that same instance.
    /// </summary>
    private static readonly System.Lazy<System.Drawing.Image[]> defaultIcons = new System.Lazy<System.Drawing.Image[]>(() => new System.Drawing.Bitmap[] { cylelin.ui.Properties.Resources.ResourceBitmap107, cylelin.ui.Properties.Resources.ResourceBitmap108, cylelin.ui.Properties.Resources.ResourceBitmap109, cylelin.ui.Properties.Resources.ResourceBitmap110, cylelin.ui.Properties.Resources.ResourceBitmap111, cylelin.ui.Properties.Resources.ResourceBitmap112, cylelin.ui.Properties.Resources.ResourceBitmap113, cylelin.ui.Properties.Resources.ResourceBitmap114 });
    /// <summary>
    /// Dark-theme counterpart of defaultIcons, selected by DefaultIconSet when UsesDarkTheme is
    /// true. Positions correspond one to one with defaultIcons, so an index picks the same slot in
    /// either theme.
    /// </summary>
    private static readonly System.Lazy<System.Drawing.Image[]> altDefaultIcons = new System.Lazy<System.Drawing.Image[]>(() => new System.Drawing.Bitmap[] { cylelin.ui.Properties.Resources.ResourceBitmap99, cylelin.ui.Properties.Resources.ResourceBitmap100, cylelin.ui.Properties.Resources.ResourceBitmap101, cylelin.ui.Properties.Resources.ResourceBitmap102, cylelin.ui.Properties.Resources.ResourceBitmap103, cylelin.ui.Properties.Resources.ResourceBitmap104, cylelin.ui.Properties.Resources.ResourceBitmap105, cylelin.ui.Properties.Resources.ResourceBitmap106 });
    /// <summary>
    /// Index order does not follow resource numbering: resources 78–82 fill indexes 0–4 and 75–77
    /// fill 5–7. OptionsDialog takes index 0 of this set as its logo.
    /// </summary>
    private static readonly System.Lazy<System.Drawing.Image[]> listIcons = new System.Lazy<System.Drawing.Image[]>(() => new System.Drawing.Bitmap[] { cylelin.ui.Properties.Resources.ResourceBitmap78, cylelin.ui.Properties.Resources.ResourceBitmap79, cylelin.ui.Properties.Resources.ResourceBitmap80, cylelin.ui.Properties.Resources.ResourceBitmap81, cylelin.ui.Properties.Resources.ResourceBitmap82, cylelin.ui.Properties.Resources.ResourceBitmap75, cylelin.ui.Properties.Resources.ResourceBitmap76, cylelin.ui.Properties.Resources.ResourceBitmap77 });
    /// <summary>
    /// Uses the same index layout as listIcons, with resources 70–74 first and then 67–69, so both
    /// themes line up slot for slot.
    /// </summary>
    private static readonly System.Lazy<System.Drawing.Image[]> altListIcons = new System.Lazy<System.Drawing.Image[]>(() => new System.Drawing.Bitmap[] { cylelin.ui.Properties.Resources.ResourceBitmap70, cylelin.ui.Properties.Resources.ResourceBitmap71, cylelin.ui.Properties.Resources.ResourceBitmap72, cylelin.ui.Properties.Resources.ResourceBitmap73, cylelin.ui.Properties.Resources.ResourceBitmap74, cylelin.ui.Properties.Resources.ResourceBitmap67, cylelin.ui.Properties.Resources.ResourceBitmap68, cylelin.ui.Properties.Resources.ResourceBitmap69 });
    /// <summary>
    /// Uses the same split ordering as the list sets: resources 62–66 fill indexes 0–4, then 59–61
    /// fill 5–7.
    /// </summary>
    private static readonly System.Lazy<System.Drawing.Image[]> treeIcons = new System.Lazy<System.Drawing.Image[]>(() => new System.Drawing.Bitmap[] { cylelin.ui.Properties.Resources.ResourceBitmap62, cylelin.ui.Properties.Resources.ResourceBitmap63, cylelin.ui.Properties.Resources.ResourceBitmap64, cylelin.ui.Properties.Resources.ResourceBitmap65, cylelin.ui.Properties.Resources.ResourceBitmap66, cylelin.ui.Properties.Resources.ResourceBitmap59, cylelin.ui.Properties.Resources.ResourceBitmap60, cylelin.ui.Properties.Resources.ResourceBitmap61 });
    private static readonly System.Lazy<System.Drawing.Image[]> altTreeIcons = new System.Lazy<System.Drawing.Image[]>(() => new System.Drawing.Bitmap[] { cylelin.ui.Properties.Resources.ResourceBitmap54, cylelin.ui.Properties.Resources.ResourceBitmap55, cylelin.ui.Properties.Resources.ResourceBitmap56, cylelin.ui.Properties.Resources.ResourceBitmap57, cylelin.ui.Properties.Resources.ResourceBitmap58, cylelin.ui.Properties.Resources.ResourceBitmap51, cylelin.ui.Properties.Resources.ResourceBitmap52, cylelin.ui.Properties.Resources.ResourceBitmap53 });
    /// <summary>
    /// Also split: resources 94–98 fill indexes 0–4 and 91–93 fill 5–7. The dark set below mirrors
    /// this with 86–90 and 83–85.
    /// </summary>
    private static readonly System.Lazy<System.Drawing.Image[]> statusIcons = new System.Lazy<System.Drawing.Image[]>(() => new System.Drawing.Bitmap[] { cylelin.ui.Properties.Resources.ResourceBitmap94, cylelin.ui.Properties.Resources.ResourceBitmap95, cylelin.ui.Properties.Resources.ResourceBitmap96, cylelin.ui.Properties.Resources.ResourceBitmap97, cylelin.ui.Properties.Resources.ResourceBitmap98, cylelin.ui.Properties.Resources.ResourceBitmap91, cylelin.ui.Properties.Resources.ResourceBitmap92, cylelin.ui.Properties.Resources.ResourceBitmap93 });
    /// <summary>
    /// The arrays are created as Bitmap[] but exposed as Image[]. Because of array covariance,
    /// storing a non-Bitmap Image into any returned array throws ArrayTypeMismatchException.
    /// </summary>
    private static readonly System.Lazy<System.Drawing.Image[]> altStatusIcons = new System.Lazy<System.Drawing.Image[]>(() => new System.Drawing.Bitmap[] { cylelin.ui.Properties.Resources.ResourceBitmap86, cylelin.ui.Properties.Resources.ResourceBitmap87, cylelin.ui.Properties.Resources.ResourceBitmap88, cylelin.ui.Properties.Resources.ResourceBitmap89, cylelin.ui.Properties.Resources.ResourceBitmap90, cylelin.ui.Properties.Resources.ResourceBitmap83, cylelin.ui.Properties.Resources.ResourceBitmap84, cylelin.ui.Properties.Resources.ResourceBitmap85 });
    /// <summary>
    /// The theme is read on every access rather than cached. If UsesDarkTheme flips at runtime,
    /// both Lazy arrays of a pair may end up loaded, and images already assigned to controls keep
    /// the old variant.
    /// </summary>
    public static System.Drawing.Image[] DefaultIconSet {
        get {
            return AppSettings.Instance.UsesDarkTheme ? altDefaultIcons.Value : defaultIcons.Value;
        }
    }
    /// <summary>
    /// OptionsDialog reads this set both for its logo and for its button images.
    /// </summary>
    public static System.Drawing.Image[] ListIconSet {
        get {
            return AppSettings.Instance.UsesDarkTheme ? altListIcons.Value : listIcons.Value;
        }
    }
    public static System.Drawing.Image[] TreeIconSet {
        get {
            return AppSettings.Instance.UsesDarkTheme ? altTreeIcons.Value : treeIcons.Value;
        }
    }
    public static System.Drawing.Image[] StatusIconSet {
        get {
            return AppSettings.Instance.UsesDarkTheme ? altStatusIcons.Value : statusIcons.Value;
        }
    }
}
