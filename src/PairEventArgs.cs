/*
 * Event data that pairs a PageWalker with a PackageInfo, both set by the constructor.
 */
using System;

internal sealed class PairEventArgs : EventArgs
{
    public PageWalker First;
    public PackageInfo Second;
    public PairEventArgs(PageWalker first, PackageInfo second)
    {
        First = first;
        Second = second;
    }
}
