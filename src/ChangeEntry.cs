using System.Xml;

sealed class ChangeEntry
{
    public string Name;
    public string Value;
    public string Type;
    public string Path;

    public static ChangeEntry Parse(XmlNode xmlNode)
    {
        ChangeEntry bucket = new ChangeEntry();

        bucket.Name = xmlNode[ResourceStrings.GetString(139749)]?.InnerText;
        bucket.Value = xmlNode[ResourceStrings.GetString(139543)]?.InnerText;
        bucket.Type = xmlNode[ResourceStrings.GetString(139578)]?.InnerText;
        bucket.Path = xmlNode[ResourceStrings.GetString(139562)]?.InnerText;

        return bucket;
    }

    public override string ToString()
    {
        return Name + ResourceStrings.GetString(139588) + this.Value + ResourceStrings.GetString(139588) + this.Path;
    }
}
