using System.Xml;

sealed class ItemPage
{
    public string ContinuationToken;
    public bool HasMore;

    public ItemRecord[] Items
    {
        get
        {
            return this.items;
        }
        private set
        {
            this.items = value;
        }
    }

    public static ItemPage Parse(string xml)
    {
        XmlElement containerNode = XmlLoader.CreateXmlDocument(xml).DocumentElement[ResourceStrings.GetString(146078)];

        if (containerNode != null)
        {
            ItemPage containter = new ItemPage();

            containter.Items = XmlNodeExtensions.GetChildArray<ItemRecord>(containerNode, ResourceStrings.GetString(146057), ItemRecord.Parse);
            containter.HasMore = XmlNodeExtensions.GetBool(containerNode, ResourceStrings.GetString(146099));
            containter.ContinuationToken = containerNode[ResourceStrings.GetString(146140)]?.InnerText;

            return containter;
        }

        return new ItemPage();
    }

    private ItemRecord[] items = new ItemRecord[0];
}
