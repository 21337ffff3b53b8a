// The objects dragged out of the file list: the account and folder they come from, and the token that marks the drag as ours.
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class DragPayload
{
    /// <summary>The account the objects belong to.</summary>
    public ConfigItem3 SourceEntry { get; private set; }

    /// <summary>The bucket (Key) and folder (Value) the objects are dragged from.</summary>
    public NameValueEntry SourceLocation { get; private set; }

    /// <summary>The dragged objects and folders.</summary>
    public Cookie[] Items { get; private set; }

    /// <summary>Put into the drag data, so that a drop can tell this drag from another one.</summary>
    public string Token { get; private set; }

    public DragPayload(ConfigItem3 sourceEntry, NameValueEntry sourceLocation, IEnumerable<Cookie> items)
    {
        SourceEntry = sourceEntry;
        SourceLocation = new NameValueEntry(sourceLocation.Key, sourceLocation.RawValue);
        Items = items.ToArray();
        Token = Guid.NewGuid().ToString("N");
    }

    /// <summary>The objects may be dropped into the folder: a bucket is named, and within the same bucket of the
    /// same account it is neither the folder they come from nor one of the dragged folders or a folder below it.</summary>
    public bool CanDropOn(ConfigItem3 entry, NameValueEntry target)
    {
        if (target == null || target.HasNoName)
        {
            return false;
        }
        if (entry != SourceEntry || target.Key != SourceLocation.Key)
        {
            return true;
        }
        if (target.Value == SourceLocation.Value)
        {
            return false;
        }
        return !Items.Any(item => item.IsFolder && target.Value.StartsWith(item.Name, StringComparison.Ordinal));
    }
}
