// A tag set (key/value pairs) as S3 takes it in a Tagging document, and as a list of paths of a multi-bucket rule.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

public sealed class ItemSet
{
    public ProfileRecord2[] Items = new ProfileRecord2[0];

    public ItemSet()
    {
    }

    public ItemSet(ProfileRecord2[] items)
    {
        this.Items = items ?? new ProfileRecord2[0];
    }

    /// <summary>The tags as a Tagging document: &lt;Tagging&gt;&lt;TagSet&gt;&lt;Tag&gt;...&lt;/TagSet&gt;&lt;/Tagging&gt;.</summary>
    public string ToBracketedString()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<Tagging><TagSet>");
        foreach (ProfileRecord2 item in this.Items)
        {
            sb.Append(((NameValuePair)item).ToXml());
        }
        sb.Append("</TagSet></Tagging>");
        return sb.ToString();
    }

    /// <summary>The tags as the x-amz-tagging header takes them: "key=value&amp;key=value", URL-encoded.</summary>
    public string ToJoinedString()
    {
        return string.Join("&", this.Items.Select(item => item.ToXml()));
    }

    /// <summary>The tags of a Tagging document (GetObjectTagging / GetBucketTagging).</summary>
    public static ItemSet Parse(string xml)
    {
        XmlDocument document = new XmlDocument();
        document.LoadXml(xml);
        List<ProfileRecord2> items = new List<ProfileRecord2>();
        foreach (XmlNode node in document.GetElementsByTagName("Tag"))
        {
            items.Add(ProfileRecord2.FromNode(node));
        }
        return new ItemSet(items.ToArray());
    }
}
