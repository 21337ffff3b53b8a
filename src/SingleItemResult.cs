using System.Xml;

sealed class SingleItemResult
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

    public static SingleItemResult Parse(string xml)
    {
        XmlElement containerNode = XmlLoader.CreateXmlDocument(xml).DocumentElement;

        SingleItemResult container = new SingleItemResult();

        if (containerNode[ResourceStrings.GetString(145800)] != null)
            if (containerNode[ResourceStrings.GetString(145800)][ResourceStrings.GetString(145724)] != null)
                container.Item = ItemRecord.Parse(containerNode[ResourceStrings.GetString(145800)][ResourceStrings.GetString(145724)]);

        return container;
    }
}
