/// <summary>
/// Provides eleven fixed arrays of bitmap resources. Each array is built on the first read of its
/// property and the same array is returned on every later read. Each private Lazy field wraps one
/// method of the stateless ImageSetFactory singleton, and each public property only reads that
/// field's Value. Eight sets hold eight images each; the second, third and fifth hold fifteen. An
/// entry's position in its array is its index for callers, whatever its resource name. Because
/// every caller gets the same array, a write into it is seen by all other readers.
/// </summary>
internal static class ImageSetCatalog {
    /// <summary>
    /// A Lazy built from a factory alone uses ExecutionAndPublication mode: under concurrent first
    /// reads the factory runs only once, and if it throws, the exception is cached and rethrown on
    /// every later read rather than retried.
    /// </summary>
    private static readonly System.Lazy<System.Drawing.Image[]> imageSetOne = new System.Lazy<System.Drawing.Image[]>(new System.Func<System.Drawing.Image[]>(ImageSetCatalog.ImageSetFactory.Instance.GetImageSetOne));
    /// <summary>
    /// Fifteen entries, so valid indexes run from 0 to 14.
    /// </summary>
    private static readonly System.Lazy<System.Drawing.Image[]> imageSetTwo = new System.Lazy<System.Drawing.Image[]>(new System.Func<System.Drawing.Image[]>(ImageSetCatalog.ImageSetFactory.Instance.GetImageSetTwo));
    /// <summary>
    /// Fifteen entries, mixing two groups of resource names in one array.
    /// </summary>
    private static readonly System.Lazy<System.Drawing.Image[]> imageSetThree = new System.Lazy<System.Drawing.Image[]>(new System.Func<System.Drawing.Image[]>(ImageSetCatalog.ImageSetFactory.Instance.GetImageSetThree));
    private static readonly System.Lazy<System.Drawing.Image[]> imageSetFour = new System.Lazy<System.Drawing.Image[]>(new System.Func<System.Drawing.Image[]>(ImageSetCatalog.ImageSetFactory.Instance.GetImageSetFour));
    /// <summary>
    /// The third of the fifteen-entry sets.
    /// </summary>
    private static readonly System.Lazy<System.Drawing.Image[]> imageSetFive = new System.Lazy<System.Drawing.Image[]>(new System.Func<System.Drawing.Image[]>(ImageSetCatalog.ImageSetFactory.Instance.GetImageSetFive));
    private static readonly System.Lazy<System.Drawing.Image[]> imageSetSix = new System.Lazy<System.Drawing.Image[]>(new System.Func<System.Drawing.Image[]>(ImageSetCatalog.ImageSetFactory.Instance.GetImageSetSix));
    private static readonly System.Lazy<System.Drawing.Image[]> imageSetSeven = new System.Lazy<System.Drawing.Image[]>(new System.Func<System.Drawing.Image[]>(ImageSetCatalog.ImageSetFactory.Instance.GetImageSetSeven));
    private static readonly System.Lazy<System.Drawing.Image[]> imageSetEight = new System.Lazy<System.Drawing.Image[]>(new System.Func<System.Drawing.Image[]>(ImageSetCatalog.ImageSetFactory.Instance.GetImageSetEight));
    private static readonly System.Lazy<System.Drawing.Image[]> imageSetNine = new System.Lazy<System.Drawing.Image[]>(new System.Func<System.Drawing.Image[]>(ImageSetCatalog.ImageSetFactory.Instance.GetImageSetNine));
    private static readonly System.Lazy<System.Drawing.Image[]> imageSetTen = new System.Lazy<System.Drawing.Image[]>(new System.Func<System.Drawing.Image[]>(ImageSetCatalog.ImageSetFactory.Instance.GetImageSetTen));
    private static readonly System.Lazy<System.Drawing.Image[]> imageSetEleven = new System.Lazy<System.Drawing.Image[]>(new System.Func<System.Drawing.Image[]>(ImageSetCatalog.ImageSetFactory.Instance.GetImageSetEleven));

