// UrlTextBox: a text box for a host or address with small image buttons (ImageSet) at its right edge.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

internal class UrlTextBox : TextBox
{
    private readonly List<PictureBox> buttons = new List<PictureBox>();
    private readonly ToolTip toolTip = new ToolTip();

    /// <summary>Replaces the buttons: each shows its set's images, its name as tooltip, and calls ImagesChanged on click.</summary>
    public void SetButtons(ImageSet[] sets)
    {
        foreach (PictureBox old in buttons)
        {
            Controls.Remove(old);
            old.Dispose();
        }
        buttons.Clear();
        if (sets == null)
        {
            return;
        }
        foreach (ImageSet set in sets)
        {
            var button = new PictureBox
            {
                Cursor = Cursors.Hand,
                Dock = DockStyle.Right,
                SizeMode = PictureBoxSizeMode.CenterImage,
                BackColor = Color.Transparent,
                Tag = set,
            };
            ImageSet current = set;
            button.Click += (a, b) => current.ImagesChanged?.Invoke(this, b);
            button.MouseEnter += (a, b) => ShowImage(button, true);
            button.MouseLeave += (a, b) => ShowImage(button, false);
            toolTip.SetToolTip(button, set.ImageName);
            buttons.Add(button);
            Controls.Add(button);
            ShowImage(button, false);
        }
        UpdateMargin();
    }

    private void ShowImage(PictureBox button, bool hover)
    {
        var set = (ImageSet)button.Tag;
        int size = Math.Max(1, Math.Min(ClientSize.Height, DpiScaling.ScaleValue(set.ImageSize, ControlDpi.Of(this))));
        button.Width = size + DpiScaling.ScaleValue(4, ControlDpi.Of(this));
        Image[] images = hover ? (set.HoverImages ?? set.HoverImagesGetter?.Invoke()) : (set.NormalImages ?? set.NormalImagesGetter?.Invoke());
        Image single = hover ? set.HoverImage : set.NormalImage;
        if (images != null && images.Length != 0)
        {
            button.Image = DpiScaling.FindClosestImage(images, size);
        }
        else if (single != null || !hover)
        {
            button.Image = single;
        }
    }

    protected override void OnHandleCreated(EventArgs e)
    {
        base.OnHandleCreated(e);
        UpdateMargin();
    }

    protected override void OnDpiChangedAfterParent(EventArgs e)
    {
        base.OnDpiChangedAfterParent(e);
        foreach (PictureBox button in buttons)
        {
            ShowImage(button, false);
        }
        UpdateMargin();
    }

    private void UpdateMargin()
    {
        if (!IsHandleCreated)
        {
            return;
        }
        int width = 0;
        foreach (PictureBox button in buttons)
        {
            width += button.Width;
        }
        // keep the text clear of the buttons (EM_SETMARGINS, right margin)
        Message m = Message.Create(Handle, 0xD3, (IntPtr)2, (IntPtr)(width << 16));
        DefWndProc(ref m);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            toolTip.Dispose();
        }
        base.Dispose(disposing);
    }
}
