/*
 * Defines four lazily built arrays of eight resource images each, which back the four ImageGroups
 * image-set properties. No array is created until its property is first read.
 */
using System;
using System.Drawing;
using cylelin.ui.Properties;

/// <summary>
/// Contains the image sets
/// </summary>
internal static partial class ImageGroups
{
    /// <summary>
    /// Backs PrimaryImageSet. The factory runs on first access only, and under Lazy's default
    /// thread-safe mode every caller then receives the same array instance.
    /// </summary>
    private static readonly Lazy<Image[]> s_lazyCollapsedIcons = new Lazy<Image[]>(
        () => new[]
        {
            Resources.Image1422,
            Resources.Image1432,
            Resources.Image1442,
            Resources.Image1452,
            Resources.Image1462,
            Resources.Image1472,
            Resources.Image1482,
            Resources.Image1492
        });

    /// <summary>
    /// Backs SecondaryImageSet. The listing order, not the resource numbering, fixes each image's
    /// index, so Image1182 sits at index five.
    /// </summary>
    private static readonly Lazy<Image[]> s_lazyExpandedIcons = new Lazy<Image[]>(
        () => new[]
        {
            Resources.Image1212,
            Resources.Image1222,
            Resources.Image1232,
            Resources.Image1242,
            Resources.Image1252,
            Resources.Image1182,
            Resources.Image1192,
            Resources.Image1202
        });

    /// <summary>
    /// Backs TertiaryImageSet with the same eight-slot layout.
    /// </summary>
    private static readonly Lazy<Image[]> s_lazyFolderIcons = new Lazy<Image[]>(
        () => new[]
        {
            Resources.Image1292,
            Resources.Image1302,
            Resources.Image1312,
            Resources.Image1322,
            Resources.Image1332,
            Resources.Image1262,
            Resources.Image1272,
            Resources.Image1282
        });

    /// <summary>
    /// Backs QuaternaryImageSet. The array is shared, so replacing an element changes it for every
    /// later reader.
    /// </summary>
    private static readonly Lazy<Image[]> s_lazyFileIcons = new Lazy<Image[]>(
        () => new[]
        {
            Resources.Image1372,
            Resources.Image1382,
            Resources.Image1392,
            Resources.Image1402,
            Resources.Image1412,
            Resources.Image1342,
            Resources.Image1352,
            Resources.Image1362
        });
}
