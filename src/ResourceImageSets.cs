/*
 * Supplies six theme-dependent arrays of images taken from the application's resources, each
 * available in a default and an alternate variant. The static constructor only registers a lazy
 * factory per variant. Each array is built the first time its property is read under the matching
 * theme, and then cached. Every property getter checks AppSettings.Instance.UsesDarkTheme on each
 * read, so a theme change takes effect on the next access. Arrays already built for the other
 * theme stay cached.
 */
using cylelin.ui.Properties;
using System;
using System.Drawing;

internal static class ResourceImageSets {
    #region Fields

    /// <summary>
    /// One Lazy per set and theme, so a variant's bitmaps are fetched from Resources only if that
    /// variant is actually requested; once built, the same array instance is returned on every
    /// later read.
    /// </summary>
    private static readonly Lazy<Image[]> imageSetOneDefault;
    private static readonly Lazy<Image[]> imageSetOneAlternate;
    private static readonly Lazy<Image[]> imageSetTwoDefault;
    private static readonly Lazy<Image[]> imageSetTwoAlternate;
    private static readonly Lazy<Image[]> imageSetThreeDefault;
    private static readonly Lazy<Image[]> imageSetThreeAlternate;
    private static readonly Lazy<Image[]> imageSetFourDefault;
    private static readonly Lazy<Image[]> imageSetFourAlternate;
    private static readonly Lazy<Image[]> imageSetFiveDefault;
    private static readonly Lazy<Image[]> imageSetFiveAlternate;
    private static readonly Lazy<Image[]> imageSetSixDefault;
    private static readonly Lazy<Image[]> imageSetSixAlternate;

    #endregion Fields

    #region Constructors

    /// <summary>
    /// No resource is touched here; each lambda runs at most once, on the first read of its Lazy's
    /// Value, using Lazy's default thread-safe publication.
    /// </summary>
    static ResourceImageSets() {
        // Every array in this constructor holds exactly eight bitmaps, so an index valid in a
        // set's default array is also valid in its alternate array, and callers can switch themes
        // without re-checking bounds.
        imageSetOneDefault = new Lazy<Image[]>(() => new Bitmap[] { Resources.um, Resources.un, Resources.uo, Resources.up, Resources.uq, Resources.ur, Resources.us, Resources.ut });
        imageSetOneAlternate = new Lazy<Image[]>(() => new Bitmap[] { Resources.ue, Resources.uf, Resources.ug, Resources.uh, Resources.ui, Resources.uj, Resources.uk, Resources.ul });
        imageSetTwoDefault = new Lazy<Image[]>(() => new Bitmap[] { Resources.sd, Resources.se, Resources.sf, Resources.sg, Resources.sh, Resources.sa, Resources.sb, Resources.sc });
        imageSetTwoAlternate = new Lazy<Image[]>(() => new Bitmap[] { Resources.rv, Resources.rw, Resources.rx, Resources.ry, Resources.rz, Resources.rs, Resources.rt, Resources.ru });
        imageSetThreeDefault = new Lazy<Image[]>(() => new Bitmap[] { Resources.tj, Resources.tk, Resources.tl, Resources.tm, Resources.tn, Resources.tg, Resources.th, Resources.ti });
        imageSetThreeAlternate = new Lazy<Image[]>(() => new Bitmap[] { Resources.tb, Resources.tc, Resources.td, Resources.te, Resources.tf, Resources.sy, Resources.sz, Resources.ta });
        imageSetFourDefault = new Lazy<Image[]>(() => new Bitmap[] { Resources.tz, Resources.ua, Resources.ub, Resources.uc, Resources.ud, Resources.tw, Resources.tx, Resources.ty });
        imageSetFourAlternate = new Lazy<Image[]>(() => new Bitmap[] { Resources.tr, Resources.ts, Resources.tt, Resources.tu, Resources.tv, Resources.to, Resources.tp, Resources.tq });
        imageSetFiveDefault = new Lazy<Image[]>(() => new Bitmap[] { Resources.rn, Resources.ro, Resources.rp, Resources.rq, Resources.rr, Resources.rk, Resources.rl, Resources.rm });
        imageSetFiveAlternate = new Lazy<Image[]>(() => new Bitmap[] { Resources.rf, Resources.rg, Resources.rh, Resources.ri, Resources.rj, Resources.rc, Resources.rd, Resources.re });
        imageSetSixDefault = new Lazy<Image[]>(() => new Bitmap[] { Resources.st, Resources.su, Resources.sv, Resources.sw, Resources.sx, Resources.sq, Resources.sr, Resources.ss });
        imageSetSixAlternate = new Lazy<Image[]>(() => new Bitmap[] { Resources.sl, Resources.sm, Resources.sn, Resources.so, Resources.sp, Resources.si, Resources.sj, Resources.sk });
    }

    #endregion Constructors

    #region Properties

    /// <summary>
    /// Because the theme flag is read on every get, callers should not keep the returned array
    /// across a theme change if they want the current variant.
    /// </summary>
    public static Image[] ImageSetOne {
        get {
            // False selects the default array and true selects the alternate one; the same rule is
            // repeated in each property below.
            if (!AppSettings.Instance.UsesDarkTheme)
                return imageSetOneDefault.Value;
            return imageSetOneAlternate.Value;
        }
    }

    public static Image[] ImageSetTwo {
        get {
            if (!AppSettings.Instance.UsesDarkTheme)
                return imageSetTwoDefault.Value;
            return imageSetTwoAlternate.Value;
        }
    }

    public static Image[] ImageSetThree {
        get {
            if (!AppSettings.Instance.UsesDarkTheme)
                return imageSetThreeDefault.Value;
            return imageSetThreeAlternate.Value;
        }
    }

    public static Image[] ImageSetFour {
        get {
            if (!AppSettings.Instance.UsesDarkTheme)
                return imageSetFourDefault.Value;
            return imageSetFourAlternate.Value;
        }
    }

    public static Image[] ImageSetFive {
        get {
            if (!AppSettings.Instance.UsesDarkTheme)
                return imageSetFiveDefault.Value;
            return imageSetFiveAlternate.Value;
        }
    }

    /// <summary>
    /// Callers share the returned cached array, so writing into it changes what every later reader
    /// of this set sees under the same theme.
    /// </summary>
    public static Image[] ImageSetSix {
        get {
            if (!AppSettings.Instance.UsesDarkTheme)
                return imageSetSixDefault.Value;
            return imageSetSixAlternate.Value;
        }
    }

    #endregion Properties
}
