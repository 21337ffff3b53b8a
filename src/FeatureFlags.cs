using System.Text;
using System.Xml;

public class FeatureFlags
{
    public bool IsPrimary;
    public bool IsSecondary;
    public bool IsTertiary;
    public bool IsDefault;

    public string Describe()
    {
        StringBuilder builder = new StringBuilder();
        builder.Append(ResourceStrings.GetString(147128));
        builder.AppendFormat(ResourceStrings.GetString(146993), ResourceStrings.GetString(146978), IsPrimary);
        builder.AppendFormat(ResourceStrings.GetString(146993), ResourceStrings.GetString(146444), IsSecondary);
        builder.AppendFormat(ResourceStrings.GetString(146993), ResourceStrings.GetString(146490), IsTertiary);
        builder.AppendFormat(ResourceStrings.GetString(146993), ResourceStrings.GetString(146502), this.IsDefault);
        builder.Append(ResourceStrings.GetString(140172));
        return builder.ToString();
    }

    public static FeatureFlags FromText(string text)
    {
        return FromXml(XmlLoader.CreateXmlDocument(text).Root);
    }

    public static FeatureFlags FromXml(XmlNode node)
    {
        FeatureFlags flags = new FeatureFlags();
        if (node[ResourceStrings.GetString(140202)] != null)
            flags.IsPrimary = bool.Parse(node[ResourceStrings.GetString(140202)].InnerText);
        if (node[ResourceStrings.GetString(140225)] != null)
            flags.IsSecondary = bool.Parse(node[ResourceStrings.GetString(140225)].InnerText);
        if (node[ResourceStrings.GetString(139405)] != null)
            flags.IsTertiary = bool.Parse(node[ResourceStrings.GetString(139405)].InnerText);
        if (node[ResourceStrings.GetString(139282)] != null)
            flags.IsDefault = bool.Parse(node[ResourceStrings.GetString(139282)].InnerText);
        return flags;
    }
}