    public static System.Drawing.Image[] ImageSetOne {
        get {
            // The first read runs GetImageSetOne; later reads return the cached array without
            // running the factory again.
            return ImageSetCatalog.imageSetOne.Value;
        }
    }

    public static System.Drawing.Image[] ImageSetTwo {
        get {
            // Fifteen images; an index above 14 throws IndexOutOfRangeException.
            return ImageSetCatalog.imageSetTwo.Value;
        }
    }

    public static System.Drawing.Image[] ImageSetThree {
        get {
            // Like ImageSetTwo, holds fifteen images.
            return ImageSetCatalog.imageSetThree.Value;
        }
    }

    public static System.Drawing.Image[] ImageSetFour {
        get {
            // Eight images, indexes 0 to 7.
            return ImageSetCatalog.imageSetFour.Value;
        }
    }

    public static System.Drawing.Image[] ImageSetFive {
        get {
            // Fifteen images, indexes 0 to 14.
            return ImageSetCatalog.imageSetFive.Value;
        }
    }

    public static System.Drawing.Image[] ImageSetSix {
        get {
            // Eight images; the cached array is shared, so callers should copy it before changing
            // entries.
            return ImageSetCatalog.imageSetSix.Value;
        }
    }

    public static System.Drawing.Image[] ImageSetSeven {
        get {
            return ImageSetCatalog.imageSetSeven.Value;
        }
    }

    public static System.Drawing.Image[] ImageSetEight {
        get {
            return ImageSetCatalog.imageSetEight.Value;
        }
    }

    public static System.Drawing.Image[] ImageSetNine {
        get {
            return ImageSetCatalog.imageSetNine.Value;
        }
    }

    public static System.Drawing.Image[] ImageSetTen {
        get {
            return ImageSetCatalog.imageSetTen.Value;
        }
    }

    public static System.Drawing.Image[] ImageSetEleven {
        get {
            return ImageSetCatalog.imageSetEleven.Value;
        }
    }

    [System.Serializable]
    private sealed class ImageSetFactory {
        /// <summary>
        /// The single instance whose methods back the Lazy fields; it holds no fields, so each
        /// method's result depends only on the resources it reads.
        /// </summary>
        public static readonly ImageSetCatalog.ImageSetFactory Instance = new ImageSetCatalog.ImageSetFactory();

        public ImageSetFactory()
        {
        }

        /// <summary>
        /// Every call builds a new array; only the Lazy fields make the result shared and built
        /// once.
        /// </summary>
        internal System.Drawing.Image[] GetImageSetOne()
        {
            // The array is created as Bitmap[] and returned as Image[]; through array covariance,
            // storing an Image that is not a Bitmap into it throws ArrayTypeMismatchException.
            System.Drawing.Image[] result = new System.Drawing.Bitmap[] {
                cylelin.ui.Properties.Resources.qm,
                cylelin.ui.Properties.Resources.qn,
                cylelin.ui.Properties.Resources.qo,
                cylelin.ui.Properties.Resources.qp,
                cylelin.ui.Properties.Resources.qq,
                cylelin.ui.Properties.Resources.qr,
                cylelin.ui.Properties.Resources.qs,
                cylelin.ui.Properties.Resources.qt
            };
            return result;
        }

        internal System.Drawing.Image[] GetImageSetTwo()
        {
            // The last three entries, at indexes 12 to 14, carry lower numbers in their names than
            // the first twelve, so callers must not assume numeric name order.
            System.Drawing.Image[] result = new System.Drawing.Bitmap[] {
                cylelin.ui.Properties.Resources.ResourceBitmap1652,
                cylelin.ui.Properties.Resources.ResourceBitmap1662,
                cylelin.ui.Properties.Resources.ResourceBitmap1672,
                cylelin.ui.Properties.Resources.ResourceBitmap1682,
                cylelin.ui.Properties.Resources.ResourceBitmap1692,
                cylelin.ui.Properties.Resources.ResourceBitmap1702,
                cylelin.ui.Properties.Resources.ResourceBitmap1712,
                cylelin.ui.Properties.Resources.ResourceBitmap1722,
                cylelin.ui.Properties.Resources.ResourceBitmap1732,
                cylelin.ui.Properties.Resources.ResourceBitmap1742,
                cylelin.ui.Properties.Resources.ResourceBitmap1752,
                cylelin.ui.Properties.Resources.ResourceBitmap1762,
                cylelin.ui.Properties.Resources.ResourceBitmap1622,
                cylelin.ui.Properties.Resources.ResourceBitmap1632,
                cylelin.ui.Properties.Resources.ResourceBitmap1642
            };
            return result;
        }

