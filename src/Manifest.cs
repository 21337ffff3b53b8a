using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

internal sealed class Manifest
{
    public string Key;
    public string Label;
    public string Category;
    public string Source;
    public string Target;
    public string Owner;
    public int Priority;
    public bool IsEnabled;
    private FeedEntry[] items = new FeedEntry[0];
    public FeedEntry[] Items
    {
        get => items;
        private set => items = value;
    }

    public KeyValuePair<string, List<FeedEntry>>[] GroupedItems
    {
        get
        {
            int index = 0;
            Dictionary<string, List<FeedEntry>> groups = new Dictionary<string, List<FeedEntry>>();
            for (; index < Items.Length; index++) {
                var entry = Items[index];
                if (!groups.ContainsKey(entry.Identifier))
                {
                    groups.Add(entry.Identifier, new List<FeedEntry>());
                }
                groups[entry.Identifier].Add(entry);
            }
            foreach (var pair in groups)
            {
                pair.Value.Sort((x, y) => y.Modified.CompareTo(x.Modified));
            }
            return groups.ToArray();
        }
    }
    public static Manifest Load(string xml)
    {
        XmlElement root = XmlLoader.CreateXmlDocument(xml).Root;
        Manifest manifest = new Manifest();
        if (root["IsTruncated"] != null)
        {
            manifest.Key = root["IsTruncated"].InnerText;
        }
        if (root["KeyCount"] != null)
        {
            manifest.Label = root["KeyCount"].InnerText;
        }
        if (root["MaxKeys"] != null)
        {
            manifest.Category = root["MaxKeys"].InnerText;
        }
        if (root["Name"] != null)
        {
            manifest.Source = root["Name"].InnerText;
        }
        if (root["Prefix"] != null)
        {
            manifest.Target = root["Prefix"].InnerText;
        }
        if (root["Delimiter"] != null)
        {
            manifest.Owner = root["Delimiter"].InnerText;
        }
        if (root["ListBucketResult.NextContinuationToken"] != null)
        {
            manifest.Priority = int.Parse(root["ListBucketResult.NextContinuationToken"].InnerText);
        }
        if (root["ListBucketResult.Truncated"] != null)
        {
            manifest.IsEnabled = bool.Parse(root["ListBucketResult.Truncated"].InnerText);
        }
        manifest.Items = root.ChildNodes.Cast<XmlNode>().Where(node => "Version" == node.Name || "DeleteMarker" == node.Name || "Contents" == node.Name).Select(node => new FeedEntry(node)).ToArray();
        return manifest;
    }
}
