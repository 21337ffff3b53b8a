// What the image preview knows of the image it shows (format, pixel size, byte length), as the texts its toolbar and menu show.
using System.Drawing;

internal sealed class LoadedImage
{
    private readonly string format;

    private readonly Size size;

    private readonly long length;

    // format: the decoder's format name, or null to name the image's own format.
    public LoadedImage(Image image, long length, string format)
    {
        this.format = format ?? new ImageFormatConverter().ConvertToString(image.RawFormat);
        this.size = image.Size;
        this.length = length;
    }

    // The toolbar's image info: format and pixel size.
    public string ObjectPrefix => format + " " + string.Format(ResourceStrings.GetString(25999), size.Width, size.Height);

    // The full info, for the tooltip and the clipboard: with the byte length.
    public string ObjectPath => ObjectPrefix + ", " + ByteSizeFormatter.FormatBytes(length);
}
