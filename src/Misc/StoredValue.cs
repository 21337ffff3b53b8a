// StoredValue: one entry of ObjectCache (saved as JSON): the cached text and when it was stored.
using System;

internal sealed class StoredValue
{
    public string Value;
    public DateTime Stored = DateTime.UtcNow;
}
