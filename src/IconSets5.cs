/// <summary>
/// Provides twelve eight-frame image arrays built from the project's resources, plus four arrays
/// passed straight through from ImageArrayCatalog. The static constructor wraps one factory method
/// per set in a Lazy, so no resource is read until the matching property is first read. After that,
/// the same array object is handed back on every call. One property picks between the fifth and
/// sixth sets from the current theme setting at each read. Callers share the returned arrays, so
/// writing into one changes what every later caller sees.
/// </summary>
internal static class IconSets5
{
    /// <summary>
    /// Each lazy field is assigned once, in the static constructor, and keeps its array for the
    /// life of the process once built. The Func constructor of Lazy uses the thread-safe
    /// execution-and-publication mode, so concurrent first reads run the factory only once. If the
    /// factory throws, that exception is cached and rethrown on every later read.
    /// </summary>
    private static readonly System.Lazy<System.Drawing.Image[]> frameSet01;

    private static readonly System.Lazy<System.Drawing.Image[]> frameSet02;

    private static readonly System.Lazy<System.Drawing.Image[]> frameSet03;

    private static readonly System.Lazy<System.Drawing.Image[]> frameSet04;

    private static readonly System.Lazy<System.Drawing.Image[]> frameSet05;

    private static readonly System.Lazy<System.Drawing.Image[]> frameSet06;

    private static readonly System.Lazy<System.Drawing.Image[]> frameSet07;

    private static readonly System.Lazy<System.Drawing.Image[]> frameSet08;

    private static readonly System.Lazy<System.Drawing.Image[]> frameSet09;

    private static readonly System.Lazy<System.Drawing.Image[]> frameSet10;

    private static readonly System.Lazy<System.Drawing.Image[]> frameSet11;

    private static readonly System.Lazy<System.Drawing.Image[]> frameSet12;

    /// <summary>
    /// The Immediate properties skip the lazy fields and read ImageArrayCatalog on every access,
    /// passing its result through unchanged. Reading any of them still runs this class's static
    /// constructor first, which creates all twelve Lazy wrappers but loads no images.
    /// </summary>
    public static System.Drawing.Image[] ImmediateFrameSet01 => ImageArrayCatalog.ImageArray30;

    /// <summary>
    /// The first read calls CreateFrameSet01 and builds the array; later reads return that same
    /// instance without touching the resources again.
    /// </summary>
    public static System.Drawing.Image[] FrameSet01 => frameSet01.Value;

    public static System.Drawing.Image[] ImmediateFrameSet02 => ImageArrayCatalog.ImageArray29;

    public static System.Drawing.Image[] FrameSet02 => frameSet02.Value;

    public static System.Drawing.Image[] ImmediateFrameSet03 => ImageArrayCatalog.ImageArray26;

    public static System.Drawing.Image[] FrameSet03 => frameSet03.Value;

    public static System.Drawing.Image[] ImmediateFrameSet04 => ImageArrayCatalog.ImageArray17;

    public static System.Drawing.Image[] FrameSet04 => frameSet04.Value;

    /// <summary>
    /// The theme flag is read afresh on each access rather than cached. A caller that holds the
    /// returned array keeps the old set after the setting changes and must read the property again
    /// to follow it.
    /// </summary>
    public static System.Drawing.Image[] ConditionalFrameSet
    {
        get
        {
            // The flag false (light theme) yields set five, and the flag true falls through to set
            // six. Each branch has its own Lazy, so toggling the theme builds the other set once,
            // and afterwards both stay loaded and are reused.
            if (!AppSettings.Instance.UsesDarkTheme)
            {
                return frameSet05.Value;
            }

            // Within this class, sets five and six have no property of their own and are exposed
            // through this one alone.
            return frameSet06.Value;
        }
    }

    /// <summary>
    /// Sets seven to twelve follow the same pattern as FrameSet01: each is built on first read, and
    /// the cached array is returned after that.
    /// </summary>
    public static System.Drawing.Image[] FrameSet07 => frameSet07.Value;

    public static System.Drawing.Image[] FrameSet08 => frameSet08.Value;

    public static System.Drawing.Image[] FrameSet09 => frameSet09.Value;

