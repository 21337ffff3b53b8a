using System;
using System.Xml;

public class ProfileRecord2 : NameValuePair
{
    protected override string SerializationRootNode { get { return ResourceStrings.GetString(194406); } }
    protected override string SerializationKeyNode { get { return ResourceStrings.GetString(188524); } }
    protected override string SerializationValueNode { get { return ResourceStrings.GetString(190339); } }

    public new string ToXml()
    {
        return UrlHelper.UrlEncode(Name) + ResourceStrings.GetString(189967) + UrlHelper.UrlEncode(Value);
    }

    public static ProfileRecord2 FromXml(string xml)
    {
        return FromNode(XmlLoader.CreateXmlDocument(xml).Root);
    }

    public static ProfileRecord2 FromNode(XmlNode xml)
    {
        ProfileRecord2 setItem = new ProfileRecord2
        {
            Name = xml[ResourceStrings.GetString(189965)].InnerText?.Trim(),
            Value = xml[ResourceStrings.GetString(189998)].InnerText?.Trim()
        };

        return setItem;
    }

    public enum RecordMode
    {
        Primary = 0,
        Secondary = 1
    }
}