        internal System.Drawing.Image[] GetImageSetThree()
        {
            // Indexes 0 to 2 and 12 to 14 come from one group of names, and 3 to 11 from the
            // other.
            System.Drawing.Image[] result = new System.Drawing.Bitmap[] {
                cylelin.ui.Properties.Resources.ResourceBitmap1962,
                cylelin.ui.Properties.Resources.ResourceBitmap197,
                cylelin.ui.Properties.Resources.ResourceBitmap198,
                cylelin.ui.Properties.Resources.oi,
                cylelin.ui.Properties.Resources.oj,
                cylelin.ui.Properties.Resources.ok,
                cylelin.ui.Properties.Resources.ol,
                cylelin.ui.Properties.Resources.om,
                cylelin.ui.Properties.Resources.on,
                cylelin.ui.Properties.Resources.oo,
                cylelin.ui.Properties.Resources.op,
                cylelin.ui.Properties.Resources.oq,
                cylelin.ui.Properties.Resources.ResourceBitmap1932,
                cylelin.ui.Properties.Resources.ResourceBitmap1942,
                cylelin.ui.Properties.Resources.ResourceBitmap1952
            };
            return result;
        }

        internal System.Drawing.Image[] GetImageSetFour()
        {
            // Eight entries, returned in the listed order at indexes 0 to 7.
            System.Drawing.Image[] result = new System.Drawing.Bitmap[] {
                cylelin.ui.Properties.Resources.oz,
                cylelin.ui.Properties.Resources.pa,
                cylelin.ui.Properties.Resources.pb,
                cylelin.ui.Properties.Resources.pc,
                cylelin.ui.Properties.Resources.pd,
                cylelin.ui.Properties.Resources.pe,
                cylelin.ui.Properties.Resources.pf,
                cylelin.ui.Properties.Resources.pg
            };
            return result;
        }

        internal System.Drawing.Image[] GetImageSetFive()
        {
            // The three entries listed last, at indexes 12 to 14, are the names that sort first
            // alphabetically.
            System.Drawing.Image[] result = new System.Drawing.Bitmap[] {
                cylelin.ui.Properties.Resources.pk,
                cylelin.ui.Properties.Resources.pl,
                cylelin.ui.Properties.Resources.pm,
                cylelin.ui.Properties.Resources.pn,
                cylelin.ui.Properties.Resources.po,
                cylelin.ui.Properties.Resources.pp,
                cylelin.ui.Properties.Resources.pq,
                cylelin.ui.Properties.Resources.pr,
                cylelin.ui.Properties.Resources.ps,
                cylelin.ui.Properties.Resources.pt,
                cylelin.ui.Properties.Resources.pu,
                cylelin.ui.Properties.Resources.pv,
                cylelin.ui.Properties.Resources.ph,
                cylelin.ui.Properties.Resources.pi,
                cylelin.ui.Properties.Resources.pj
            };
            return result;
        }

        internal System.Drawing.Image[] GetImageSetSix()
        {
            // Eight entries in alphabetical order of name, indexes 0 to 7.
            System.Drawing.Image[] result = new System.Drawing.Bitmap[] {
                cylelin.ui.Properties.Resources.pw,
                cylelin.ui.Properties.Resources.px,
                cylelin.ui.Properties.Resources.py,
                cylelin.ui.Properties.Resources.pz,
                cylelin.ui.Properties.Resources.qa,
                cylelin.ui.Properties.Resources.qb,
                cylelin.ui.Properties.Resources.qc,
                cylelin.ui.Properties.Resources.qd
            };
            return result;
        }

