/*
 * Event arguments passing a single BaseRequest value to handlers.
 */
using System;

internal sealed class ValueEventArgs : EventArgs
{
    public BaseRequest Value;

    public ValueEventArgs(BaseRequest value)
    {
        this.Value = value;
    }
}
