using System.Xml;

sealed class ItemResult
{
    private ItemRecord item;
    public ItemRecord Item
    {
        get
        {
            return item;
        }
        private set
        {
            item = value;
        }
    }

    public static ItemResult Parse(string xml)
    {
        XmlElement response = XmlLoader.CreateXmlDocument(xml).DocumentElement;

        ItemResult container = new ItemResult();

        if (response[ResourceStrings.GetString(147391)] != null)
            if (response[ResourceStrings.GetString(147391)][ResourceStrings.GetString(147258)] != null)
                container.Item = ItemRecord.Parse(response[ResourceStrings.GetString(147391)][ResourceStrings.GetString(147258)]);

        return container;
    }
}
