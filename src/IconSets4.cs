/*
 * Serves ten fixed sets of eight images taken from embedded resources, building each set only when
 * it is first requested and caching it afterwards. The static constructor wraps each
 * IconSetProvider build method in a Lazy, and the public properties read those Lazy values. Sets
 * one to three choose between a standard and an alternate array based on
 * AppSettings.Instance.UsesDarkTheme, while sets four to seven have a single array. Every read
 * after the first returns the same array instance, so a caller that writes into it changes what
 * all other callers see.
 */
using System;
using cylelin.ui.Properties;
using System.Drawing;
using System.Windows.Forms;

internal static class IconSets4
{
  /// <summary>
  /// Each Lazy holds no array until its Value is first read. The Standard and Alternate fields come
  /// in pairs, and the theme setting picks one of each pair.
  /// </summary>
  private static readonly Lazy<Image[]> oneStandard;
  private static readonly Lazy<Image[]> oneAlternate;
  private static readonly Lazy<Image[]> twoStandard;
  private static readonly Lazy<Image[]> twoAlternate;
  private static readonly Lazy<Image[]> threeStandard;
  private static readonly Lazy<Image[]> threeAlternate;
  private static readonly Lazy<Image[]> four;
  private static readonly Lazy<Image[]> five;
  private static readonly Lazy<Image[]> six;
  private static readonly Lazy<Image[]> seven;

  public static Image[] IconSetFour
  {
    get
    {
      // The first read runs BuildFour. Lazy's default thread-safe mode runs it at most once, even
      // when threads race. If the build throws, that mode caches the exception and rethrows it on
      // every later read.
      return four.Value;
    }
  }

  public static Image[] IconSetFive
  {
    get
    {
      return five.Value;
    }
  }

  public static Image[] IconSetSix
  {
    get
    {
      return six.Value;
    }
  }

  public static Image[] IconSetSeven
  {
    get
    {
      return seven.Value;
    }
  }

  public static Image[] IconSetOne
  {
    get
    {
      // The theme is checked on every get rather than stored, so a changed setting takes effect on
      // the next read. After the theme switches, both arrays of the pair stay cached in memory.
      if (!AppSettings.Instance.UsesDarkTheme)
        return oneStandard.Value;
      return oneAlternate.Value;
    }
  }

  public static Image[] IconSetTwo
  {
    get
    {
      if (!AppSettings.Instance.UsesDarkTheme)
        return twoStandard.Value;
      return twoAlternate.Value;
    }
  }

  public static Image[] IconSetThree
  {
    get
    {
      if (!AppSettings.Instance.UsesDarkTheme)
        return threeStandard.Value;
      return threeAlternate.Value;
    }
  }

  /// <summary>
  /// Only the Lazy wrappers are created here and no resource is loaded yet. Each method group
  /// becomes a delegate bound to the single shared provider instance.
  /// </summary>
  static IconSets4()
  {
    oneStandard = new Lazy<Image[]>(IconSetProvider.Instance.BuildOneStandard);
    oneAlternate = new Lazy<Image[]>(IconSetProvider.Instance.BuildOneAlternate);
    twoStandard = new Lazy<Image[]>(IconSetProvider.Instance.BuildTwoStandard);
    twoAlternate = new Lazy<Image[]>(IconSetProvider.Instance.BuildTwoAlternate);
    threeStandard = new Lazy<Image[]>(IconSetProvider.Instance.BuildThreeStandard);
    threeAlternate = new Lazy<Image[]>(IconSetProvider.Instance.BuildThreeAlternate);
    four = new Lazy<Image[]>(IconSetProvider.Instance.BuildFour);
    five = new Lazy<Image[]>(IconSetProvider.Instance.BuildFive);
    six = new Lazy<Image[]>(IconSetProvider.Instance.BuildSix);
    seven = new Lazy<Image[]>(IconSetProvider.Instance.BuildSeven);
  }

  [Serializable]
  private sealed class IconSetProvider
  {
    public static readonly IconSetProvider Instance = new IconSetProvider();

    public IconSetProvider()
    {
    }

    internal Image[] BuildOneStandard()
    {
      // The Bitmap array is returned as Image[] through array covariance. Storing an Image that is
      // not a Bitmap into the cached array later would throw ArrayTypeMismatchException.
      Bitmap[] images = new Bitmap[8];
      images[0] = Resources.cmq;
      images[1] = Resources.cmr;
      images[2] = Resources.cms;
      images[3] = Resources.cmt;
      images[4] = Resources.cmu;
      images[5] = Resources.cmv;
      images[6] = Resources.cmw;
      images[7] = Resources.cmx;
      return images;
    }

