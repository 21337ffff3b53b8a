// ItemSorter: orders the transfer list by a column (name, size, progress, speed, status); clicking the same column again reverses it.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

internal sealed class ItemSorter : IComparer<BaseRequest>
{
    private int column = -1;

    /// <summary>The direction of the order.</summary>
    public SortOrder Order = SortOrder.Ascending;

    /// <summary>The column sorted by; the same column again reverses the order.</summary>
    public int Column
    {
        get
        {
            return this.column;
        }
        set
        {
            this.Order = value == this.column && this.Order == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            this.column = value;
        }
    }

    public int Compare(BaseRequest x, BaseRequest y)
    {
        int result = this.CompareBy(x, y);
        if (result == 0)
        {
            result = x.InstanceId.CompareTo(y.InstanceId);
        }
        return this.Order == SortOrder.Descending ? -result : result;
    }

    private int CompareBy(BaseRequest x, BaseRequest y)
    {
        switch (this.column)
        {
            case 1:
                return x.totalBytes.CompareTo(y.totalBytes);
            case 2:
            case 3:
                return x.GetProgress().CompareTo(y.GetProgress());
            case 4:
                return string.Compare(TransferListItem.BuildSubtitle(x), TransferListItem.BuildSubtitle(y), StringComparison.CurrentCultureIgnoreCase);
            case 5:
                return x.pendingBytes.CompareTo(y.pendingBytes);
            default:
                return string.Compare(TransferListItem.DisplayName(x), TransferListItem.DisplayName(y), StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