    public static System.Drawing.Image[] FrameSet10 => frameSet10.Value;

    public static System.Drawing.Image[] FrameSet11 => frameSet11.Value;

    public static System.Drawing.Image[] FrameSet12 => frameSet12.Value;

    /// <summary>
    /// An explicit static constructor makes the runtime initialise the type right before the first
    /// access to any of its static members, not earlier. Creating the Lazy wrappers here only
    /// stores delegates; no factory method runs until its matching property is read.
    /// </summary>
    static IconSets5()
    {
        // Binding the method group to IconSetFactory.Instance is the first access to the nested
        // class, so its single instance is created before this delegate is built. Every delegate
        // below targets that same object.
        frameSet01 = new System.Lazy<System.Drawing.Image[]>(new System.Func<System.Drawing.Image[]>(IconSets5.IconSetFactory.Instance.CreateFrameSet01));
        frameSet02 = new System.Lazy<System.Drawing.Image[]>(new System.Func<System.Drawing.Image[]>(IconSets5.IconSetFactory.Instance.CreateFrameSet02));
        frameSet03 = new System.Lazy<System.Drawing.Image[]>(new System.Func<System.Drawing.Image[]>(IconSets5.IconSetFactory.Instance.CreateFrameSet03));
        frameSet04 = new System.Lazy<System.Drawing.Image[]>(new System.Func<System.Drawing.Image[]>(IconSets5.IconSetFactory.Instance.CreateFrameSet04));
        frameSet05 = new System.Lazy<System.Drawing.Image[]>(new System.Func<System.Drawing.Image[]>(IconSets5.IconSetFactory.Instance.CreateFrameSet05));
        frameSet06 = new System.Lazy<System.Drawing.Image[]>(new System.Func<System.Drawing.Image[]>(IconSets5.IconSetFactory.Instance.CreateFrameSet06));
        frameSet07 = new System.Lazy<System.Drawing.Image[]>(new System.Func<System.Drawing.Image[]>(IconSets5.IconSetFactory.Instance.CreateFrameSet07));
        frameSet08 = new System.Lazy<System.Drawing.Image[]>(new System.Func<System.Drawing.Image[]>(IconSets5.IconSetFactory.Instance.CreateFrameSet08));
        frameSet09 = new System.Lazy<System.Drawing.Image[]>(new System.Func<System.Drawing.Image[]>(IconSets5.IconSetFactory.Instance.CreateFrameSet09));
        frameSet10 = new System.Lazy<System.Drawing.Image[]>(new System.Func<System.Drawing.Image[]>(IconSets5.IconSetFactory.Instance.CreateFrameSet10));
        frameSet11 = new System.Lazy<System.Drawing.Image[]>(new System.Func<System.Drawing.Image[]>(IconSets5.IconSetFactory.Instance.CreateFrameSet11));
        frameSet12 = new System.Lazy<System.Drawing.Image[]>(new System.Func<System.Drawing.Image[]>(IconSets5.IconSetFactory.Instance.CreateFrameSet12));
    }

    /// <summary>
    /// The factory has no fields besides Instance, so each method's result depends only on the
    /// resource properties it reads.
    /// </summary>
    [System.Serializable]
    private sealed class IconSetFactory
    {
        public static readonly IconSets5.IconSetFactory Instance = new IconSetFactory();

        /// <summary>
        /// This method runs through frameSet01's Lazy, not directly from a property. Each factory
        /// method reads its eight resource properties at that moment. The array order is the frame
        /// order: index 0 holds ResourceImage129 and index 7 holds ResourceImage136.
        /// </summary>
        internal System.Drawing.Image[] CreateFrameSet01()
        {
            // The array is created as Bitmap[] and returned as Image[] through array covariance.
            // Storing an Image that is not a Bitmap into the returned array throws
            // ArrayTypeMismatchException at run time. The same holds for every factory method
            // below.
            return new System.Drawing.Bitmap[8]
            {
            cylelin.ui.Properties.Resources.ResourceImage129,
            cylelin.ui.Properties.Resources.ResourceImage130,
            cylelin.ui.Properties.Resources.ResourceImage131,
            cylelin.ui.Properties.Resources.ResourceImage132,
            cylelin.ui.Properties.Resources.ResourceImage133,
            cylelin.ui.Properties.Resources.ResourceImage134,
            cylelin.ui.Properties.Resources.ResourceImage135,
            cylelin.ui.Properties.Resources.ResourceImage136
            };
        }

