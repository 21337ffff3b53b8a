// ResizableControl: a text box with a picture button at its right edge that keeps its size with the DPI and the text box height.
using System;
using System.Drawing;
using System.Windows.Forms;

public class ResizableControl : TextBox
{
    private readonly PictureBox picture;
    private Image[] normalImages;
    private Image[] hoverImages;
    private bool hovering;

    public ResizableControl()
    {
        picture = new PictureBox
        {
            Cursor = Cursors.Hand,
            Dock = DockStyle.Right,
            SizeMode = PictureBoxSizeMode.CenterImage,
            BackColor = Color.Transparent,
        };
        picture.Click += (a, b) => PictureClicked();
        picture.MouseEnter += (a, b) => { hovering = true; UpdatePicture(); };
        picture.MouseLeave += (a, b) => { hovering = false; UpdatePicture(); };
        Controls.Add(picture);
    }

    /// <summary>The button's images in the sizes available.</summary>
    public Image[] NormalImages
    {
        get { return normalImages; }
        set { normalImages = value; UpdatePicture(); }
    }

    /// <summary>The button's images while the mouse is over it.</summary>
    public Image[] HoverImages
    {
        get { return hoverImages; }
        set { hoverImages = value; UpdatePicture(); }
    }

    /// <summary>Called when the picture button is clicked.</summary>
    protected virtual void PictureClicked()
    {
    }

    protected override void OnHandleCreated(EventArgs e)
    {
        base.OnHandleCreated(e);
        UpdatePicture();
    }

    protected override void OnSizeChanged(EventArgs e)
    {
        base.OnSizeChanged(e);
        UpdatePicture();
    }

    protected override void OnDpiChangedAfterParent(EventArgs e)
    {
        base.OnDpiChangedAfterParent(e);
        UpdatePicture();
    }

    private void UpdatePicture()
    {
        Image[] images = hovering && hoverImages != null ? hoverImages : normalImages;
        int size = Math.Max(1, Math.Min(ClientSize.Height, DpiScaling.ScaleValue(16, ControlDpi.Of(this))));
        picture.Width = size + DpiScaling.ScaleValue(4, ControlDpi.Of(this));
        picture.Image = images == null || images.Length == 0 ? null : DpiScaling.FindClosestImage(images, size);
        if (IsHandleCreated)
        {
            // keep the text clear of the button (EM_SETMARGINS, right margin)
            NativeSetRightMargin(picture.Width);
        }
    }

    private void NativeSetRightMargin(int width)
    {
        const int EM_SETMARGINS = 0xD3;
        const int EC_RIGHTMARGIN = 2;
        Message m = Message.Create(Handle, EM_SETMARGINS, (IntPtr)EC_RIGHTMARGIN, (IntPtr)(width << 16));
        DefWndProc(ref m);
    }
}