    internal Image[] BuildOneAlternate()
    {
      Bitmap[] images = new Bitmap[8];
      images[0] = Resources.cmy;
      images[1] = Resources.cmz;
      images[2] = Resources.cna;
      images[3] = Resources.cnb;
      images[4] = Resources.cnc;
      images[5] = Resources.cnd;
      images[6] = Resources.cne;
      images[7] = Resources.cnf;
      return images;
    }

    internal Image[] BuildTwoStandard()
    {
      Bitmap[] images = new Bitmap[8];
      images[0] = Resources.cnj;
      images[1] = Resources.cnk;
      images[2] = Resources.cnl;
      images[3] = Resources.cnm;
      images[4] = Resources.cnn;
      // The slot order here differs from the resources' alphabetical order. Slots 0 to 4 take cnj
      // through cnn and slots 5 to 7 take cng through cni. The index order is what callers see, so
      // changing it changes which image each position shows.
      images[5] = Resources.cng;
      images[6] = Resources.cnh;
      images[7] = Resources.cni;
      return images;
    }

    internal Image[] BuildTwoAlternate()
    {
      Bitmap[] images = new Bitmap[8];
      images[0] = Resources.cnr;
      images[1] = Resources.cns;
      images[2] = Resources.cnt;
      images[3] = Resources.cnu;
      images[4] = Resources.cnv;
      // This uses the same slot layout as the standard set two, so index i refers to the matching
      // image in both themes.
      images[5] = Resources.cno;
      images[6] = Resources.cnp;
      images[7] = Resources.cnq;
      return images;
    }

    internal Image[] BuildThreeStandard()
    {
      Bitmap[] images = new Bitmap[8];
      images[0] = Resources.cnw;
      images[1] = Resources.cnx;
      images[2] = Resources.cny;
      images[3] = Resources.cnz;
      images[4] = Resources.coa;
      images[5] = Resources.cob;
      images[6] = Resources.coc;
      images[7] = Resources.cod;
      return images;
    }

    internal Image[] BuildThreeAlternate()
    {
      Bitmap[] images = new Bitmap[8];
      images[0] = Resources.coe;
      images[1] = Resources.cof;
      images[2] = Resources.cog;
      images[3] = Resources.coh;
      images[4] = Resources.coi;
      images[5] = Resources.coj;
      images[6] = Resources.cok;
      images[7] = Resources.col;
      return images;
    }

    internal Image[] BuildFour()
    {
      Bitmap[] images = new Bitmap[8];
      images[0] = Resources.cpc;
      images[1] = Resources.cpd;
      images[2] = Resources.cpe;
      images[3] = Resources.cpf;
      images[4] = Resources.cpg;
      images[5] = Resources.cph;
      images[6] = Resources.cpi;
      images[7] = Resources.cpj;
      return images;
    }

    internal Image[] BuildFive()
    {
      Bitmap[] images = new Bitmap[8];
      images[0] = Resources.cpn;
      images[1] = Resources.cpo;
      images[2] = Resources.cpp;
      images[3] = Resources.cpq;
      images[4] = Resources.cpr;
      // As in set two, slots 5 to 7 hold cpk through cpm, which come before slots 0 to 4 in
      // resource order.
      images[5] = Resources.cpk;
      images[6] = Resources.cpl;
      images[7] = Resources.cpm;
      return images;
    }

    internal Image[] BuildSix()
    {
      Bitmap[] images = new Bitmap[8];
      images[0] = Resources.com;
      images[1] = Resources.con;
      images[2] = Resources.coo;
      images[3] = Resources.cop;
      images[4] = Resources.coq;
      images[5] = Resources.cor;
      images[6] = Resources.cos;
      images[7] = Resources.cot;
      return images;
    }

    internal Image[] BuildSeven()
    {
      Bitmap[] images = new Bitmap[8];
      images[0] = Resources.cox;
      images[1] = Resources.coy;
      images[2] = Resources.coz;
      images[3] = Resources.cpa;
      images[4] = Resources.cpb;
      // Slots 5 to 7 take cou through cow after cox through cpb, so the resource names do not
      // follow the index order.
      images[5] = Resources.cou;
      images[6] = Resources.cov;
      images[7] = Resources.cow;
      return images;
    }
  }
}
