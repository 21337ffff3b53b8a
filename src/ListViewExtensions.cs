/*
 * Extends ListView with header operations sent through window messages. The sort indicator is
 * stored as sort-up or sort-down format flags on each header item. One method writes these flags
 * and another reads them back, and header height comes from the header window's rectangle.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

public static class ListViewExtensions
{
    private const uint LVM_GETHEADER = 0x101F;
    private const uint HDM_GETITEM = 0x120B;
    private const uint HDM_SETITEM = 0x120C;

    /// <summary>
    /// Marks only columnIndex, clearing the opposite flag. Every other column has both flags
    /// cleared, so SortOrder.None or an out-of-range index clears all columns.
    /// </summary>
    public static void ApplySortIndicator(this ListView listView, int columnIndex, SortOrder order)
    {

        var headerHandle = NativeMethods.SendMessage(listView.Handle, LVM_GETHEADER, IntPtr.Zero, IntPtr.Zero);

        for (var columnNumber = 0; columnNumber <= listView.Columns.Count - 1; columnNumber++)
        {
            var columnPtr = new IntPtr(columnNumber);
            var item = new NativeMethods.HDITEM
            {
                mask = NativeMethods.HDITEM.Mask.Format
            };

            // A zero return from the get or set message becomes a Win32Exception, leaving the
            // columns already processed changed.
            if (NativeMethods.SendMessage(headerHandle, HDM_GETITEM, columnPtr, ref item) == IntPtr.Zero)
                throw new Win32Exception();

            if (columnNumber == columnIndex && order != SortOrder.None)
            {
                switch (order)
                {
                    case SortOrder.Ascending:
                        item.fmt &= ~NativeMethods.HDITEM.Format.SortDown;
                        item.fmt |= NativeMethods.HDITEM.Format.SortUp;
                        break;
                    case SortOrder.Descending:
                        item.fmt &= ~NativeMethods.HDITEM.Format.SortUp;
                        item.fmt |= NativeMethods.HDITEM.Format.SortDown;
                        break;
                }
            }
            else
            {
                item.fmt &= ~(NativeMethods.HDITEM.Format.SortDown | NativeMethods.HDITEM.Format.SortUp);
            }

            if (NativeMethods.SendMessage(headerHandle, HDM_SETITEM, columnPtr, ref item) == IntPtr.Zero)
                throw new Win32Exception();

        }
    }
    /// <summary>
    /// Returns the first column carrying a flag, checking sort-down before sort-up. With no flagged
    /// column, for example among 3 columns, the index ends at 3 and None is returned.
    /// </summary>
    public static SortOrder GetSortOrder(this ListView listView, out int sortColumnIndex)
    {
        var headerHandle = NativeMethods.SendMessage(listView.Handle, LVM_GETHEADER, IntPtr.Zero, IntPtr.Zero);
        for (sortColumnIndex = 0; sortColumnIndex <= listView.Columns.Count - 1; sortColumnIndex++)
        {
            var columnPtr = new IntPtr(sortColumnIndex);
            var item = new NativeMethods.HDITEM { mask = NativeMethods.HDITEM.Mask.Format };

            if (NativeMethods.SendMessage(headerHandle, HDM_GETITEM, columnPtr, ref item) == IntPtr.Zero)
                throw new Win32Exception();


            if ((item.fmt & NativeMethods.HDITEM.Format.SortDown) != 0)
                return SortOrder.Descending;

            if ((item.fmt & NativeMethods.HDITEM.Format.SortUp) != 0)
                return SortOrder.Ascending;
        }
        return SortOrder.None;
    }

    public static int GetHeaderHeight(this ListView lw)
    {
        // Fallback height is the font height plus 4 scaled for the control's DPI. It is used when
        // there is no header handle or its rectangle can't be read.
        int itemHeight = lw.Font.Height + DpiScaling.ScaleValue(4, ControlDpi.Of(lw));
        IntPtr handle = NativeMethods.SendMessage(lw.Handle, LVM_GETHEADER, IntPtr.Zero, IntPtr.Zero);
        if (IntPtr.Zero != handle)
        {
            NativeMethods.HeaderInfo rcItem;
            if (NativeMethods.GetWindowRect(handle, out rcItem))
            {
                itemHeight = rcItem.bottom - rcItem.top;
            }
        }
        return itemHeight;
    }
}