        internal System.Drawing.Image[] GetImageSetSeven()
        {
            // Indexes 5 to 7 hold the three names that sort first; indexes 0 to 4 hold the rest.
            System.Drawing.Image[] result = new System.Drawing.Bitmap[] {
                cylelin.ui.Properties.Resources.qh,
                cylelin.ui.Properties.Resources.qi,
                cylelin.ui.Properties.Resources.qj,
                cylelin.ui.Properties.Resources.qk,
                cylelin.ui.Properties.Resources.ql,
                cylelin.ui.Properties.Resources.qe,
                cylelin.ui.Properties.Resources.qf,
                cylelin.ui.Properties.Resources.qg
            };
            return result;
        }

        internal System.Drawing.Image[] GetImageSetEight()
        {
            // The @ prefix lets a resource named like the keyword or serve as a plain identifier.
            System.Drawing.Image[] result = new System.Drawing.Bitmap[] {
                cylelin.ui.Properties.Resources.@or,
                cylelin.ui.Properties.Resources.os,
                cylelin.ui.Properties.Resources.ot,
                cylelin.ui.Properties.Resources.ou,
                cylelin.ui.Properties.Resources.ov,
                cylelin.ui.Properties.Resources.ow,
                cylelin.ui.Properties.Resources.ox,
                cylelin.ui.Properties.Resources.oy
            };
            return result;
        }

        internal System.Drawing.Image[] GetImageSetNine()
        {
            // Eight entries whose name numbers rise with the index.
            System.Drawing.Image[] result = new System.Drawing.Bitmap[] {
                cylelin.ui.Properties.Resources.ResourceBitmap1852,
                cylelin.ui.Properties.Resources.ResourceBitmap1862,
                cylelin.ui.Properties.Resources.ResourceBitmap1872,
                cylelin.ui.Properties.Resources.ResourceBitmap1882,
                cylelin.ui.Properties.Resources.ResourceBitmap1892,
                cylelin.ui.Properties.Resources.ResourceBitmap1902,
                cylelin.ui.Properties.Resources.ResourceBitmap1912,
                cylelin.ui.Properties.Resources.ResourceBitmap1922
            };
            return result;
        }

        internal System.Drawing.Image[] GetImageSetTen()
        {
            // Indexes 5 to 7 carry the lower-numbered names and 0 to 4 the higher ones.
            System.Drawing.Image[] result = new System.Drawing.Bitmap[] {
                cylelin.ui.Properties.Resources.ResourceBitmap1802,
                cylelin.ui.Properties.Resources.ResourceBitmap1812,
                cylelin.ui.Properties.Resources.ResourceBitmap1822,
                cylelin.ui.Properties.Resources.ResourceBitmap1832,
                cylelin.ui.Properties.Resources.ResourceBitmap1842,
                cylelin.ui.Properties.Resources.ResourceBitmap1772,
                cylelin.ui.Properties.Resources.ResourceBitmap1782,
                cylelin.ui.Properties.Resources.ResourceBitmap1792
            };
            return result;
        }

        internal System.Drawing.Image[] GetImageSetEleven()
        {
            // As in GetImageSetSeven, indexes 5 to 7 hold the names that sort first.
            System.Drawing.Image[] result = new System.Drawing.Bitmap[] {
                cylelin.ui.Properties.Resources.qx,
                cylelin.ui.Properties.Resources.qy,
                cylelin.ui.Properties.Resources.qz,
                cylelin.ui.Properties.Resources.ra,
                cylelin.ui.Properties.Resources.rb,
                cylelin.ui.Properties.Resources.qu,
                cylelin.ui.Properties.Resources.qv,
                cylelin.ui.Properties.Resources.qw
            };
            return result;
        }
    }
}
