// GridView: the tree grid of the compare/sync tab: a header of sortable columns over expandable rows (TreeNode3), with selection and scrolling.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

public class GridView : Control
{
    /// <summary>Row sizing.</summary>
    public sealed class RowSettings
    {
        public bool AutoHeight;
        public int Height = 20;
    }

    /// <summary>Header and cell sizes.</summary>
    public sealed class GridMetrics
    {
        public int HeaderHeight = 20;
        public int CellPadding = 3;
    }

    /// <summary>How the tree is drawn in the first column.</summary>
    public sealed class TreeSettings
    {
        public int Indent = 16;
        public bool ShowLines;
        public bool ShowRootLines = true;
    }

    /// <summary>The column at the left of the rows.</summary>
    public sealed class RowHeaderSettings
    {
        public bool Visible;
        public int Width = 20;
    }

    /// <summary>A text box for editing a cell in place; Escape cancels.</summary>
    public sealed class GridEditor : TextBox
    {
        public event EventHandler Cancelled;

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (Keys.Escape == e.KeyCode)
            {
                Visible = false;
                Cancelled?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    private readonly EntryCollection nodes;
    private readonly ColumnCollection columns;
    private readonly List<TreeNode3> selectedNodes = new List<TreeNode3>();
    private readonly VScrollBar verticalScrollBar = new VScrollBar();
    private readonly HScrollBar horizontalScrollBar = new HScrollBar();
    private readonly GridEditor inlineEditor = new GridEditor();
    private TreeNode3 focusedNode;
    private ColumnItem hotColumn;

    public RowSettings RowOptions { get; } = new RowSettings();
    public GridMetrics Metrics { get; } = new GridMetrics();
    public TreeSettings TreeOptions { get; } = new TreeSettings();
    public RowHeaderSettings RowHeader { get; } = new RowHeaderSettings();

    /// <summary>Paints the cells; set it to draw more than the text.</summary>
    public CellPainter Painter { get; set; }

    /// <summary>The images of the rows (a row's SortIndex is its image index).</summary>
    public ImageList Images { get; set; }

    public int ExpanderWidth { get; set; } = 16;
    public int ExpanderMargin { get; set; } = 2;
    public int ImageSpacing { get; set; } = 3;

    public ColumnItem SortColumn { get; private set; }
    public SortOrder SortDirection { get; private set; } = SortOrder.None;

    /// <summary>Raised after the rows were sorted by a column.</summary>
    public event Action<ColumnItem> SortChanged;

    public GridView()
    {
        SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
        BackColor = SystemColors.Window;
        nodes = new EntryCollection(this);
        columns = new ColumnCollection(this);
        Painter = new CellPainter(this);
        verticalScrollBar.Dock = DockStyle.Right;
        horizontalScrollBar.Dock = DockStyle.Bottom;
        verticalScrollBar.Visible = false;
        horizontalScrollBar.Visible = false;
        verticalScrollBar.ValueChanged += delegate { Invalidate(); };
        horizontalScrollBar.ValueChanged += delegate { Invalidate(); };
        inlineEditor.Visible = false;
        Controls.Add(verticalScrollBar);
        Controls.Add(horizontalScrollBar);
        Controls.Add(inlineEditor);
    }

    public EntryCollection Nodes
    {
        get { return nodes; }
    }

    public ColumnCollection Columns
    {
        get { return columns; }
    }

    public GridEditor InlineEditor
    {
        get { return inlineEditor; }
    }

    public VScrollBar VerticalScrollBar
    {
        get { return verticalScrollBar; }
    }

    public HScrollBar HorizontalScrollBar
    {
        get { return horizontalScrollBar; }
    }

    public List<TreeNode3> SelectedNodes
    {
        get { return selectedNodes; }
    }

    public TreeNode3 FocusedNode
    {
        get { return focusedNode; }
        set
        {
            focusedNode = value;
            EnsureVisible(value);
            Invalidate();
        }
    }

    /// <summary>The grid's DPI (also where the runtime's Control has no DeviceDpi, as on Mono).</summary>
    public new int DeviceDpi
    {
        get { return ControlDpi.Of(this); }
    }

    /// <summary>The columns may be changed (the grid is not being disposed).</summary>
    public bool UICanUpdate
    {
        get { return !IsDisposed && !Disposing; }
    }

    /// <summary>The area of the rows and the header.</summary>
    public Rectangle ContentBounds
    {
        get { return ClientRectangle; }
    }

    private int RowHeight
    {
        get
        {
            int height = RowOptions.AutoHeight ? (int)(Font.Height * 1.5) : RowOptions.Height;
            return Math.Max(1, height);
        }
    }

    public int GetScrollBarWidth()
    {
        return verticalScrollBar.Visible ? verticalScrollBar.Width : 0;
    }

    public bool IsOverHeader(Point point)
    {
        return point.Y < Metrics.HeaderHeight;
    }

    public ColumnSpec HitTestColumn(Point point)
    {
        return columns.HitTest(point, HorizontalOffset);
    }

    private int HorizontalOffset
    {
        get { return horizontalScrollBar.Visible ? horizontalScrollBar.Value : 0; }
    }

    /// <summary>The shown rows in display order.</summary>
    private List<TreeNode3> VisibleRows()
    {
        return EntryCollection.Enumerate(nodes, true).ToList();
    }

    public TreeNode3 GetNodeAt(Point point)
    {
        if (IsOverHeader(point))
        {
            return null;
        }
        List<TreeNode3> rows = VisibleRows();
        int index = (point.Y - Metrics.HeaderHeight) / RowHeight + (verticalScrollBar.Visible ? verticalScrollBar.Value : 0);
        return index >= 0 && index < rows.Count ? rows[index] : null;
    }

    /// <summary>The first selected row, or null.</summary>
    public TreeNode3 GetSelectedNode()
    {
        return selectedNodes.FirstOrDefault();
    }

    public void Sort(ColumnItem column, SortOrder order)
    {
        SortColumn = column;
        SortDirection = order;
        Resort();
        SortChanged?.Invoke(column);
    }

    /// <summary>Sorts the rows again by the sort column.</summary>
    public void Resort()
    {
        if (SortColumn != null && SortOrder.None != SortDirection)
        {
            ColumnItem column = SortColumn;
            int sign = SortOrder.Descending == SortDirection ? -1 : 1;
            Comparison<TreeNode3> comparison = column.SortComparison ?? delegate (TreeNode3 x, TreeNode3 y)
            {
                return CompareValues(x.GetSortValue(column.DisplayRow), y.GetSortValue(column.DisplayRow));
            };
            nodes.Sort(delegate (TreeNode3 x, TreeNode3 y)
            {
                int group = x.GetSortGroup().CompareTo(y.GetSortGroup());
                return group != 0 ? group : sign * comparison(x, y);
            }, true);
        }
        RefreshRows();
    }

    private static int CompareValues(object x, object y)
    {
        if (x == null || y == null)
        {
            return (x == null ? 0 : 1) - (y == null ? 0 : 1);
        }
        if (x is string && y is string)
        {
            return StringComparer.OrdinalIgnoreCase.Compare((string)x, (string)y);
        }
        IComparable comparable = x as IComparable;
        if (comparable != null && x.GetType() == y.GetType())
        {
            return comparable.CompareTo(y);
        }
        return StringComparer.OrdinalIgnoreCase.Compare(x.ToString(), y.ToString());
    }

    /// <summary>Updates the scroll bars and repaints the rows.</summary>
    public void RefreshRows()
    {
        UpdateScrollBars();
        Invalidate();
    }

    internal void OnRowsChanged()
    {
        if (IsHandleCreated)
        {
            RefreshRows();
        }
    }

    private void UpdateScrollBars()
    {
        int rowCount = VisibleRows().Count;
        int pageRows = Math.Max(1, (ClientSize.Height - Metrics.HeaderHeight - (horizontalScrollBar.Visible ? horizontalScrollBar.Height : 0)) / RowHeight);
        verticalScrollBar.Visible = rowCount > pageRows;
        verticalScrollBar.Minimum = 0;
        verticalScrollBar.LargeChange = pageRows;
        verticalScrollBar.SmallChange = 1;
        verticalScrollBar.Maximum = Math.Max(0, rowCount - 1);
        if (verticalScrollBar.Value > Math.Max(0, rowCount - pageRows))
        {
            verticalScrollBar.Value = Math.Max(0, rowCount - pageRows);
        }
        int totalWidth = columns.TotalWidth + (RowHeader.Visible ? RowHeader.Width : 0);
        int width = ClientSize.Width - GetScrollBarWidth();
        horizontalScrollBar.Visible = totalWidth > width;
        horizontalScrollBar.Minimum = 0;
        horizontalScrollBar.LargeChange = Math.Max(1, width);
        horizontalScrollBar.Maximum = Math.Max(0, totalWidth);
    }

    private void EnsureVisible(TreeNode3 node)
    {
        if (node == null || !verticalScrollBar.Visible)
        {
            return;
        }
        int index = VisibleRows().IndexOf(node);
        if (index < 0)
        {
            return;
        }
        if (index < verticalScrollBar.Value)
        {
            verticalScrollBar.Value = index;
        }
        else if (index >= verticalScrollBar.Value + verticalScrollBar.LargeChange)
        {
            verticalScrollBar.Value = Math.Min(verticalScrollBar.Maximum, index - verticalScrollBar.LargeChange + 1);
        }
    }

    private static int Level(TreeNode3 node)
    {
        int level = 0;
        for (TreeNode3 parent = node.Parent; parent != null; parent = parent.Parent)
        {
            level++;
        }
        return level;
    }

    /// <summary>Left edge of the row's text in the first column, relative to the column.</summary>
    private int TextIndent(TreeNode3 node)
    {
        int left = Metrics.CellPadding + Level(node) * TreeOptions.Indent;
        if (TreeOptions.ShowLines || TreeOptions.ShowRootLines)
        {
            left += ExpanderWidth + ExpanderMargin;
        }
        return left;
    }

    protected override void OnResize(EventArgs e)
    {
        base.OnResize(e);
        columns.UpdateLeft();
        RefreshRows();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        Graphics graphics = e.Graphics;
        int offset = HorizontalOffset;
        int rowHeight = RowHeight;
        List<TreeNode3> rows = VisibleRows();
        int firstRow = verticalScrollBar.Visible ? verticalScrollBar.Value : 0;
        Rectangle client = ClientRectangle;
        using (SolidBrush background = new SolidBrush(AppSettings.Instance.UsesDarkTheme ? ThemeColors.CellBackColor : BackColor))
        {
            graphics.FillRectangle(background, client);
        }
        ColumnItem[] shown = columns.ColumnArray;
        ColumnItem firstColumn = shown.FirstOrDefault();
        for (int i = firstRow, y = Metrics.HeaderHeight; i < rows.Count && y < client.Bottom; i++, y += rowHeight)
        {
            TreeNode3 node = rows[i];
            Rectangle rowBounds = new Rectangle(0, y, Math.Max(client.Width, columns.TotalWidth) - offset, rowHeight);
            Painter.DrawSelectionBackground(graphics, rowBounds, node);
            foreach (ColumnItem column in shown)
            {
                Rectangle area = column.Area;
                Rectangle cell = new Rectangle(area.X - offset, y, area.Width, rowHeight);
                if (cell.Right < 0 || cell.Left > client.Right)
                {
                    continue;
                }
                if (column == firstColumn)
                {
                    int indent = TextIndent(node);
                    if (!node.Nodes.a() && (TreeOptions.ShowLines || TreeOptions.ShowRootLines))
                    {
                        Rectangle glyph = new Rectangle(cell.X + indent - ExpanderWidth - ExpanderMargin, y + (rowHeight - ExpanderWidth) / 2, ExpanderWidth, ExpanderWidth);
                        Painter.PaintCellPlusMinus(graphics, glyph, node);
                    }
                    if (Images != null && node.SortIndex >= 0 && node.SortIndex < Images.Images.Count)
                    {
                        Image image = Images.Images[node.SortIndex];
                        graphics.DrawImage(image, cell.X + indent, y + (rowHeight - image.Height) / 2, image.Width, image.Height);
                        indent += image.Width + ImageSpacing;
                    }
                    cell = new Rectangle(cell.X + indent - Metrics.CellPadding, y, Math.Max(0, cell.Width - indent + Metrics.CellPadding), rowHeight);
                }
                Painter.PaintCell(graphics, cell, node, column, column.Content, FormatValue(column == firstColumn ? node[column.DisplayRow] ?? node.GetSortValue(column.DisplayRow) : node.GetSortValue(column.DisplayRow)));
            }
        }
        columns.HeaderRenderer.DrawVerticalGridLines(columns, graphics, new Rectangle(0, Metrics.HeaderHeight, client.Width, client.Height - Metrics.HeaderHeight), offset);
        columns.DrawHeaderCells(graphics, new Rectangle(0, 0, client.Width, Metrics.HeaderHeight), offset);
        base.OnPaint(e);
    }

    private static object FormatValue(object value)
    {
        if (value is long)
        {
            return ByteSizeFormatter.FormatBytesWithCount((long)value);
        }
        if (value is NodeKind)
        {
            return NodeKind.None == (NodeKind)value ? null : KindNames2.Names[(NodeKind)value];
        }
        if (value is DateTime)
        {
            return DateTime.MinValue == (DateTime)value ? null : ((DateTime)value).ToString("g");
        }
        return value;
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        base.OnMouseMove(e);
        ColumnItem hot = IsOverHeader(e.Location) ? HitTestColumn(e.Location).Column : null;
        if (hot != hotColumn)
        {
            if (hotColumn != null)
            {
                hotColumn.IsHot = false;
            }
            hotColumn = hot;
            if (hot != null)
            {
                hot.IsHot = true;
            }
            Invalidate(new Rectangle(0, 0, ClientSize.Width, Metrics.HeaderHeight));
        }
    }

    protected override void OnMouseLeave(EventArgs e)
    {
        base.OnMouseLeave(e);
        if (hotColumn != null)
        {
            hotColumn.IsHot = false;
            hotColumn = null;
            Invalidate();
        }
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        Focus();
        base.OnMouseDown(e);
        if (IsOverHeader(e.Location))
        {
            ColumnSpec hit = HitTestColumn(e.Location);
            if (MouseButtons.Left == e.Button && hit.Column != null && (hit.Mode & ColumnSpec.DisplayMode.Flexible) == 0)
            {
                Sort(hit.Column, SortColumn == hit.Column && SortOrder.Ascending == SortDirection ? SortOrder.Descending : SortOrder.Ascending);
            }
            return;
        }
        TreeNode3 node = GetNodeAt(e.Location);
        if (node == null)
        {
            return;
        }
        ColumnItem firstColumn = columns.ColumnArray.FirstOrDefault();
        if (MouseButtons.Left == e.Button && firstColumn != null && !node.Nodes.a())
        {
            int glyphRight = firstColumn.Area.X - HorizontalOffset + TextIndent(node) - ExpanderMargin;
            if (e.X >= glyphRight - ExpanderWidth && e.X < glyphRight)
            {
                node.IsExpanded = !node.IsExpanded;
                RefreshRows();
                return;
            }
        }
        if ((ModifierKeys & Keys.Control) != 0)
        {
            if (!selectedNodes.Remove(node))
            {
                selectedNodes.Add(node);
            }
        }
        else if (MouseButtons.Right != e.Button || !selectedNodes.Contains(node))
        {
            selectedNodes.Clear();
            selectedNodes.Add(node);
        }
        FocusedNode = node;
    }

    protected override void OnMouseDoubleClick(MouseEventArgs e)
    {
        TreeNode3 node = GetNodeAt(e.Location);
        if (node != null && !node.Nodes.a() && MouseButtons.Left == e.Button)
        {
            node.IsExpanded = !node.IsExpanded;
            RefreshRows();
        }
        base.OnMouseDoubleClick(e);
    }

    protected override void OnMouseWheel(MouseEventArgs e)
    {
        base.OnMouseWheel(e);
        if (verticalScrollBar.Visible)
        {
            int value = verticalScrollBar.Value - Math.Sign(e.Delta) * 3;
            verticalScrollBar.Value = Math.Max(0, Math.Min(verticalScrollBar.Maximum - verticalScrollBar.LargeChange + 1, value));
        }
    }

    protected override bool IsInputKey(Keys keyData)
    {
        switch (keyData & Keys.KeyCode)
        {
            case Keys.Up:
            case Keys.Down:
            case Keys.Left:
            case Keys.Right:
                return true;
        }
        return base.IsInputKey(keyData);
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        base.OnKeyDown(e);
        if (e.Handled)
        {
            return;
        }
        List<TreeNode3> rows = VisibleRows();
        int index = focusedNode == null ? -1 : rows.IndexOf(focusedNode);
        TreeNode3 target = null;
        switch (e.KeyCode)
        {
            case Keys.Up:
                target = index > 0 ? rows[index - 1] : rows.FirstOrDefault();
                break;
            case Keys.Down:
                target = index + 1 < rows.Count ? rows[index + 1] : rows.LastOrDefault();
                break;
            case Keys.Left:
                if (focusedNode != null && focusedNode.IsExpanded)
                {
                    focusedNode.IsExpanded = false;
                    RefreshRows();
                }
                else
                {
                    target = focusedNode?.Parent;
                }
                break;
            case Keys.Right:
                if (focusedNode != null && !focusedNode.Nodes.a())
                {
                    focusedNode.IsExpanded = true;
                    RefreshRows();
                }
                break;
        }
        if (target != null)
        {
            selectedNodes.Clear();
            selectedNodes.Add(target);
            FocusedNode = target;
            e.Handled = true;
        }
    }

    protected override void OnGotFocus(EventArgs e)
    {
        base.OnGotFocus(e);
        Invalidate();
    }

    protected override void OnLostFocus(EventArgs e)
    {
        base.OnLostFocus(e);
        Invalidate();
    }
}

/// <summary>The header row of a GridView.</summary>
public sealed class GridHeader
{
    private readonly GridView owner;

    public GridHeader(GridView owner)
    {
        this.owner = owner;
    }

    public int RowHeight
    {
        get { return owner.Metrics.HeaderHeight; }
    }

    /// <summary>Width of the row header column (0 when hidden).</summary>
    public int RowHeaderWidth
    {
        get { return owner.RowHeader.Visible ? owner.RowHeader.Width : 0; }
    }
}

/// <summary>Draws the background of a selected row with the visual style of the Explorer list.</summary>
public sealed class SelectionRenderer
{
    public enum SelectionState
    {
        Focused,
        Unfocused,
    }

    private readonly SelectionState state;

    public SelectionRenderer(SelectionState state)
    {
        this.state = state;
    }

    public void Draw(Control control, Graphics graphics, Rectangle bounds)
    {
        Color fill = SelectionState.Focused == state ? Color.FromArgb(204, 232, 255) : Color.FromArgb(217, 217, 217);
        Color border = SelectionState.Focused == state ? Color.FromArgb(153, 209, 255) : Color.FromArgb(204, 204, 204);
        using (SolidBrush brush = new SolidBrush(fill))
        {
            graphics.FillRectangle(brush, bounds);
        }
        using (Pen pen = new Pen(border))
        {
            graphics.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
        }
    }
}
