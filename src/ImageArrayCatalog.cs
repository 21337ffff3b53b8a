/*
 * Serves fixed-order arrays of bitmaps taken from the application's resource class. Each array is
 * built once, on first use, and the same instance is handed back on every later read. Every public
 * property reads a private Lazy field, and a few first test AppSettings.Instance.UsesDarkTheme on
 * each call to choose between two paired fields. The only shared state is these cached arrays and
 * the theme flag, and no call order is required, because reading a property builds only that
 * property's array. Callers receive the cached array itself, so changing or disposing its elements
 * affects every later caller.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using cylelin.ui;
using cylelin.ui.Properties;

/// <summary>
/// Static and internal, so there is no instance state. Each Lazy field stores only its factory when
/// the type initialises, and no bitmap is loaded until a property is read.
/// </summary>
internal static class ImageArrayCatalog
{
    /// <summary>
    /// Each factory lists resource bitmaps in a fixed order: index 0 is the first entry written,
    /// index 1 the second, and so on. Reordering entries changes what every caller gets at a given
    /// index. A Lazy built from a factory alone is thread-safe by default, so concurrent first
    /// reads run the factory once and all see the same array. An exception thrown by the factory is
    /// cached and rethrown on each later read.
    /// </summary>
    private static readonly Lazy<Image[]> images01 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.BitmapResource166, Resources.BitmapResource167, Resources.BitmapResource168, Resources.BitmapResource169,
        Resources.BitmapResource170, Resources.BitmapResource171, Resources.BitmapResource172, Resources.BitmapResource173
    });
    /// <summary>
    /// Read only when the dark theme flag is set, as chosen by ImageArray01. Both variants hold
    /// eight entries, so an index valid under one theme setting is valid under the other.
    /// </summary>
    private static readonly Lazy<Image[]> compactImages01 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.BitmapResource158, Resources.BitmapResource159, Resources.BitmapResource160, Resources.BitmapResource161,
        Resources.BitmapResource162, Resources.BitmapResource163, Resources.BitmapResource164, Resources.BitmapResource165
    });
    /// <summary>
    /// The array is created as Bitmap[] but exposed as Image[]. Because of array covariance,
    /// storing any Image that is not a Bitmap into the returned array throws
    /// ArrayTypeMismatchException at run time.
    /// </summary>
    private static readonly Lazy<Image[]> images02 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.vs, Resources.vt, Resources.vu, Resources.vv,
        Resources.vw, Resources.vx, Resources.vy, Resources.vz
    });
    /// <summary>
    /// The dark-theme half of the pair read by ImageArray02. It is built only if that property is
    /// read while UsesDarkTheme is true, and once built it stays cached for the process even if the
    /// flag later changes.
    /// </summary>
    private static readonly Lazy<Image[]> compactImages02 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.vk, Resources.vl, Resources.vm, Resources.vn,
        Resources.vo, Resources.vp, Resources.vq, Resources.vr
    });
    private static readonly Lazy<Image[]> images03 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.vc, Resources.vd, Resources.ve, Resources.vf,
        Resources.vg, Resources.vh, Resources.vi, Resources.vj
    });
    private static readonly Lazy<Image[]> compactImages03 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.uu, Resources.uv, Resources.uw, Resources.ux,
        Resources.uy, Resources.uz, Resources.va, Resources.vb
    });
    private static readonly Lazy<Image[]> images04 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.BitmapResource150, Resources.BitmapResource151, Resources.BitmapResource152, Resources.BitmapResource153,
        Resources.BitmapResource154, Resources.BitmapResource155, Resources.BitmapResource156, Resources.BitmapResource157
    });
    private static readonly Lazy<Image[]> compactImages04 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.BitmapResource142, Resources.BitmapResource143, Resources.BitmapResource144, Resources.BitmapResource145,
        Resources.BitmapResource146, Resources.BitmapResource147, Resources.BitmapResource148, Resources.BitmapResource149
    });
    /// <summary>
    /// From here on, most arrays have no dark-theme counterpart, and their properties return the
    /// same array whatever the theme flag says.
    /// </summary>
    private static readonly Lazy<Image[]> images05 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.BitmapResource1332, Resources.BitmapResource1342, Resources.BitmapResource1352, Resources.BitmapResource1362,
        Resources.BitmapResource1372, Resources.BitmapResource1382, Resources.BitmapResource1392, Resources.BitmapResource1402
    });
    private static readonly Lazy<Image[]> images06 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.BitmapResource094, Resources.BitmapResource095, Resources.BitmapResource096, Resources.BitmapResource097,
        Resources.BitmapResource098, Resources.BitmapResource099, Resources.BitmapResource100, Resources.BitmapResource101
    });
    private static readonly Lazy<Image[]> images07 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.cmi, Resources.cmj, Resources.cmk, Resources.cml,
        Resources.cmm, Resources.cmn, Resources.cmo, Resources.cmp
    });
    private static readonly Lazy<Image[]> images08 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.BitmapResource102, Resources.BitmapResource103, Resources.BitmapResource104, Resources.BitmapResource105,
        Resources.BitmapResource106, Resources.BitmapResource107, Resources.BitmapResource108, Resources.BitmapResource109
    });
    private static readonly Lazy<Image[]> images09 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.BitmapResource0032, Resources.BitmapResource0042, Resources.BitmapResource0052, Resources.BitmapResource0062,
        Resources.BitmapResource0072, Resources.BitmapResource0082, Resources.BitmapResource0092, Resources.BitmapResource0102
    });
    private static readonly Lazy<Image[]> images10 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.BitmapResource126, Resources.BitmapResource127, Resources.BitmapResource128, Resources.BitmapResource129,
        Resources.BitmapResource130, Resources.BitmapResource131, Resources.BitmapResource132, Resources.BitmapResource133
    });
    private static readonly Lazy<Image[]> images11 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.BitmapResource134, Resources.BitmapResource135, Resources.BitmapResource136, Resources.BitmapResource137,
        Resources.BitmapResource138, Resources.BitmapResource139, Resources.BitmapResource140, Resources.BitmapResource141
    });
    private static readonly Lazy<Image[]> images12 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.BitmapResource0512, Resources.BitmapResource0522, Resources.BitmapResource0532, Resources.BitmapResource0542,
        Resources.BitmapResource0552, Resources.BitmapResource0562, Resources.BitmapResource0572, Resources.BitmapResource0582
    });
    private static readonly Lazy<Image[]> images13 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.BitmapResource0432, Resources.BitmapResource0442, Resources.BitmapResource0452, Resources.BitmapResource0462,
        Resources.BitmapResource0472, Resources.BitmapResource0482, Resources.BitmapResource0492, Resources.BitmapResource0502
    });
    private static readonly Lazy<Image[]> images14 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.Bitmap117, Resources.Bitmap118, Resources.Bitmap119, Resources.Bitmap120,
        Resources.Bitmap121, Resources.Bitmap122, Resources.Bitmap123, Resources.Bitmap124
    });
    private static readonly Lazy<Image[]> images15 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.BitmapResource0932, Resources.BitmapResource0942, Resources.BitmapResource0952, Resources.BitmapResource0962,
        Resources.BitmapResource0972, Resources.BitmapResource0982, Resources.BitmapResource0992, Resources.BitmapResource1002
    });
    private static readonly Lazy<Image[]> images16 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.BitmapResource086, Resources.BitmapResource087, Resources.BitmapResource088, Resources.BitmapResource089,
        Resources.BitmapResource090, Resources.BitmapResource091, Resources.BitmapResource092, Resources.BitmapResource093
    });
    /// <summary>
    /// The order written here is the index order; for example, the seventh entry listed becomes
    /// element 6 of ImageArray17.
    /// </summary>
    private static readonly Lazy<Image[]> images17 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.BitmapResource190, Resources.BitmapResource191, Resources.BitmapResource192, Resources.BitmapResource193,
        Resources.BitmapResource194, Resources.BitmapResource195, Resources.BitmapResource0012, Resources.BitmapResource0022
    });
    private static readonly Lazy<Image[]> images18 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.BitmapResource0112, Resources.BitmapResource0122, Resources.BitmapResource0132, Resources.BitmapResource0142,
        Resources.BitmapResource0152, Resources.BitmapResource0162, Resources.BitmapResource0172, Resources.BitmapResource0182
    });
    private static readonly Lazy<Image[]> images19 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.BitmapResource182, Resources.BitmapResource183, Resources.BitmapResource184, Resources.BitmapResource185,
        Resources.BitmapResource186, Resources.BitmapResource187, Resources.BitmapResource188, Resources.BitmapResource189
    });
    private static readonly Lazy<Image[]> images20 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.BitmapResource174, Resources.BitmapResource175, Resources.BitmapResource176, Resources.BitmapResource177,
        Resources.BitmapResource178, Resources.BitmapResource179, Resources.BitmapResource180, Resources.BitmapResource181
    });
    private static readonly Lazy<Image[]> images21 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.BitmapResource1012, Resources.BitmapResource1022, Resources.BitmapResource1032, Resources.BitmapResource1042,
        Resources.BitmapResource1052, Resources.BitmapResource1062, Resources.BitmapResource1072, Resources.BitmapResource1082
    });
    private static readonly Lazy<Image[]> images22 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.BitmapResource1412, Resources.BitmapResource1422, Resources.BitmapResource1432, Resources.BitmapResource1442,
        Resources.BitmapResource1452, Resources.BitmapResource1462, Resources.BitmapResource1472, Resources.BitmapResource1482
    });
    /// <summary>
    /// Dark-theme counterpart of images22, also with eight entries; ImageArray22 chooses between
    /// the two on every read.
    /// </summary>
    private static readonly Lazy<Image[]> compactImages22 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.BitmapResource1492, Resources.BitmapResource1502, Resources.BitmapResource1512, Resources.BitmapResource1522,
        Resources.BitmapResource1532, Resources.BitmapResource1542, Resources.BitmapResource1552, Resources.BitmapResource1562
    });
    private static readonly Lazy<Image[]> images23 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.cma, Resources.cmb, Resources.cmc, Resources.cmd,
        Resources.cme, Resources.cmf, Resources.cmg, Resources.cmh
    });
    private static readonly Lazy<Image[]> images24 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.BitmapResource0852, Resources.BitmapResource0862, Resources.BitmapResource0872, Resources.BitmapResource0882,
        Resources.BitmapResource0892, Resources.BitmapResource0902, Resources.BitmapResource0912, Resources.BitmapResource0922
    });
    /// <summary>
    /// One of the five thirteen-element arrays, with images26, images27, images33 and images34.
    /// Valid indices here run from 0 to 12, so code that assumes eight entries would read only part
    /// of it.
    /// </summary>
    private static readonly Lazy<Image[]> images25 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.ResourceBitmap30, Resources.ResourceBitmap31, Resources.ResourceBitmap32, Resources.ResourceBitmap33,
        Resources.ResourceBitmap34, Resources.ResourceBitmap35, Resources.ResourceBitmap36, Resources.ResourceBitmap37,
        Resources.ResourceBitmap38, Resources.ResourceBitmap39, Resources.ResourceBitmap40, Resources.ResourceBitmap41,
        Resources.ResourceBitmap42
    });
    private static readonly Lazy<Image[]> images26 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.BitmapResource0592, Resources.BitmapResource0602, Resources.BitmapResource0612, Resources.BitmapResource0622,
        Resources.BitmapResource0632, Resources.BitmapResource0642, Resources.BitmapResource0652, Resources.BitmapResource0662,
        Resources.BitmapResource0672, Resources.BitmapResource0682, Resources.BitmapResource0692, Resources.BitmapResource0702,
        Resources.BitmapResource0712
    });
    private static readonly Lazy<Image[]> images27 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.BitmapResource0722, Resources.BitmapResource0732, Resources.BitmapResource0742, Resources.BitmapResource0752,
        Resources.BitmapResource0762, Resources.BitmapResource0772, Resources.BitmapResource0782, Resources.BitmapResource0792,
        Resources.BitmapResource0802, Resources.BitmapResource0812, Resources.BitmapResource0822, Resources.BitmapResource0832,
        Resources.BitmapResource0842
    });
    private static readonly Lazy<Image[]> images28 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.BitmapResource1172, Resources.BitmapResource1182, Resources.BitmapResource1192, Resources.BitmapResource1202,
        Resources.BitmapResource1212, Resources.BitmapResource1222, Resources.BitmapResource1232, Resources.BitmapResource1242
    });
    private static readonly Lazy<Image[]> images29 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.BitmapResource1252, Resources.BitmapResource1262, Resources.BitmapResource1272, Resources.BitmapResource1282,
        Resources.BitmapResource1292, Resources.BitmapResource1302, Resources.BitmapResource1312, Resources.BitmapResource1322
    });
    private static readonly Lazy<Image[]> images30 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.BitmapResource1092, Resources.BitmapResource1102, Resources.BitmapResource1112, Resources.BitmapResource1122,
        Resources.BitmapResource1132, Resources.BitmapResource1142, Resources.BitmapResource1152, Resources.BitmapResource1162
    });
    private static readonly Lazy<Image[]> images31 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.cst, Resources.csu, Resources.csv, Resources.csw,
        Resources.csx, Resources.csy, Resources.csz, Resources.cta
    });
    private static readonly Lazy<Image[]> images32 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.csl, Resources.csm, Resources.csn, Resources.cso,
        Resources.csp, Resources.csq, Resources.csr, Resources.css
    });
    /// <summary>
    /// Also backs ImageArray35, which returns ImageArray33, so both properties hand out this same
    /// array instance. A change made through one is seen through the other.
    /// </summary>
    private static readonly Lazy<Image[]> images33 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.Image127, Resources.Image128, Resources.Image129, Resources.Image130,
        Resources.Image131, Resources.Image132, Resources.Image133, Resources.Image134,
        Resources.Image135, Resources.Image136, Resources.Image137, Resources.Image138,
        Resources.Image139
    });
    /// <summary>
    /// Thirteen entries, indices 0 to 12, like images33, with no alias and no dark-theme variant.
    /// </summary>
    private static readonly Lazy<Image[]> images34 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.Image140, Resources.Image141, Resources.Image142, Resources.Image143,
        Resources.Image144, Resources.Image145, Resources.Image146, Resources.Image147,
        Resources.Image148, Resources.Image149, Resources.Image150, Resources.Image151,
        Resources.Image152
    });
    /// <summary>
    /// Eight entries with no theme variant; ImageArray36 returns it unconditionally.
    /// </summary>
    private static readonly Lazy<Image[]> images36 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.BitmapResource0192, Resources.BitmapResource0202, Resources.BitmapResource0212, Resources.BitmapResource0222,
        Resources.BitmapResource0232, Resources.BitmapResource0242, Resources.BitmapResource0252, Resources.BitmapResource0262
    });
    private static readonly Lazy<Image[]> images37 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.BitmapResource118, Resources.BitmapResource119, Resources.BitmapResource120, Resources.BitmapResource121,
        Resources.BitmapResource122, Resources.BitmapResource123, Resources.BitmapResource124, Resources.BitmapResource125
    });
    /// <summary>
    /// Dark-theme counterpart of images37. Both have eight entries, so index ranges line up when
    /// the theme flag flips.
    /// </summary>
    private static readonly Lazy<Image[]> compactImages37 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.BitmapResource110, Resources.BitmapResource111, Resources.BitmapResource112, Resources.BitmapResource113,
        Resources.BitmapResource114, Resources.BitmapResource115, Resources.BitmapResource116, Resources.BitmapResource117
    });
    private static readonly Lazy<Image[]> images38 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.BitmapResource1732, Resources.BitmapResource1742, Resources.BitmapResource1752, Resources.BitmapResource1762,
        Resources.BitmapResource1772, Resources.BitmapResource1782, Resources.BitmapResource1792, Resources.BitmapResource1802
    });
    /// <summary>
    /// ImageArray38 chooses this array when UsesDarkTheme is true. As with every pair, each side is
    /// built at most once, on its first selection.
    /// </summary>
    private static readonly Lazy<Image[]> compactImages38 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.BitmapResource1652, Resources.BitmapResource1662, Resources.BitmapResource1672, Resources.BitmapResource1682,
        Resources.BitmapResource1692, Resources.BitmapResource1702, Resources.BitmapResource1712, Resources.BitmapResource1722
    });
    private static readonly Lazy<Image[]> images39 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.BitmapResource1572, Resources.BitmapResource1582, Resources.BitmapResource1592, Resources.BitmapResource1602,
        Resources.BitmapResource1612, Resources.BitmapResource1622, Resources.BitmapResource1632, Resources.BitmapResource1642
    });
    private static readonly Lazy<Image[]> images40 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.BitmapResource0352, Resources.BitmapResource0362, Resources.BitmapResource0372, Resources.BitmapResource0382,
        Resources.BitmapResource0392, Resources.BitmapResource0402, Resources.BitmapResource0412, Resources.BitmapResource0422
    });
    /// <summary>
    /// As with the other dark-theme variants, this array is reached only through its property's
    /// theme test; ImageArray40 is the only member that reads it.
    /// </summary>
    private static readonly Lazy<Image[]> compactImages40 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.BitmapResource0272, Resources.BitmapResource0282, Resources.BitmapResource0292, Resources.BitmapResource0302,
        Resources.BitmapResource0312, Resources.BitmapResource0322, Resources.BitmapResource0332, Resources.BitmapResource0342
    });
    private static readonly Lazy<Image[]> images41 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.BitmapResource1892, Resources.BitmapResource1902, Resources.BitmapResource1912, Resources.BitmapResource1922,
        Resources.BitmapResource1932, Resources.BitmapResource1942, Resources.BitmapResource1952, Resources.clr
    });
    private static readonly Lazy<Image[]> images42 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.cls, Resources.clt, Resources.clu, Resources.clv,
        Resources.clw, Resources.clx, Resources.cly, Resources.clz
    });
    private static readonly Lazy<Image[]> images43 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.BitmapResource1812, Resources.BitmapResource1822, Resources.BitmapResource1832, Resources.BitmapResource1842,
        Resources.BitmapResource1852, Resources.BitmapResource1862, Resources.BitmapResource1872, Resources.BitmapResource1882
    });
    private static readonly Lazy<Image[]> images44 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.xr, Resources.xs, Resources.xt, Resources.xu,
        Resources.xv, Resources.xw, Resources.xx, Resources.xy
    });
    /// <summary>
    /// The last backing field; like images44 above it, it holds eight bitmaps and has no theme
    /// variant.
    /// </summary>
    private static readonly Lazy<Image[]> images45 = new Lazy<Image[]>(() => new Bitmap[] {
        Resources.xj, Resources.xk, Resources.xl, Resources.xm,
        Resources.xn, Resources.xo, Resources.xp, Resources.xq
    });

    /// <summary>
    /// The theme flag is read on every get, not cached. A caller that reads this property again
    /// after UsesDarkTheme changes receives the other array, while a reference kept from an earlier
    /// read still points to the old one.
    /// </summary>
    public static Image[] ImageArray01
    {
        get
        {
            // The Lazy is chosen first and only then is Value read, so only the chosen side is
            // built. With UsesDarkTheme true, for example, compactImages01 is constructed, and
            // images01 stays unbuilt until a read happens with the flag false.
            return (AppSettings.Instance.UsesDarkTheme ? compactImages01 : images01).Value;
        }
    }

    public static Image[] ImageArray02
    {
        get
        {
            return (AppSettings.Instance.UsesDarkTheme ? compactImages02 : images02).Value;
        }
    }

    public static Image[] ImageArray03
    {
        get
        {
            return (AppSettings.Instance.UsesDarkTheme ? compactImages03 : images03).Value;
        }
    }

    public static Image[] ImageArray04
    {
        get
        {
            // Same selection as ImageArray01 to ImageArray03: the theme test comes first, and only
            // the chosen Lazy is evaluated.
            return (AppSettings.Instance.UsesDarkTheme ? compactImages04 : images04).Value;
        }
    }

    /// <summary>
    /// From this property onward, most getters ignore the theme and simply forward one Lazy's
    /// Value. The exceptions are ImageArray22, ImageArray37, ImageArray38 and ImageArray40, and
    /// ImageArray35 forwards to another property.
    /// </summary>
    public static Image[] ImageArray05
    {
        get
        {
            // The first read builds the eight-bitmap array; later reads return that same instance
            // without reading the resources again.
            return images05.Value;
        }
    }

    public static Image[] ImageArray06
    {
        get
        {
            return images06.Value;
        }
    }

    public static Image[] ImageArray07
    {
        get
        {
            return images07.Value;
        }
    }

    public static Image[] ImageArray08
    {
        get
        {
            return images08.Value;
        }
    }

    public static Image[] ImageArray09
    {
        get
        {
            return images09.Value;
        }
    }

    public static Image[] ImageArray10
    {
        get
        {
            return images10.Value;
        }
    }

    public static Image[] ImageArray11
    {
        get
        {
            return images11.Value;
        }
    }

    public static Image[] ImageArray12
    {
        get
        {
            return images12.Value;
        }
    }

    public static Image[] ImageArray13
    {
        get
        {
            return images13.Value;
        }
    }

    public static Image[] ImageArray14
    {
        get
        {
            return images14.Value;
        }
    }

    public static Image[] ImageArray15
    {
        get
        {
            return images15.Value;
        }
    }

    public static Image[] ImageArray16
    {
        get
        {
            return images16.Value;
        }
    }

    public static Image[] ImageArray17
    {
        get
        {
            // Returns the same eight-element array on every read, in the order listed in images17.
            return images17.Value;
        }
    }

    public static Image[] ImageArray18
    {
        get
        {
            return images18.Value;
        }
    }

    public static Image[] ImageArray19
    {
        get
        {
            return images19.Value;
        }
    }

    public static Image[] ImageArray20
    {
        get
        {
            return images20.Value;
        }
    }

    public static Image[] ImageArray21
    {
        get
        {
            return images21.Value;
        }
    }

    public static Image[] ImageArray22
    {
        get
        {
            // Value is read inside each branch of the conditional rather than on the chosen Lazy,
            // with the same effect: only the branch taken is evaluated, so a given read builds at
            // most one of the two arrays.
            return AppSettings.Instance.UsesDarkTheme ? compactImages22.Value : images22.Value;
        }
    }

    public static Image[] ImageArray23
    {
        get
        {
            return images23.Value;
        }
    }

    public static Image[] ImageArray24
    {
        get
        {
            return images24.Value;
        }
    }

    public static Image[] ImageArray25
    {
        get
        {
            // Thirteen elements here, not eight, so a loop fixed at eight would leave the last
            // five unread.
            return images25.Value;
        }
    }

    public static Image[] ImageArray26
    {
        get
        {
            return images26.Value;
        }
    }

    public static Image[] ImageArray27
    {
        get
        {
            return images27.Value;
        }
    }

    public static Image[] ImageArray28
    {
        get
        {
            return images28.Value;
        }
    }

    public static Image[] ImageArray29
    {
        get
        {
            return images29.Value;
        }
    }

    public static Image[] ImageArray30
    {
        get
        {
            return images30.Value;
        }
    }

    public static Image[] ImageArray31
    {
        get
        {
            return images31.Value;
        }
    }

    public static Image[] ImageArray32
    {
        get
        {
            return images32.Value;
        }
    }

    public static Image[] ImageArray33
    {
        get
        {
            return images33.Value;
        }
    }

    public static Image[] ImageArray34
    {
        get
        {
            // Thirteen entries, indices 0 to 12.
            return images34.Value;
        }
    }

    /// <summary>
    /// Has no backing field of its own and serves the same array as ImageArray33.
    /// </summary>
    public static Image[] ImageArray35
    {
        get
        {
            // Goes through the ImageArray33 property rather than reading a field directly, so it
            // triggers the same lazy build and gets the same instance. If the images33 factory
            // throws, this property rethrows the same cached exception.
            return ImageArray33;
        }
    }

    public static Image[] ImageArray36
    {
        get
        {
            return images36.Value;
        }
    }

    public static Image[] ImageArray37
    {
        get
        {
            // Same pattern as ImageArray22: the flag is tested on each read, and only the selected
            // array is constructed.
            return AppSettings.Instance.UsesDarkTheme ? compactImages37.Value : images37.Value;
        }
    }

    public static Image[] ImageArray38
    {
        get
        {
            return AppSettings.Instance.UsesDarkTheme ? compactImages38.Value : images38.Value;
        }
    }

    public static Image[] ImageArray39
    {
        get
        {
            return images39.Value;
        }
    }

    public static Image[] ImageArray40
    {
        get
        {
            // The last theme-dependent getter. While the flag stays false it returns images40, and
            // compactImages40 is built only if some read sees the flag true.
            return AppSettings.Instance.UsesDarkTheme ? compactImages40.Value : images40.Value;
        }
    }

    public static Image[] ImageArray41
    {
        get
        {
            return images41.Value;
        }
    }

    public static Image[] ImageArray42
    {
        get
        {
            return images42.Value;
        }
    }

    public static Image[] ImageArray43
    {
        get
        {
            return images43.Value;
        }
    }

    public static Image[] ImageArray44
    {
        get
        {
            return images44.Value;
        }
    }

    public static Image[] ImageArray45
    {
        get
        {
            // Returns the cached eight-bitmap array. Like every getter here, it does not return
            // null, because each factory either creates a new array or throws.
            return images45.Value;
        }
    }
}
