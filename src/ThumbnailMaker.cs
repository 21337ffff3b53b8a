/*
 * Shrinks an image to fit within a width and height while keeping its proportions.
 */
using System;
using System.Drawing;

public static class ThumbnailMaker
{
    public static Image CreateThumbnail(Image image, int width, int height)
    {
        int num;
        try
        {
            if (image.Width <= width && image.Height <= height)
            {
                // Here, and after any failure, the same object comes back, so callers can't assume
                // they got a new image.
                return image;
            }

            image.RotateFlip(RotateFlipType.Rotate180FlipNone);
            image.RotateFlip(RotateFlipType.Rotate180FlipNone);
            // For 400x200 into 100x100, num is 50, giving 100x50. For 200x400, num is 200, so the
            // branch below gives 50x100.
            num = image.Height * width / image.Width;
            if (num > height)
            {
                width = image.Width * height / image.Height;
                num = height;
            }

            return image.GetThumbnailImage(width, num, null, IntPtr.Zero);
        }
        catch (Exception arg)
        {
            Logger.LogWarning($"Failed to resize image: {arg}");
            return image;
        }
    }
}
