/*
 * Exposes four image arrays; each property reads a lazy field, so its array is built on first
 * access.
 */
using System.Drawing;

internal static partial class ImageGroups
{
    public static Image[] PrimaryImageSet => s_lazyCollapsedIcons.Value;

    public static Image[] SecondaryImageSet => s_lazyExpandedIcons.Value;

    public static Image[] TertiaryImageSet => s_lazyFolderIcons.Value;

    public static Image[] QuaternaryImageSet => s_lazyFileIcons.Value;
}
