/*
 * Keeps a grid's columns in three structures: an ordered list of every column, a display-order
 * list of the columns that are shown, and a name lookup. Add, Insert, Remove and Move update these
 * and then call UpdateLeft. UpdateLeft gives each sortable column its base width plus a weighted
 * share of the spare content width, places the shown columns left to right, and invalidates the
 * owner. Hit testing, header drawing and TotalWidth walk only the shown list, shifting each
 * column's area by the caller's scroll offset. FreezeColumnUpdate holds off layout until
 * UnFreezeColumnUpdate runs one pass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

//-------------------------------------------------------------------
public class ColumnCollection : IList<ColumnItem>, IList
{
    /// <summary>
    /// Built in the constructor from the same owner grid.
    /// </summary>
    private readonly GridHeader _header;
    private readonly GridView _owner;
    /// <summary>
    /// While true, UpdateLeft returns at once without laying out or invalidating.
    /// </summary>
    private bool _freezeUpdate;

    //-------------------------------------------------------------------
    public GridHeader Header
    {
        get
        {
            return _header;
        }
    }

    //-------------------------------------------------------------------
    public HeaderPainter HeaderRenderer
    {
        get
        {
            return _headerRenderer;
        }
        set
        {
            _headerRenderer = value;
        }
    }

    //-------------------------------------------------------------------
    public GridView Owner
    {
        get
        {
            return this._owner;
        }
    }

    //-------------------------------------------------------------------
    public Font OwnerFont
    {
        get
        {
            return this._owner.Font;
        }
    }

    //-------------------------------------------------------------------
    public ColumnItem[] ColumnArray
    {
        // Returns a copy of the shown columns in display order, so hidden columns are not included
        // and changing the array does not change the collection.
        get
        {
            return _visibleList.ToArray();
        }
    }

    //-------------------------------------------------------------------
    public int TotalWidth
    {
        get
        {
            // Uses the same per-column widths UpdateLeft assigns: the stored SortIndex for
            // sortable columns and Height for the rest.
            var ret = 0;
            foreach (var cd in _visibleList)
            {
                if (cd.IsSortable)
                {
                    ret += cd.SortIndex;
                }
                else
                {
                    ret += cd.Height;
                }
            }
            return ret;
        }
    }

    /// <summary>
    /// Passed to each column's Draw call and used to paint the row-header corner.
    /// </summary>
    private HeaderPainter _headerRenderer = new HeaderPainter();
    /// <summary>
    /// Every column in index order; drives the integer indexer, Count, enumeration and the RowIndex
    /// numbering.
    /// </summary>
    private readonly List<ColumnItem> _list = new List<ColumnItem>();
    /// <summary>
    /// Only the shown columns, in display order; Move reorders this list alone, and layout, drawing
    /// and hit testing walk it.
    /// </summary>
    private readonly List<ColumnItem> _visibleList = new List<ColumnItem>();
    /// <summary>
    /// Maps Name to column, where the latest Add or Insert of a name wins; it is only read or
    /// written under a lock on itself.
    /// </summary>
    private readonly Dictionary<string, ColumnItem> _dic = new Dictionary<string, ColumnItem>();

    //-------------------------------------------------------------------
    public ColumnCollection(GridView owner)
    {
        _owner = owner;
        _header = new GridHeader(owner);
    }

    //-------------------------------------------------------------------
    public ColumnItem this[int index]
    {
        get
        {
            // Positions refer to the full list, not to display order.
            return _list[index];
        }
        set
        {
            // Replaces the entry in the full list only; the shown list, the name lookup and the
            // layout are left as they were.
            _list[index] = value;
        }
    }

    //-------------------------------------------------------------------
    public ColumnItem this[string fieldname]
    {
        get
        {
            ColumnItem ret;
            lock (_dic)
            {
                // When the name is absent, TryGetValue leaves ret null, so a lookup returns null
                // rather than throwing.
                _dic.TryGetValue(fieldname, out ret);
            }
            return ret;
        }
    }

    //-------------------------------------------------------------------
    public void Move(ColumnItem column, int newIndex)
    {
        // The column is removed first so that putting it back cannot duplicate it. A negative
        // newIndex leaves it out of the shown list, so it is no longer laid out or drawn but stays
        // in the full list. An index at or past the end appends it.
        _visibleList.Remove(column);
        if (newIndex >= 0)
        {
            if (newIndex >= _visibleList.Count)
            {
                _visibleList.Add(column);
            }
            else
            {
                _visibleList.Insert(newIndex, column);
            }
        }
        UpdateLeft();
    }

    //-------------------------------------------------------------------
    public ColumnSpec HitTest(Point p, int scrollOffset)
    {
        // Column is null over the row header or past the last shown column, and in that case no
        // mode flags are set.
        var ret = new ColumnSpec { Column = ColumnAt(p, scrollOffset) };
        if (ret.Column != null)
        {
            // Only points inside the header row band get the Fixed flag.
            if (p.Y < Header.RowHeight)
            {
                ret.Mode |= ColumnSpec.DisplayMode.Fixed;

                var r = ret.Column.Area;
                var right = r.Right - scrollOffset;
                if (!ret.Column.IsSortable)
                {
                    // The grip band is 4 units scaled for the owner's DPI and ends at the column's
                    // on-screen right edge, both ends inclusive. Only non-sortable columns get it.
                    var size = DpiScaling.ScaleValue(4, ControlDpi.Of(Owner));
                    if ((p.X <= right) && (p.X >= right - size))
                    {
                        ret.Mode |= ColumnSpec.DisplayMode.Flexible;
                    }
                }
            }
        }
        return ret;
    }

    //-------------------------------------------------------------------
    public ColumnItem ColumnAt(Point p, int scrollOffset)
    {
        // Points over the row header never hit a column.
        if (p.X < Header.RowHeaderWidth)
        {
            return null;
        }

        foreach (var cd in _visibleList)
        {
            var r = cd.Area;
            var left = r.Left - scrollOffset;
            // Columns that start to the right of the point are skipped. Because right edges are
            // inclusive, a point on the boundary between two columns matches the earlier one.
            if (p.X < left)
            {
                continue;
            }
            r = cd.Area;
            var right = r.Right - scrollOffset;
            if (p.X <= right)
            {
                return cd;
            }
        }
        return null;
    }

    //-------------------------------------------------------------------
    public void UpdateLeft()
    {
        UpdateLeft(false);
    }

    //-------------------------------------------------------------------
    public void UpdateLeft(bool enableAverageMeasuring)
    {
        if (_freezeUpdate)
        {
            return;
        }

        var left = 0;
        // Columns start just after the row header when it is visible, and at 0 otherwise.
        if (Owner.RowHeader.Visible)
        {
            left = Owner.RowHeader.Width;
        }

        var top = 0;
        var height = Header.RowHeight;
        var rowIndex = 0;

        // RowIndex follows full-list order. ColumnIndex is reset to -1 here, so hidden columns
        // keep -1 after the loop below.
        foreach (var cd in _list)
        {
            cd.ColumnIndex = -1;
            cd.RowIndex = rowIndex++;
        }

        var fixedWidth = 0;
        var flexWidth = 0;
        var weightSum = 0.0f;
        // A sortable column adds its DisplayIndex as a base width and adds its Weight to the
        // total. Any other column is fixed at its Height.
        foreach (var cd in _visibleList)
        {
            if (cd.IsSortable)
            {
                flexWidth += cd.DisplayIndex;
                weightSum += cd.Weight;
            }
            else
            {
                fixedWidth += cd.Height;
            }
        }

        var area = Owner.ContentBounds;
        var perWeight = 0.0f;
        // Spare width is what remains after the scrollbar and all base widths. It is shared out
        // only when both it and the weight sum are positive. Otherwise perWeight stays 0 and each
        // sortable column gets its base width minus one.
        float rest = area.Width - Owner.GetScrollBarWidth() - (fixedWidth + flexWidth);
        if (rest > 0f && weightSum > 0f)
        {
            perWeight = rest / weightSum;
        }

        for (var i = 0; i < _visibleList.Count; i++)
        {
            var cd = _visibleList[i];
            var width = cd.Height;
            if (cd.IsSortable)
            {
                // Average measuring reuses the width already stored in SortIndex instead of
                // recomputing the share.
                if (enableAverageMeasuring)
                {
                    width = cd.SortIndex;
                }
                else
                {
                    // Example: content width 500, scrollbar 17, fixed 100 and bases 40+40 give
                    // rest 303. With weights 1 and 3, perWeight is 75.75, so the weight-3 column
                    // gets 40+227-1=266.
                    width = cd.DisplayIndex + (int)(perWeight * cd.Weight) - 1;
                }
                // Storing the width lets TotalWidth and a later average-measuring pass read it
                // back.
                cd.SortIndex = width;
            }

            // Every column sits at top 0 with the header row height, and left accumulates in
            // display order.
            cd.Bounds = new Rectangle(left, top, width, height);
            left += width;
            cd.ColumnIndex = i;
        }

        InvalidateGrid();
    }

    //-------------------------------------------------------------------
    public void DrawHeaderCells(Graphics dc, Rectangle clipRect, int horzOffset)
    {
        foreach (var cd in _visibleList)
        {
            // Area is shifted left by the scroll offset. The loop stops at the first column that
            // starts past the clip's right edge, because display order runs left to right.
            var r = cd.Area;
            r.X -= horzOffset;

            if (r.Left > clipRect.Right)
            {
                break;
            }

            cd.Draw(dc, _headerRenderer, r);
        }

        // The filler is drawn after the cells, so it paints over any header cell scrolled into the
        // row-header corner.
        if (Owner.RowHeader.Visible)
        {
            var r = new Rectangle(0, 0, Owner.RowHeader.Width, Header.RowHeight);
            _headerRenderer.DrawHeaderFiller(dc, r);
        }
    }

    //-------------------------------------------------------------------
    public void AddRange(IEnumerable<ColumnItem> columns)
    {
        // Each column goes through Add, so each one triggers a layout pass. Freezing updates
        // around a large batch leaves a single pass.
        using (var e = columns.GetEnumerator())
        {
            while (e.MoveNext())
            {
                this.Add(e.Current);
            }
        }
    }

    //-------------------------------------------------------------------
    public void Add(params ColumnItem[] columns)
    {
        foreach (var cd in columns)
        {
            this.Add(cd);
        }
    }

    //-------------------------------------------------------------------
    public void Add(ColumnItem column)
    {
        // When the owner reports UICanUpdate, a column that is already present is taken out first,
        // so adding it again moves it to the end. Otherwise it is appended without that check.
        if (Owner.UICanUpdate)
        {
            _list.Remove(column);
            _visibleList.Remove(column);
        }

        column.Table = this;
        _list.Add(column);
        _visibleList.Add(column);
        lock (_dic)
        {
            // Replaces any earlier column registered under the same name.
            _dic[column.Name] = column;
        }
        UpdateLeft();
    }

    //-------------------------------------------------------------------
    public void Clear()
    {
        // Empties all three structures. No layout pass or invalidation follows.
        lock (_dic)
        {
            _dic.Clear();
        }
        _list.Clear();
        _visibleList.Clear();
    }

    //-------------------------------------------------------------------
    public bool Contains(ColumnItem column)
    {
        return _list.Contains(column);
    }

    //-------------------------------------------------------------------
    public int Count
    {
        get
        {
            return _list.Count;
        }
    }

    //-------------------------------------------------------------------
    public bool IsReadOnly
    {
        get
        {
            return false;
        }
    }

    //-------------------------------------------------------------------
    public int IndexOf(ColumnItem column)
    {
        return _list.IndexOf(column);
    }

    //-------------------------------------------------------------------
    public void Insert(int index, ColumnItem cd)
    {
        // The full list takes the exact index, and List rules apply when it is out of range. The
        // shown-list index is clamped because that list can be shorter: index 5 with 3 shown
        // columns appends at 3.
        _list.Insert(index, cd);
        cd.Table = this;
        _visibleList.Insert(Math.Min(index, _visibleList.Count), cd);
        lock (_dic)
        {
            _dic[cd.Name] = cd;
        }
        UpdateLeft();
    }

    //-------------------------------------------------------------------
    public void RemoveAt(int index)
    {
        // The index refers to the full list.
        Remove(_list[index]);
    }

    //-------------------------------------------------------------------
    public void CopyTo(ColumnItem[] array, int arrayIndex)
    {
        _list.CopyTo(array, arrayIndex);
    }

    //-------------------------------------------------------------------
    public bool Remove(ColumnItem cd)
    {
        var removed = _list.Remove(cd);
        if (removed)
        {
            _visibleList.Remove(cd);
            lock (_dic)
            {
                ColumnItem current;
                // The name entry is dropped only if it still points to this exact column, so a
                // later column sharing the name stays findable.
                if (_dic.TryGetValue(cd.Name, out current) && current == cd)
                {
                    _dic.Remove(cd.Name);
                }
            }
            UpdateLeft();
        }
        return removed;
    }

    //-------------------------------------------------------------------
    public IEnumerator<ColumnItem> GetEnumerator()
    {
        return _list.GetEnumerator();
    }

    //-------------------------------------------------------------------
    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    //-------------------------------------------------------------------
    int IList.Add(object value)
    {
        Add((ColumnItem)value);
        // Reports the last position, where Add appends the column.
        return this.Count - 1;
    }

    //-------------------------------------------------------------------
    bool IList.Contains(object value)
    {
        return Contains((ColumnItem)value);
    }

    //-------------------------------------------------------------------
    int IList.IndexOf(object value)
    {
        return IndexOf((ColumnItem)value);
    }

    //-------------------------------------------------------------------
    void IList.Insert(int index, object value)
    {
        Insert(index, (ColumnItem)value);
    }

    //-------------------------------------------------------------------
    bool IList.IsFixedSize
    {
        get
        {
            return false;
        }
    }

    //-------------------------------------------------------------------
    void IList.Remove(object value)
    {
        Remove((ColumnItem)value);
    }

    //-------------------------------------------------------------------
    object IList.this[int index]
    {
        get
        {
            throw new Exception("The method or operation is not implemented.");
        }
        set
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }

    //-------------------------------------------------------------------
    public void CopyTo(Array array, int index)
    {
        throw new NotImplementedException("The method or operation is not implemented.");
    }

    //-------------------------------------------------------------------
    public bool IsSynchronized
    {
        get
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }
    }

    //-------------------------------------------------------------------
    public object SyncRoot
    {
        get
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }
    }

    //-------------------------------------------------------------------
    internal bool OwnerIsActive
    {
        get
        {
            // False when there is no owner or the owner says the UI cannot update.
            return _owner != null && _owner.UICanUpdate;
        }
    }

    //-------------------------------------------------------------------
    internal void InvalidateGrid()
    {
        if (_owner != null)
        {
            _owner.Invalidate();
        }
    }

    /// <summary>
    /// Freezes are not counted, so a single UnFreezeColumnUpdate ends any number of them.
    /// </summary>
    internal void FreezeColumnUpdate()
    {
        _freezeUpdate = true;
    }

    internal void UnFreezeColumnUpdate()
    {
        _freezeUpdate = false;
        // Runs the one layout pass that was held back while frozen.
        UpdateLeft();
    }
}
