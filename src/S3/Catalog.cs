// The bucket list of an account (ListAllMyBucketsResult): the owner, the buckets, and the token of the next page.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

internal sealed class Catalog
{
    /// <summary>Owner of the buckets.</summary>
    public Scope Header = new Scope();

    public CatalogEntry[] Entries = new CatalogEntry[0];

    /// <summary>ContinuationToken of the next page; empty on the last page.</summary>
    public string Description;

    public static Catalog Parse(string xml)
    {
        XmlDocument document = new XmlDocument();
        document.LoadXml(xml);
        XmlElement root = document.DocumentElement;
        Catalog catalog = new Catalog();
        if (root == null)
        {
            return catalog;
        }
        if (root["Owner"] != null)
        {
            catalog.Header = Scope.FromXml(root["Owner"]);
        }
        catalog.Description = root["ContinuationToken"]?.InnerText;
        List<CatalogEntry> entries = new List<CatalogEntry>();
        XmlElement buckets = root["Buckets"];
        if (buckets != null)
        {
            foreach (XmlNode node in buckets.ChildNodes)
            {
                if (node.LocalName == "Bucket")
                {
                    entries.Add(CatalogEntry.FromXml(node));
                }
            }
        }
        catalog.Entries = entries.ToArray();
        return catalog;
    }
}

/// <summary>One bucket of the bucket list.</summary>
internal sealed class CatalogEntry
{
    /// <summary>Bucket name.</summary>
    public string Note;

    /// <summary>Region of the bucket, when the server tells it (BucketRegion).</summary>
    public string Name;

    public DateTime Created = DateTime.MinValue;

    public static CatalogEntry FromXml(XmlNode node)
    {
        CatalogEntry entry = new CatalogEntry { Note = node["Name"]?.InnerText, Name = node["BucketRegion"]?.InnerText };
        string created = node["CreationDate"]?.InnerText;
        if (!string.IsNullOrEmpty(created))
        {
            entry.Created = DateTime.Parse(created, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
        }
        return entry;
    }
}
