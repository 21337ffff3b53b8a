/*
 * Shows a borderless, always-on-top thumbnail of an image file near a screen point without taking
 * focus. ShowAt rebuilds the thumbnail only when the path differs from ImagePath, sizes the window
 * to it plus a DPI-scaled frame, then clamps it on screen through PositionNear. HideAndClear and
 * Dispose both release the shown image.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

internal sealed class ImagePreviewForm : Form
{
    private readonly PictureBox _picture;

    public string ImagePath { get; private set; }

    public ImagePreviewForm()
    {
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.Manual;
        FormBorderStyle = FormBorderStyle.None;
        TopMost = true;
        // The padding lets the ControlDark back colour show around the docked PictureBox as a
        // frame.
        this.Padding = new Padding(1);
        this.BackColor = SystemColors.ControlDark;

        _picture = new PictureBox
        {
            Dock = DockStyle.Fill,
            SizeMode = PictureBoxSizeMode.CenterImage,
            BackColor = SystemColors.Window
        };

        Controls.Add(_picture);
    }

    protected override bool ShowWithoutActivation
    {
        get { return true; }
    }

    /// <summary>
    /// Together with ShowWithoutActivation, WS_EX_NOACTIVATE keeps the window from taking focus,
    /// and WS_EX_TOOLWINDOW keeps it out of the Alt+Tab list.
    /// </summary>
    protected override CreateParams CreateParams
    {
        get
        {
            const int WS_EX_TOOLWINDOW = 0x00000080;
            const int WS_EX_NOACTIVATE = 0x08000000;

            CreateParams createParams = base.CreateParams;
            createParams.ExStyle = createParams.ExStyle | WS_EX_TOOLWINDOW | WS_EX_NOACTIVATE;
            return createParams;
        }
    }

    public void ShowAt(string path, Point location, int dpi)
    {
        this.Padding = new Padding(DpiScaling.ScaleValue(1, dpi));

        // If CreatePreview throws (missing file, unreadable or zero-sized image), the shown image
        // and ImagePath stay as they were.
        if (!StringExtensions.EqualsIgnoreCase(ImagePath, path))
        {
            Bitmap preview = CreatePreview(path, DpiScaling.ScaleValue(220, dpi), DpiScaling.ScaleValue(160, dpi));
            Image currentImage = _picture.Image;
            // The old image is disposed only after the new one is assigned, so the PictureBox
            // never paints a disposed image.
            _picture.Image = preview;

            if (currentImage != null)
            {
                currentImage.Dispose();
            }

            ClientSize = new Size(preview.Width + Padding.Horizontal, preview.Height + Padding.Vertical);
            ImagePath = path;
        }

        PositionNear(location);

        if (!Visible)
        {
            Show();
        }
    }

    public void PositionNear(Point location)
    {
        // Overflow on the right or bottom shifts the window back; the later left and top clamps
        // win when the window is larger than the area. Example: right edge 1920, Width 222 and X
        // 1800 give left 1698.
        Rectangle workingArea = Screen.FromPoint(location).WorkingArea;
        int left = location.X;
        int top = location.Y;

        if (left + Width > workingArea.Right)
        {
            left = workingArea.Right - Width;
        }

        if (top + Height > workingArea.Bottom)
        {
            top = workingArea.Bottom - Height;
        }

        if (left < workingArea.Left)
        {
            left = workingArea.Left;
        }

        if (top < workingArea.Top)
        {
            top = workingArea.Top;
        }

        Location = new Point(left, top);
    }

    public void HideAndClear()
    {
        Hide();
        // Clearing the path makes the next ShowAt reload even the same file.
        ImagePath = null;
        Image image = _picture.Image;
        _picture.Image = null;

        if (image != null)
        {
            image.Dispose();
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            Image image = _picture.Image;
            _picture.Image = null;

            if (image != null)
            {
                image.Dispose();
            }
        }

        base.Dispose(disposing);
    }

    private static Bitmap CreatePreview(string path, int maxWidth, int maxHeight)
    {
        // The source is copied into a new Bitmap, so the stream can close when this method
        // returns.
        using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
        using (Image source = Image.FromStream(stream, false, false))
        {
            if (source.Width <= 0 || source.Height <= 0)
            {
                throw new InvalidOperationException(ResourceStrings.GetString(73668));
            }

            // Fits inside the box without enlarging: 440x200 in 220x160 gives min(0.5, 0.8) = 0.5
            // and 220x100, while 110x80 gives 2, capped to 1.
            float scale = Math.Min((float)maxWidth / source.Width, (float)maxHeight / source.Height);
            scale = Math.Min(1f, scale);

            // Max(1, ...) keeps very thin images drawable: 4400x10 would otherwise truncate to a
            // height of 0.
            int width = Math.Max(1, (int)(source.Width * scale));
            int height = Math.Max(1, (int)(source.Height * scale));
            Bitmap result = new Bitmap(width, height);

            using (Graphics graphics = Graphics.FromImage(result))
            {
                graphics.CompositingQuality = CompositingQuality.HighQuality;
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                graphics.DrawImage(source, new Rectangle(0, 0, width, height));
            }

            return result;
        }
    }
}
