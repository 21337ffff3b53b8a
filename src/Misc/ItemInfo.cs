// ItemInfo: name and location of one item in a details answer (ItemDetailTask), read by ItemResolver.
internal sealed class ItemInfo : RecordInfo
{
    public static ItemInfo FromXml(string xml)
    {
        ItemInfo item = new ItemInfo();
        item.Read(xml);
        return item;
    }
}

/// <summary>Reads a details answer into an ItemInfo.</summary>
internal sealed class ItemResolver
{
    public ItemInfo Item { get; private set; }

    public static ItemResolver Resolve(string xml)
    {
        return new ItemResolver { Item = ItemInfo.FromXml(xml) };
    }
}
