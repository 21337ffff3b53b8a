/*
 * Event data that hands one NameValueEntry to handlers.
 */
using System;

internal sealed class ItemEventArgs : EventArgs
{
    public NameValueEntry Item;
}
