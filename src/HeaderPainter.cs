/*
 * Paints grid column headers in one of three looks: dark theme, classic buttons, or visual-style
 * header items. Each look draws a background, the caption and a sort triangle. The triangle
 * appears only for the column that its Theme sorts by. ReserveSortGlyphSpace narrows the caption
 * bounds on the right, and DrawSortGlyph paints into that strip; both rely on IsSortedBy, so the
 * caption and the glyph agree. DrawVerticalGridLines draws the column separators across a given
 * area.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

public class HeaderPainter {
    /// <summary>
    /// Paints a header background with no caption or sort glyph.
    /// </summary>
    public virtual void DrawHeaderFiller(Graphics graphics, Rectangle bounds) {
        if (!Application.RenderWithVisualStyles) {
            ControlPaint.DrawButton(graphics, bounds, ButtonState.Flat);
        } else {
            VisualStyleElement element = VisualStyleElement.Header.Item.Normal;
            if (VisualStyleRenderer.IsElementDefined(element)) {
                new VisualStyleRenderer(element).DrawBackground(graphics, bounds);
            }
        }
    }

    public virtual void DrawHeader(Graphics graphics, Rectangle bounds, ColumnItem column, CellCollection style, bool hot) {
        // Dark theme: a hot header takes the selection color, and the caption is centered both
        // ways, ignoring the style's flags and padding.
        if (AppSettings.Instance.UsesDarkTheme) {
            SolidBrush brush = new SolidBrush(hot ? ThemeColors.SelectionBackColor : ThemeColors.HeaderBackColor);
            try {
                graphics.FillRectangle(brush, bounds);
            } finally {
                if (brush != null) {
                    brush.Dispose();
                }
            }

            Pen pen = new Pen(ThemeColors.BorderColor);
            try {
                graphics.DrawRectangle(pen, bounds);
            } finally {
                if (pen != null) {
                    pen.Dispose();
                }
            }

            Rectangle textBounds = HeaderPainter.ReserveSortGlyphSpace(bounds, column);
            TextRenderer.DrawText(graphics, column.Caption, column.Font, textBounds, ThemeColors.TextColor, TextFormatFlags.EndEllipsis | TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            HeaderPainter.DrawSortGlyph(graphics, bounds, column, ThemeColors.TextColor);
            return;
        }

        // Classic mode uses the style's flags and color but ignores its padding.
        if (!Application.RenderWithVisualStyles) {
            ControlPaint.DrawButton(graphics, bounds, ButtonState.Flat);
            TextFormatFlags flags = TextFormatFlags.EndEllipsis | style.GetTextFormatFlags();
            Color textColor = style.ForeColor;
            Rectangle textBounds = HeaderPainter.ReserveSortGlyphSpace(bounds, column);
            TextRenderer.DrawText(graphics, column.Caption, column.Font, textBounds, textColor, flags);
            HeaderPainter.DrawSortGlyph(graphics, bounds, column, textColor);
            return;
        }

        // If the element is not defined, nothing is drawn at all, not even the caption.
        VisualStyleElement element = hot ? VisualStyleElement.Header.Item.Hot : VisualStyleElement.Header.Item.Normal;
        if (VisualStyleRenderer.IsElementDefined(element)) {
            new VisualStyleRenderer(element).DrawBackground(graphics, bounds);
            // A non-transparent BackColor is painted over the themed background and hides it
            // completely.
            if (style.BackColor != Color.Transparent) {
                SolidBrush backBrush = new SolidBrush(style.BackColor);
                graphics.FillRectangle(backBrush, bounds);
                backBrush.Dispose();
            }

            // The unpadded bounds are kept so the glyph sits against the header's real right edge
            // while the caption uses the padded area.
            Rectangle fullBounds = bounds;
            bounds = PaddingHelper.DeflateByPadding(bounds, style.Padding);
            Color headerTextColor = style.ForeColor;
            TextFormatFlags headerFlags = TextFormatFlags.EndEllipsis | style.GetTextFormatFlags();
            bounds = HeaderPainter.ReserveSortGlyphSpace(bounds, column);
            TextRenderer.DrawText(graphics, column.Caption, column.Font, bounds, headerTextColor, headerFlags);
            HeaderPainter.DrawSortGlyph(graphics, fullBounds, column, headerTextColor);
        }
    }

    private static bool IsSortedBy(ColumnItem column) {
        // A column counts as sorted only if it has a Theme, that Theme's SortColumn is this same
        // instance, and the direction is not None.
        return column.Theme != null && column.Theme.SortColumn == column && column.Theme.SortDirection != SortOrder.None;
    }

    private static Rectangle ReserveSortGlyphSpace(Rectangle bounds, ColumnItem column) {
        if (!HeaderPainter.IsSortedBy(column)) {
            return bounds;
        }

        int glyphSpace = DpiScaling.ScaleValue(14, ControlDpi.Of(column.Theme));
        // Math.Max keeps the width at zero or above when a column is narrower than the reserved
        // strip.
        bounds.Width = Math.Max(0, bounds.Width - glyphSpace);
        return bounds;
    }

    private static void DrawSortGlyph(Graphics graphics, Rectangle bounds, ColumnItem column, Color color) {
        if (!HeaderPainter.IsSortedBy(column)) {
            return;
        }

        int dpi = ControlDpi.Of(column.Theme);
        int maxSize = DpiScaling.ScaleValue(8, dpi);
        int minSize = DpiScaling.ScaleValue(5, dpi);
        // The size is a third of the height, clamped between the scaled 5 and 8. If scaling leaves
        // values unchanged, a height of 30 gives 10, clamped to 8; a height of 12 gives 4, raised
        // to 5.
        int size = Math.Max(minSize, Math.Min(maxSize, bounds.Height / 3));
        int left = bounds.Right - size - DpiScaling.ScaleValue(6, dpi);
        // The glyph is centered vertically: with Top 0, Height 30 and size 8, top is 11.
        int top = bounds.Top + (bounds.Height - size) / 2;
        int middle = left + size / 2;
        Point[] points;
        // Ascending points up, with the apex at the top middle; descending points down.
        if (column.Theme.SortDirection == SortOrder.Ascending) {
            points = new[]
            {
                new Point(middle, top),
                new Point(left, top + size),
                new Point(left + size, top + size)
            };
        } else {
            points = new[]
            {
                new Point(left, top),
                new Point(left + size, top),
                new Point(middle, top + size)
            };
        }

        SolidBrush brush = new SolidBrush(color);
        try {
            graphics.FillPolygon(brush, points);
        } finally {
            if (brush != null) {
                brush.Dispose();
            }
        }
    }

    public virtual void DrawVerticalGridLines(ColumnCollection columns, Graphics graphics, Rectangle bounds, int scrollOffset) {
        // In dark theme a fresh pen is created and disposed in finally; otherwise
        // GridPens.GridLine is used and left undisposed.
        Pen pen = AppSettings.Instance.UsesDarkTheme ? new Pen(ThemeColors.BorderColor) : GridPens.GridLine;
        try {
            // The left edge of the first column is drawn whatever its x value; the right edges
            // follow, each skipped once scrolled left of zero, e.g. Right 50 with scrollOffset 80
            // gives -30.
            if (columns.ColumnArray.Length > 0) {
                Rectangle firstArea = columns.ColumnArray[0].Area;
                int firstX = firstArea.Left - scrollOffset;
                graphics.DrawLine(pen, firstX, bounds.Top, firstX, bounds.Bottom);
            }

            foreach (ColumnItem column in columns.ColumnArray) {
                Rectangle area = column.Area;
                int x = area.Right - scrollOffset;
                if (x >= 0) {
                    graphics.DrawLine(pen, x, bounds.Top, x, bounds.Bottom);
                }
            }
        } finally {
            if (AppSettings.Instance.UsesDarkTheme && pen != null) {
                pen.Dispose();
            }
        }
    }
}
