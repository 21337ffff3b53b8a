using System.Xml;

sealed class ChangeSet
{
    public string Name;
    public string NextCursor;
    public bool HasMore;

    public ChangeEntry[] Entries
    {
        get
        {
            return this.entries;
        }
        private set
        {
            this.entries = value;
        }
    }

    public static ChangeSet Parse(string xml)
    {
        XmlElement containerNode = XmlLoader.CreateXmlDocument(xml).DocumentElement[ResourceStrings.GetString(139598)];

        if (containerNode != null)
        {
            ChangeSet containter = new ChangeSet();

            containter.Name = containerNode[ResourceStrings.GetString(139481)]?.InnerText;
            containter.Entries = XmlNodeExtensions.GetChildArray<ChangeEntry>(containerNode, ResourceStrings.GetString(140928), ChangeEntry.Parse);
            containter.HasMore = XmlNodeExtensions.GetBool(containerNode, ResourceStrings.GetString(140820));
            containter.NextCursor = containerNode[ResourceStrings.GetString(140824)]?.InnerText;

            return containter;
        }

        return new ChangeSet();
    }

    private ChangeEntry[] entries = new ChangeEntry[0];
}
