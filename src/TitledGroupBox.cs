/*
 * Paints the group box frame and title itself when the dark theme is on, otherwise leaves painting
 * to the base class; the title patch is drawn after the border so it covers the line behind the
 * text.
 */
using System.Windows.Forms;
using System.Drawing;

sealed class TitledGroupBox : GroupBox
{
    protected override void OnPaint(PaintEventArgs a)
    {
        if (AppSettings.Instance.UsesDarkTheme)
        {
            int top = DpiScaling.ScaleValue(7, ControlDpi.Of(this));
            int titleLeft = DpiScaling.ScaleValue(7, ControlDpi.Of(this));
            int textLeft = DpiScaling.ScaleValue(12, ControlDpi.Of(this)); // for text
            int bottom = DpiScaling.ScaleValue(2, ControlDpi.Of(this));

            // frame starts at the top offset and its height subtracts top and bottom so the title
            // sits on its upper edge.
            using (var borderPen = new Pen(Enabled ? ThemeColors.BorderColor : ThemeColors.o))
                a.Graphics.DrawRectangle(
                    borderPen,
                    0, top, Width - 1, Height - top - bottom);

            var textSize = System.Windows.Forms.TextRenderer.MeasureText(this.Text, this.Font);

            // patch starts at titleLeft, left of textLeft, so the cleared area begins before the
            // text.
            using (var backBrush = new SolidBrush(ThemeColors.DarkBackground))
                a.Graphics.FillRectangle(backBrush,
                    titleLeft, 0, textSize.Width,
                    textSize.Height);

            using (var textBrush = new SolidBrush(Enabled ? ThemeColors.TextColor : ThemeColors.Muted))
                a.Graphics.DrawString(Text, Font, textBrush, textLeft,
                    0);
        } else {
            base.OnPaint(a);
        }
    }
}
