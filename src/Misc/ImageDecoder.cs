// ImageDecoder: decodes WebP images (which GDI+ cannot read) through the libwebp library into a 32-bit bitmap, for the image preview.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

internal sealed class ImageDecoder : IDisposable
{
    [DllImport("libwebp", CallingConvention = CallingConvention.Cdecl, EntryPoint = "WebPGetInfo")]
    private static extern int WebPGetInfo(IntPtr data, UIntPtr dataSize, out int width, out int height);

    [DllImport("libwebp", CallingConvention = CallingConvention.Cdecl, EntryPoint = "WebPDecodeBGRAInto")]
    private static extern IntPtr WebPDecodeBGRAInto(IntPtr data, UIntPtr dataSize, IntPtr outputBuffer, UIntPtr outputBufferSize, int outputStride);

    private GCHandle pinned;

    /// <summary>The image in data; throws when data is no WebP image or libwebp is missing.</summary>
    public Bitmap Render(byte[] data)
    {
        if (data == null || data.Length == 0)
            throw new ArgumentException("No image data.", nameof(data));
        this.Release();
        this.pinned = GCHandle.Alloc(data, GCHandleType.Pinned);
        IntPtr input = this.pinned.AddrOfPinnedObject();
        int width;
        int height;
        if (WebPGetInfo(input, (UIntPtr)data.Length, out width, out height) == 0 || width <= 0 || height <= 0)
            throw new FormatException("The data is no WebP image.");
        Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
        BitmapData bits = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
        try
        {
            int size = bits.Stride * height;
            if (WebPDecodeBGRAInto(input, (UIntPtr)data.Length, bits.Scan0, (UIntPtr)size, bits.Stride) == IntPtr.Zero)
                throw new FormatException("The WebP image could not be decoded.");
        }
        catch
        {
            bitmap.UnlockBits(bits);
            bitmap.Dispose();
            throw;
        }
        bitmap.UnlockBits(bits);
        return bitmap;
    }

    private void Release()
    {
        if (this.pinned.IsAllocated)
            this.pinned.Free();
    }

    public void Dispose()
    {
        this.Release();
    }
}
