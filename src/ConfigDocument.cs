using System.Text;
using System.Xml;

public class ConfigDocument
{
    public NameValueEntry Data = new NameValueEntry();

    public ConfigDocument()
    {
    }

    public ConfigDocument(NameValueEntry data)
    {
        Data = data;
    }

    public string Serialize()
    {
        var builder = new StringBuilder();
        builder.Append(ResourceStrings.GetString(188467));
        builder.Append(ResourceStrings.GetString(188450) + System.Security.SecurityElement.Escape(Data.Key) + ResourceStrings.GetString(188489));
        builder.Append(ResourceStrings.GetString(190376) + System.Security.SecurityElement.Escape(Data.Value) + ResourceStrings.GetString(190431));
        builder.Append(ResourceStrings.GetString(190405));
        return builder.ToString();
    }

    public static ConfigDocument Deserialize(XmlNode node)
    {
        var document = new ConfigDocument();
        XmlElement keyNode = node[ResourceStrings.GetString(190458)];
        if (keyNode != null)
        {
            document.Data.Key = keyNode.InnerText.Substring(0, keyNode.InnerText.Length - ResourceStrings.GetString(190811).Length);
        }
        XmlElement valueNode = node[ResourceStrings.GetString(190793)];
        if (valueNode != null)
        {
            document.Data.Value = valueNode.InnerText;
        }
        return document;
    }
}