        /// <summary>
        /// Set two draws on the BitmapResource series instead of ResourceImage, taking entries 006
        /// to 013 in order.
        /// </summary>
        internal System.Drawing.Image[] CreateFrameSet02()
        {
            return new System.Drawing.Bitmap[8]
            {
            cylelin.ui.Properties.Resources.BitmapResource006,
            cylelin.ui.Properties.Resources.BitmapResource007,
            cylelin.ui.Properties.Resources.BitmapResource008,
            cylelin.ui.Properties.Resources.BitmapResource009,
            cylelin.ui.Properties.Resources.BitmapResource010,
            cylelin.ui.Properties.Resources.BitmapResource011,
            cylelin.ui.Properties.Resources.BitmapResource012,
            cylelin.ui.Properties.Resources.BitmapResource013
            };
        }

        internal System.Drawing.Image[] CreateFrameSet03()
        {
            return new System.Drawing.Bitmap[8]
            {
            cylelin.ui.Properties.Resources.ResourceImage145,
            cylelin.ui.Properties.Resources.ResourceImage146,
            cylelin.ui.Properties.Resources.ResourceImage147,
            cylelin.ui.Properties.Resources.ResourceImage148,
            cylelin.ui.Properties.Resources.ResourceImage149,
            cylelin.ui.Properties.Resources.ResourceImage150,
            cylelin.ui.Properties.Resources.ResourceImage151,
            cylelin.ui.Properties.Resources.ResourceImage152
            };
        }

        internal System.Drawing.Image[] CreateFrameSet04()
        {
            return new System.Drawing.Bitmap[8]
            {
            cylelin.ui.Properties.Resources.ResourceImage169,
            cylelin.ui.Properties.Resources.ResourceImage170,
            cylelin.ui.Properties.Resources.ResourceImage171,
            cylelin.ui.Properties.Resources.ResourceImage172,
            cylelin.ui.Properties.Resources.ResourceImage173,
            cylelin.ui.Properties.Resources.ResourceImage174,
            cylelin.ui.Properties.Resources.ResourceImage175,
            cylelin.ui.Properties.Resources.ResourceImage176
            };
        }

        /// <summary>
        /// Set five serves the false branch of ConditionalFrameSet. Its resources, 161 to 168, come
        /// numerically after set six's, 153 to 160.
        /// </summary>
        internal System.Drawing.Image[] CreateFrameSet05()
        {
            return new System.Drawing.Bitmap[8]
            {
            cylelin.ui.Properties.Resources.ResourceImage161,
            cylelin.ui.Properties.Resources.ResourceImage162,
            cylelin.ui.Properties.Resources.ResourceImage163,
            cylelin.ui.Properties.Resources.ResourceImage164,
            cylelin.ui.Properties.Resources.ResourceImage165,
            cylelin.ui.Properties.Resources.ResourceImage166,
            cylelin.ui.Properties.Resources.ResourceImage167,
            cylelin.ui.Properties.Resources.ResourceImage168
            };
        }

        internal System.Drawing.Image[] CreateFrameSet06()
        {
            return new System.Drawing.Bitmap[8]
            {
            cylelin.ui.Properties.Resources.ResourceImage153,
            cylelin.ui.Properties.Resources.ResourceImage154,
            cylelin.ui.Properties.Resources.ResourceImage155,
            cylelin.ui.Properties.Resources.ResourceImage156,
            cylelin.ui.Properties.Resources.ResourceImage157,
            cylelin.ui.Properties.Resources.ResourceImage158,
            cylelin.ui.Properties.Resources.ResourceImage159,
            cylelin.ui.Properties.Resources.ResourceImage160
            };
        }

