using System;
using System.Xml;

sealed class ItemRecord
{
    public string Title;
    public string Code;
    public string Kind;
    public string Summary;

    public static ItemRecord Parse(XmlNode xmlNode)
    {
        ItemRecord bucket = new ItemRecord();

        bucket.Title = xmlNode[ResourceStrings.GetString(146318)]?.InnerText;
        bucket.Code = xmlNode[ResourceStrings.GetString(146359)]?.InnerText;
        bucket.Kind = xmlNode[ResourceStrings.GetString(146352)]?.InnerText;
        bucket.Summary = xmlNode[ResourceStrings.GetString(146397)]?.InnerText;

        bucket.Created = XmlNodeExtensions.GetDateTime(xmlNode, ResourceStrings.GetString(146422));
        bucket.Updated = XmlNodeExtensions.GetDateTime(xmlNode, ResourceStrings.GetString(146410));

        return bucket;
    }

    public override string ToString()
    {
        return string.Format(ResourceStrings.GetString(146237),
                                Title,
                                this.Kind,
                                this.Summary,
                                this.Created) + string.Format(ResourceStrings.GetString(146278), this.Updated);
    }

    public DateTime Created = DateTime.MinValue;

    public DateTime Updated = DateTime.MinValue;
}
