/*
 * Holds one grid column's settings: name, caption, height, weight, visibility, sort options and
 * two cell collections. The owning ColumnCollection assigns its bounds and indices through
 * internal setters. Changes to Height, Caption and Position are passed to that collection so it
 * can lay out, repaint or reorder the columns. Name changes are checked against the collection,
 * and Draw passes the header cells and hover flag to a HeaderPainter.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

public class ColumnItem
{
    private ColumnCollection            _parent = null;
    private System.Drawing.Rectangle    _itemRectangle = new Rectangle();
    /// <summary>
    /// Both indices start at -1 and change only through the internal ColumnIndex and RowIndex
    /// setters.
    /// </summary>
    private int                         _columnIndex = -1;
    private int                         _rowIndex = -1;
    private int                         _height = 50;
    private string                      _name = string.Empty;
    private string                      _caption = string.Empty;
    private bool                        _visible = true;
    private System.Comparison<TreeNode3> _comparer = null;
    private readonly CellCollection     _normalPaintStates = new CellCollection();
    private readonly CellCollection     _computedPaintStates = new CellCollection();

    /// <summary>
    /// Public hover flag that Draw passes unchanged to the painter.
    /// </summary>
    public bool                         IsHot;

    public CellCollection               Header
    {
        get { return _normalPaintStates; }
    }
    public CellCollection               Content
    {
        get { return _computedPaintStates; }
    }

    internal ColumnCollection           Table
    {
        get { return _parent; }
        set { _parent = value; }
    }

    internal System.Drawing.Rectangle    Bounds
    {
        get { return _itemRectangle; }
        set { _itemRectangle = value; }
    }

    internal int                       ColumnIndex
    {
        get { return _columnIndex; }
        set { _columnIndex = value; }
    }

    internal int                       RowIndex
    {
        get { return _rowIndex; }
        set { _rowIndex = value; }
    }

    public System.Drawing.Rectangle      Area
    {
        get { return Bounds; }
    }

    public GridView    Theme
    {
        get
        {
            // A column with no collection yields null here instead of throwing.
            if (Table == null) return null;
            return Table.Owner;
        }
    }

    public System.Drawing.Font           Font
    {
        // Unlike Theme, this has no null check, so the column must belong to a collection before
        // Font is read.
        get { return _parent.OwnerFont; }
    }

    public int                          Height
    {
        get { return _height; }
        set
        {
            // Setting the same value returns early, so the collection is not asked to redo layout
            // when nothing changed.
            if (_height == value) return;

            _height = value;
            // With no collection or an inactive owner, the new height is only stored and no layout
            // update runs.
            if (_parent != null && _parent.OwnerIsActive)
                _parent.UpdateLeft();
        }
    }

    public string                       Caption
    {
        get { return _caption; }
        set
        {
            _caption = value;
            // This repaints even when the caption is unchanged.
            if (_parent != null)
                _parent.InvalidateGrid();
        }
    }

    public string                       Name
    {
        get { return _name; }
        set
        {
            // The checks run in order: the column must belong to an active owner, the name must be
            // non-empty, and the collection must not already hold that name. A null value fails at
            // the Length check, and the constructors skip all of these checks.
            if (_parent == null || !_parent.OwnerIsActive)
                throw new Exception(ResourceStrings.GetString(49094));
            if (value.Length == 0)
                throw new Exception(ResourceStrings.GetString(48940));
            if (_parent[value] != null)
                throw new Exception(ResourceStrings.GetString(42542));

            _name = value;
        }
    }

    public ColumnItem(string name)
    {
        this._name = name;
    }
    public ColumnItem(string name, string caption)
    {
        this._name = name;
        this._caption = caption;
    }
    public ColumnItem(string name, string caption, int height)
    {
        this._name = name;
        this._caption = caption;
        this._height = height;
    }

    public int Position
    {
        get { return ColumnIndex; }
        // The setter never writes ColumnIndex itself; the collection's Move does the reordering,
        // and a column with no collection ignores the value.
        set
        {
            if (_parent != null)
                _parent.Move(this, value);
        }
    }

    public int DisplayRow
    {
        get { return RowIndex; }
    }

    public bool IsVisible { get { return _visible; } set { _visible = value; } }


    public System.Comparison<TreeNode3> SortComparison
    {
        get { return _comparer; }
        set { _comparer = value; }
    }

    public virtual void Draw(System.Drawing.Graphics gr, HeaderPainter env, System.Drawing.Rectangle bounds)
    {
        // Header highlighting comes only from the IsHot field passed here.
        env.DrawHeader(gr, bounds, this, Header, IsHot);
    }

    private bool _sortable;

    public bool IsSortable { get { return _sortable; } set { _sortable = value; } }

    private float _weight = 100f;

    public float Weight { get { return _weight; } set { _weight = value; } }


    private int _displayIndex;

    public int DisplayIndex { get { return _displayIndex; } set
        {_displayIndex = value; }
    }

    private int _sortIndex;

    internal int SortIndex { get {return _sortIndex; } set { _sortIndex = value; } }

}
