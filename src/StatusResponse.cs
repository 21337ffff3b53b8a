using System.Text;
using System.Xml;

internal sealed class StatusResponse
{
    public int Code = 3;

    public StatusResponse(int code)
    {
        Code = code;
    }

    public string BuildQueryString()
    {
        StringBuilder builder = new StringBuilder();
        builder.Append(ResourceStrings.GetString(156590));
        builder.Append(ResourceStrings.GetString(156652));
        builder.Append(ResourceStrings.GetString(156456));
        builder.Append(string.Concat(ResourceStrings.GetString(157540), StatusLookup3.Instance[Code], ResourceStrings.GetString(157342)));
        builder.Append(ResourceStrings.GetString(157323));
        builder.Append(ResourceStrings.GetString(157363));
        return builder.ToString();
    }

    public static StatusResponse ParseResponse(string text)
    {
        XmlElement root = XmlLoader.CreateXmlDocument(text).Root[ResourceStrings.GetString(157358)];
        XmlElement codeNode = root == null ? null : root[ResourceStrings.GetString(157353)];
        return new StatusResponse(codeNode == null ? 3 : StatusLookup3.Instance[codeNode.InnerText]);
    }
}
