/*
 * Saves a Category as a storage entry of kind 4, writing predefined categories by position and
 * custom ones in a prefixed serialized form.
 */
using System;

internal sealed class CategorySetting : StorageEntry
{
    public Category Choice = Category.Default;

    public override int Kind
    {
        get { return 4; }
    }

    protected override string ReadPayload()
    {
        if (Choice.Index < 0)
        {
            return string.Concat(ResourceStrings.GetString(283893), ChannelKindCatalog.Serializer[Choice]);
        }
        return Choice.Index.ToString();
    }

    protected override void WritePayload(string value)
    {
        // Prefixed text is parsed as a custom kind; anything else must be a position number for
        // int.Parse and FromIndex.
        Choice = value.StartsWith(ResourceStrings.GetString(283886), StringComparison.Ordinal)
            ? ChannelKindCatalog.ParseKind(value.Substring(ResourceStrings.GetString(283886).Length))
            : Category.FromIndex(int.Parse(value));
    }

    public override string Payload
    {
        get { return ChannelKindCatalog.Current[Choice]; }
    }
}