        /// <summary>
        /// Set seven mixes the two resource series: slots 0 to 2 take ResourceImage193 to 195, and
        /// slots 3 to 7 take BitmapResource001 to 005.
        /// </summary>
        internal System.Drawing.Image[] CreateFrameSet07()
        {
            return new System.Drawing.Bitmap[8]
            {
            cylelin.ui.Properties.Resources.ResourceImage193,
            cylelin.ui.Properties.Resources.ResourceImage194,
            cylelin.ui.Properties.Resources.ResourceImage195,
            cylelin.ui.Properties.Resources.BitmapResource001,
            cylelin.ui.Properties.Resources.BitmapResource002,
            cylelin.ui.Properties.Resources.BitmapResource003,
            cylelin.ui.Properties.Resources.BitmapResource004,
            cylelin.ui.Properties.Resources.BitmapResource005
            };
        }

        internal System.Drawing.Image[] CreateFrameSet08()
        {
            return new System.Drawing.Bitmap[8]
            {
            cylelin.ui.Properties.Resources.ResourceImage137,
            cylelin.ui.Properties.Resources.ResourceImage138,
            cylelin.ui.Properties.Resources.ResourceImage139,
            cylelin.ui.Properties.Resources.ResourceImage140,
            cylelin.ui.Properties.Resources.ResourceImage141,
            cylelin.ui.Properties.Resources.ResourceImage142,
            cylelin.ui.Properties.Resources.ResourceImage143,
            cylelin.ui.Properties.Resources.ResourceImage144
            };
        }

        internal System.Drawing.Image[] CreateFrameSet09()
        {
            return new System.Drawing.Bitmap[8]
            {
            cylelin.ui.Properties.Resources.ResourceImage113,
            cylelin.ui.Properties.Resources.ResourceImage114,
            cylelin.ui.Properties.Resources.ResourceImage115,
            cylelin.ui.Properties.Resources.ResourceImage116,
            cylelin.ui.Properties.Resources.ResourceImage117,
            cylelin.ui.Properties.Resources.ResourceImage118,
            cylelin.ui.Properties.Resources.ResourceImage119,
            cylelin.ui.Properties.Resources.ResourceImage120
            };
        }

        internal System.Drawing.Image[] CreateFrameSet10()
        {
            return new System.Drawing.Bitmap[8]
            {
            cylelin.ui.Properties.Resources.ResourceImage177,
            cylelin.ui.Properties.Resources.ResourceImage178,
            cylelin.ui.Properties.Resources.ResourceImage179,
            cylelin.ui.Properties.Resources.ResourceImage180,
            cylelin.ui.Properties.Resources.ResourceImage181,
            cylelin.ui.Properties.Resources.ResourceImage182,
            cylelin.ui.Properties.Resources.ResourceImage183,
            cylelin.ui.Properties.Resources.ResourceImage184
            };
        }

        internal System.Drawing.Image[] CreateFrameSet11()
        {
            return new System.Drawing.Bitmap[8]
            {
            cylelin.ui.Properties.Resources.ResourceImage185,
            cylelin.ui.Properties.Resources.ResourceImage186,
            cylelin.ui.Properties.Resources.ResourceImage187,
            cylelin.ui.Properties.Resources.ResourceImage188,
            cylelin.ui.Properties.Resources.ResourceImage189,
            cylelin.ui.Properties.Resources.ResourceImage190,
            cylelin.ui.Properties.Resources.ResourceImage191,
            cylelin.ui.Properties.Resources.ResourceImage192
            };
        }

        /// <summary>
        /// Each array expression fixes its length at 8, so adding or removing a resource line
        /// without changing that number fails to compile.
        /// </summary>
        internal System.Drawing.Image[] CreateFrameSet12()
        {
            return new System.Drawing.Bitmap[8]
            {
            cylelin.ui.Properties.Resources.ResourceImage121,
            cylelin.ui.Properties.Resources.ResourceImage122,
            cylelin.ui.Properties.Resources.ResourceImage123,
            cylelin.ui.Properties.Resources.ResourceImage124,
            cylelin.ui.Properties.Resources.ResourceImage125,
            cylelin.ui.Properties.Resources.ResourceImage126,
            cylelin.ui.Properties.Resources.ResourceImage127,
            cylelin.ui.Properties.Resources.ResourceImage128
            };
        }
    }
}
