/*
 * Holds seven animation frame sets of eight images each, taken from embedded resources and exposed
 * as arrays. Each set is built only when its property is first read, so unused sets never load
 * their images. After that first read, the same array instance is returned on every access, so a
 * change made by one caller is seen by all.
 */
using System;
using System.Drawing;
using cylelin.ui.Properties;

internal static class ImageSets3
{
  /// <summary>
  /// Lazy&lt;T&gt; created this way uses thread-safe, once-only initialization, so concurrent first
  /// reads still build a single array. The frame order 00 to 07 is the playback order callers
  /// receive.
  /// </summary>
  private static readonly Lazy<Image[]> FrameSetALazy =
    new Lazy<Image[]>(() => new[]
    {
      Resources.loading_a_00,
      Resources.loading_a_01,
      Resources.loading_a_02,
      Resources.loading_a_03,
      Resources.loading_a_04,
      Resources.loading_a_05,
      Resources.loading_a_06,
      Resources.loading_a_07
    });

  private static readonly Lazy<Image[]> FrameSetBLazy =
    new Lazy<Image[]>(() => new[]
    {
      Resources.loading_b_00,
      Resources.loading_b_01,
      Resources.loading_b_02,
      Resources.loading_b_03,
      Resources.loading_b_04,
      Resources.loading_b_05,
      Resources.loading_b_06,
      Resources.loading_b_07
    });

  private static readonly Lazy<Image[]> FrameSetCLazy =
    new Lazy<Image[]>(() => new[]
    {
      Resources.loading_c_00,
      Resources.loading_c_01,
      Resources.loading_c_02,
      Resources.loading_c_03,
      Resources.loading_c_04,
      Resources.loading_c_05,
      Resources.loading_c_06,
      Resources.loading_c_07
    });

  private static readonly Lazy<Image[]> FrameSetDLazy =
    new Lazy<Image[]>(() => new[]
    {
      Resources.loading_d_00,
      Resources.loading_d_01,
      Resources.loading_d_02,
      Resources.loading_d_03,
      Resources.loading_d_04,
      Resources.loading_d_05,
      Resources.loading_d_06,
      Resources.loading_d_07
    });

  private static readonly Lazy<Image[]> FrameSetELazy =
    new Lazy<Image[]>(() => new[]
    {
      Resources.loading_e_00,
      Resources.loading_e_01,
      Resources.loading_e_02,
      Resources.loading_e_03,
      Resources.loading_e_04,
      Resources.loading_e_05,
      Resources.loading_e_06,
      Resources.loading_e_07
    });

  private static readonly Lazy<Image[]> FrameSetFLazy =
    new Lazy<Image[]>(() => new[]
    {
      Resources.loading_f_00,
      Resources.loading_f_01,
      Resources.loading_f_02,
      Resources.loading_f_03,
      Resources.loading_f_04,
      Resources.loading_f_05,
      Resources.loading_f_06,
      Resources.loading_f_07
    });

  private static readonly Lazy<Image[]> FrameSetGLazy =
    new Lazy<Image[]>(() => new[]
    {
      Resources.loading_g_00,
      Resources.loading_g_01,
      Resources.loading_g_02,
      Resources.loading_g_03,
      Resources.loading_g_04,
      Resources.loading_g_05,
      Resources.loading_g_06,
      Resources.loading_g_07
    });

  /// <summary>
  /// Reading Value forces the build on the first call, then returns the cached array.
  /// </summary>
  public static Image[] FrameSetAImages => FrameSetALazy.Value;
  public static Image[] FrameSetBImages => FrameSetBLazy.Value;
  public static Image[] FrameSetCImages => FrameSetCLazy.Value;
  public static Image[] FrameSetDImages => FrameSetDLazy.Value;
  public static Image[] FrameSetEImages => FrameSetELazy.Value;
  public static Image[] FrameSetFImages => FrameSetFLazy.Value;
  public static Image[] FrameSetGImages => FrameSetGLazy.Value;
}
