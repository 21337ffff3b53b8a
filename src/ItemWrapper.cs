/// <summary>
/// Holds a ConfigItem3 and returns its Label from ToString, or null without an item.
/// </summary>
internal sealed class ItemWrapper
{
    public ConfigItem3 Item;

    public override string ToString()
    {
        ConfigItem3 item = this.Item;
        if (item == null)
        {
            return null;
        }
        return item.Label;
    }

    public ItemWrapper()
    {
    }
}
