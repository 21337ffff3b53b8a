// ScaledListView: a details list view that scales its columns with the DPI and offers selection helpers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

internal class ScaledListView : ListView
{
    private const int WM_HSCROLL = 0x0114;
    private const int WM_VSCROLL = 0x0115;
    private const int WM_MOUSEWHEEL = 0x020A;

    private int itemPadding;
    private int currentDpi;
    private ImageList paddingImages;

    /// <summary>Raised when the list is scrolled.</summary>
    public event EventHandler Scrolled;

    public ScaledListView()
    {
        DoubleBuffered = true;
    }

    /// <summary>The columns, set all at once.</summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ColumnHeader[] ColumnHeaders
    {
        get { return Columns.Cast<ColumnHeader>().ToArray(); }
        set
        {
            BeginUpdate();
            Columns.Clear();
            if (value != null)
            {
                Columns.AddRange(value);
            }
            EndUpdate();
        }
    }

    /// <summary>Items keep their own fore color when the theme is applied.</summary>
    [DefaultValue(false)]
    public bool KeepItemForeColor { get; set; }

    /// <summary>Extra space above and below the rows, at 96 dpi.</summary>
    [DefaultValue(0)]
    public int ItemPadding
    {
        get { return itemPadding; }
        set { itemPadding = Math.Max(0, value); ApplyItemPadding(); }
    }

    [Browsable(false)]
    public IEnumerable<ListViewItem> AllItems
    {
        get { return Items.Cast<ListViewItem>(); }
    }

    [Browsable(false)]
    public ListViewItem[] SelectedItemArray
    {
        get { return SelectedItems.Cast<ListViewItem>().ToArray(); }
    }

    [Browsable(false)]
    public bool HasItems
    {
        get { return Items.Count != 0; }
    }

    [Browsable(false)]
    public bool HasSelection
    {
        get { return SelectedIndices.Count != 0; }
    }

    [Browsable(false)]
    public bool HasSingleSelection
    {
        get { return SelectedIndices.Count == 1; }
    }

    /// <summary>The item with this key (Name) or text, or null.</summary>
    public ListViewItem FindItem(string aKey)
    {
        if (aKey == null)
        {
            return null;
        }
        return AllItems.FirstOrDefault(anItem => anItem.Name == aKey) ?? AllItems.FirstOrDefault(anItem => anItem.Text == aKey);
    }

    public void SelectAll()
    {
        SetSelection(anItem => true);
    }

    public void SelectNone()
    {
        SetSelection(anItem => false);
    }

    public void InvertSelection()
    {
        SetSelection(anItem => !anItem.Selected);
    }

    private void SetSelection(Func<ListViewItem, bool> aSelected)
    {
        BeginUpdate();
        for (int i = 0, n = VirtualMode ? VirtualListSize : Items.Count; i < n; i++)
        {
            ListViewItem item = Items[i];
            item.Selected = aSelected(item);
        }
        EndUpdate();
    }

    /// <summary>Removes the selected items.</summary>
    public void RemoveSelectedItems()
    {
        BeginUpdate();
        foreach (ListViewItem item in SelectedItemArray)
        {
            Items.Remove(item);
        }
        EndUpdate();
    }

    /// <summary>Moves the selected items one row up.</summary>
    public void MoveSelectedUp()
    {
        if (!HasSelection || SelectedIndices[0] == 0)
        {
            return;
        }
        BeginUpdate();
        foreach (ListViewItem item in SelectedItemArray.OrderBy(anItem => anItem.Index))
        {
            int index = item.Index;
            Items.RemoveAt(index);
            Items.Insert(index - 1, item);
            item.Selected = true;
        }
        EndUpdate();
    }

    /// <summary>Moves the selected items one row down.</summary>
    public void MoveSelectedDown()
    {
        if (!HasSelection || SelectedIndices[SelectedIndices.Count - 1] == Items.Count - 1)
        {
            return;
        }
        BeginUpdate();
        foreach (ListViewItem item in SelectedItemArray.OrderByDescending(anItem => anItem.Index))
        {
            int index = item.Index;
            Items.RemoveAt(index);
            Items.Insert(index + 1, item);
            item.Selected = true;
        }
        EndUpdate();
    }

    protected override void OnHandleCreated(EventArgs e)
    {
        base.OnHandleCreated(e);
        if (currentDpi == 0)
        {
            currentDpi = ControlDpi.Of(this);
        }
        ApplyItemPadding();
    }

    protected override void OnDpiChangedAfterParent(EventArgs e)
    {
        base.OnDpiChangedAfterParent(e);
        int newDpi = ControlDpi.Of(this);
        if (currentDpi != 0 && newDpi != currentDpi)
        {
            foreach (ColumnHeader column in Columns)
            {
                column.Width = (int)Math.Round(column.Width * (double)newDpi / currentDpi);
            }
        }
        currentDpi = newDpi;
        ApplyItemPadding();
    }

    protected override void OnFontChanged(EventArgs e)
    {
        base.OnFontChanged(e);
        ApplyItemPadding();
    }

    private void ApplyItemPadding()
    {
        if (itemPadding == 0 || (SmallImageList != null && SmallImageList != paddingImages))
        {
            return;
        }
        int height = Font.Height + 2 * DpiScaling.ScaleValue(itemPadding, ControlDpi.Of(this));
        if (paddingImages == null || paddingImages.ImageSize.Height != height)
        {
            paddingImages = new ImageList { ImageSize = new Size(1, Math.Min(256, height)) };
            SmallImageList = paddingImages;
        }
    }

    protected override void WndProc(ref Message m)
    {
        base.WndProc(ref m);
        if (m.Msg == WM_VSCROLL || m.Msg == WM_HSCROLL || m.Msg == WM_MOUSEWHEEL)
        {
            Scrolled?.Invoke(this, EventArgs.Empty);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && paddingImages != null)
        {
            paddingImages.Dispose();
            paddingImages = null;
        }
        base.Dispose(disposing);
    }
}
