// One page of a bucket listing (ListBucketResult): the objects and folders, and the marker of the next page.
using System.Collections.Generic;
using System.Xml;

internal sealed class PackageInfo
{
    /// <summary>The objects of the page, and the folders (common prefixes) as items whose names end with a slash.</summary>
    public Cookie[] Items = new Cookie[0];

    /// <summary>The listing is truncated: there is a next page.</summary>
    public bool IsEnabled;

    /// <summary>Where the next page starts (NextContinuationToken or NextMarker); empty when the server gives none.</summary>
    public string Path;

    /// <summary>The page came from a version 1 listing (paged by marker, not by continuation token).</summary>
    public bool IsDeprecated = true;

    public string Name;

    public string Prefix;

    public static PackageInfo Load(string xml)
    {
        XmlDocument document = new XmlDocument();
        document.LoadXml(xml);
        XmlElement root = document.DocumentElement;
        PackageInfo info = new PackageInfo();
        if (root == null)
        {
            return info;
        }
        List<Cookie> items = new List<Cookie>();
        foreach (XmlNode node in root.ChildNodes)
        {
            switch (node.LocalName)
            {
                case "Contents":
                    items.Add(Cookie.FromXml(node));
                    break;
                case "CommonPrefixes":
                    string prefix = node["Prefix"]?.InnerText;
                    if (!string.IsNullOrEmpty(prefix))
                    {
                        items.Add(new Cookie(prefix));
                    }
                    break;
            }
        }
        info.Items = items.ToArray();
        info.Name = root["Name"]?.InnerText;
        info.Prefix = root["Prefix"]?.InnerText;
        info.IsEnabled = string.Equals(root["IsTruncated"]?.InnerText, "true", System.StringComparison.OrdinalIgnoreCase);
        string token = root["NextContinuationToken"]?.InnerText;
        info.IsDeprecated = string.IsNullOrEmpty(token) && root["ContinuationToken"] == null && root["KeyCount"] == null;
        info.Path = string.IsNullOrEmpty(token) ? root["NextMarker"]?.InnerText : token;
        return info;
    }
}
