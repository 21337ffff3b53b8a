/*
 * Converts a bitmap to PNG bytes and returns them as base64 text.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

public static class ImageEncoder
{
    public static string EncodeToBase64Png(Bitmap bitmap)
    {
        using MemoryStream memoryStream = new MemoryStream();
        bitmap.Save(memoryStream, ImageFormat.Png);
        return Convert.ToBase64String(memoryStream.ToArray());
    }
}
