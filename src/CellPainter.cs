/*
 * Draws the body of the tree grid: the selection and focus highlight, each cell's background and
 * text, and the expand/collapse glyph. Every method picks one of three looks: dark-theme colors
 * from ThemeColors, classic system colors when visual styles are off, or visual-style renderers.
 * The grid passed to the constructor supplies the selection, the focused node, focus state and
 * font.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

public class CellPainter {
    protected GridView grid;

    public CellPainter(GridView grid) {
        this.grid = grid;
    }

    /// <summary>
    /// A node that is selected or focused gets a highlight. In dark theme it is filled and then
    /// outlined in the border color. In classic mode it is filled with the system Highlight color.
    /// Otherwise SelectionRenderer draws it, in its focused state only while the grid has keyboard
    /// focus.
    /// </summary>
    public virtual void DrawSelectionBackground(Graphics graphics, Rectangle bounds, TreeNode3 node) {
        if (grid.SelectedNodes.Contains(node) || grid.FocusedNode == node) {
            if (AppSettings.Instance.UsesDarkTheme) {
                SolidBrush brush = new SolidBrush(ThemeColors.SelectionBackColor);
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
            } else if (!Application.RenderWithVisualStyles) {
                graphics.FillRectangle(SystemBrushes.FromSystemColor(SystemColors.Highlight), bounds);
            } else {
                new SelectionRenderer(grid.Focused ? SelectionRenderer.SelectionState.Focused : SelectionRenderer.SelectionState.Unfocused).Draw(grid, graphics, bounds);
            }
        }

        // The dotted focus rectangle is skipped in dark theme.
        if (grid.Focused && grid.FocusedNode == node && !AppSettings.Instance.UsesDarkTheme) {
            // Growing Height by one and then inflating by -1 moves the rectangle inside the fill:
            // bounds (0,0,100,20) become (0,0,100,21) and then (1,1,98,19).
            ++bounds.Height;
            bounds.Inflate(-1, -1);
            ControlPaint.DrawFocusRectangle(graphics, bounds);
        }
    }

    public virtual void PaintCell(Graphics graphics, Rectangle bounds, TreeNode3 node, ColumnItem column, CellCollection style, object value) {
        if (style.BackColor != Color.Transparent) {
            // The fill keeps the row's vertical extent but takes its horizontal extent from
            // column.Area, so it spans the whole column even when the passed bounds are narrower.
            Rectangle fillBounds = bounds;
            Rectangle area = column.Area;
            fillBounds.X = area.X;
            fillBounds.Width = area.Width;

            // In dark theme any non-transparent style color is replaced by CellBackColor; a
            // transparent style skips the fill in every theme.
            SolidBrush brush = new SolidBrush(AppSettings.Instance.UsesDarkTheme ? ThemeColors.CellBackColor : style.BackColor);
            try {
                graphics.FillRectangle(brush, fillBounds);
            } finally {
                if (brush != null) {
                    brush.Dispose();
                }
            }
        }

        if (value != null) {
            bounds = PaddingHelper.DeflateByPadding(bounds, style.Padding);
            // Text color precedence: style color first, then HighlightText for the focused node in
            // classic mode so it contrasts with the Highlight fill, and dark theme overrides both.
            Color textColor = style.ForeColor;
            if (grid.FocusedNode == node && !Application.RenderWithVisualStyles) {
                textColor = SystemColors.HighlightText;
            }

            if (AppSettings.Instance.UsesDarkTheme) {
                textColor = ThemeColors.TextColor;
            }

            // EndEllipsis is always added to the style's flags, so text that is too long is cut
            // with an ellipsis.
            TextFormatFlags flags = TextFormatFlags.EndEllipsis | style.GetTextFormatFlags();
            TextRenderer.DrawText(graphics, value.ToString(), grid.Font, bounds, textColor, flags);
        }
    }

    /// <summary>
    /// Draws nothing when visual styles are off or the glyph element is not defined.
    /// </summary>
    public virtual void PaintCellPlusMinus(Graphics graphics, Rectangle bounds, TreeNode3 node) {
        if (Application.RenderWithVisualStyles) {
            VisualStyleElement element = node.IsExpanded ? VisualStyleElement.TreeView.Glyph.Opened : VisualStyleElement.TreeView.Glyph.Closed;
            if (VisualStyleRenderer.IsElementDefined(element)) {
                new VisualStyleRenderer(element).DrawBackground(graphics, bounds);
            }
        }
    }
}
