/*
 * Supplies two fixed sets of eight bitmaps each from the project resources. Each set is built only
 * on its first read and the same cached array is returned afterwards. Each public property reads a
 * Lazy field whose factory is a method on the single nested loader instance.
 */
using System;
using System.Drawing;
using cylelin.ui.Properties;


internal static class AltImageSets
{
  public static Image[] PrimaryIcons {
    get {
      return AltImageSets.primaryIcons.Value;
    }
  }

  public static Image[] SecondaryIcons {
    get {
      return AltImageSets.secondaryIcons.Value;
    }
  }

  /// <summary>
  /// Each Lazy is built from a delegate, so its factory runs once even when several threads read it
  /// first at the same time. Any exception the factory throws is cached and rethrown on every later
  /// read.
  /// </summary>
  private static readonly Lazy<Image[]> primaryIcons = new Lazy<Image[]>(AltImageSets.AltImageSetLoader.Instance.LoadPrimaryIcons);
  private static readonly Lazy<Image[]> secondaryIcons = new Lazy<Image[]>(AltImageSets.AltImageSetLoader.Instance.LoadSecondaryIcons);

  [Serializable]
  private sealed class AltImageSetLoader
  {
    public static readonly AltImageSetLoader Instance = new AltImageSetLoader();

    internal Image[] LoadPrimaryIcons() {
      Image[] imageArray = new Bitmap[] {
                  Resources.Image177,
                  Resources.Image178,
                  Resources.Image179,
                  Resources.Image180,
                  Resources.Image181,
                  Resources.Image182,
                  Resources.Image183,
                  Resources.Image184
              };
      return imageArray;
    }

    internal Image[] LoadSecondaryIcons() {
      // Indices 5 to 7 hold Image169 to Image171, which follow Image172 to Image176, so callers
      // indexing by position rely on this order.
      Image[] imageArray = new Bitmap[] {
                  Resources.Image172,
                  Resources.Image173,
                  Resources.Image174,
                  Resources.Image175,
                  Resources.Image176,
                  Resources.Image169,
                  Resources.Image170,
                  Resources.Image171
              };
      return imageArray;
    }
  }

}
