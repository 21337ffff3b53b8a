/*
 * Keeps a multiline text box's scroll bars visible only when the text overflows its formatting
 * rectangle. Handle creation and changes to text, client size and font each rerun the check. The
 * check reads both scroll ranges with the bars shown, measures one line's height, hides the bars,
 * then shows each bar whose range exceeds the visible area.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using static NativeMethods;

internal class AutoScrollTextBox : TextBox
{
    private const int SB_HORZ = 0;
    private const int SB_VERT = 1;
    private const int SB_BOTH = 3;
    private const uint EM_GETRECT = 0xB2;
    private const uint SIF_RANGE = 0x1;

    /// <summary>
    /// Set while the check runs, because showing or hiding a bar changes the client size, which
    /// would otherwise re-enter the check through OnClientSizeChanged.
    /// </summary>
    private bool _inUpdate = false;
    protected override void OnHandleCreated(EventArgs e)
    {
        base.OnHandleCreated(e);
        UpdateMultiline();
    }

    protected override void OnTextChanged(EventArgs e)
    {
        base.OnTextChanged(e);
        UpdateMultiline();
    }

    protected override void OnClientSizeChanged(EventArgs e)
    {
        base.OnClientSizeChanged(e);
        UpdateMultiline();
    }

    protected override void OnFontChanged(EventArgs e)
    {
        base.OnFontChanged(e);
        UpdateMultiline();
    }

    private void UpdateMultiline()
    {
        if (!IsHandleCreated || _inUpdate || !Multiline) return;
        _inUpdate = true;
        try
        {
            // Show both bars so the scroll ranges are up to date.
            ShowScrollBar(Handle, SB_BOTH, true);
            SCROLLINFO horizontal = ReadScrollInfo(SB_HORZ);
            SCROLLINFO vertical = ReadScrollInfo(SB_VERT);
            Size size = TextRenderer.MeasureText("s", Font, Size.Empty, TextFormatFlags.NoPadding);
            int lineHeight = size.Height;
            ShowScrollBar(Handle, SB_BOTH, false);
            // Showing one bar shrinks the rectangle and can make the other bar needed, so the test
            // repeats to let both bars settle.
            for (int i = 0; i < 3; i++)
            {
                var rect = new HeaderInfo();
                SendMessage(Handle, EM_GETRECT, IntPtr.Zero, ref rect);
                ShowScrollBar(Handle, SB_HORZ, horizontal.nMax + 1L > rect.right - rect.left);
                // nMax is the last line index: nMax 9 means 10 lines, which at 15 pixels each is
                // 150, above a 120-pixel rectangle, so the bar shows.
                ShowScrollBar(Handle, SB_VERT, (vertical.nMax + 1L) * lineHeight > rect.bottom - rect.top);
            }
        }
        finally
        {
            _inUpdate = false;
        }
    }

    private SCROLLINFO ReadScrollInfo(int bar)
    {
        var info = new SCROLLINFO();
        info.cbSize = (uint)Marshal.SizeOf<SCROLLINFO>();
        info.fMask = SIF_RANGE;
        GetScrollInfo(Handle, bar, ref info);
        return info;
    }
}
