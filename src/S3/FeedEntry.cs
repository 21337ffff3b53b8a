// One object version of a version listing (ListVersionsResult Version / DeleteMarker, or a Contents entry).
using System;
using System.Globalization;
using System.Xml;

internal sealed class FeedEntry
{
    /// <summary>Object key.</summary>
    public string Identifier;

    /// <summary>Version id.</summary>
    public string Title;

    /// <summary>ETag.</summary>
    public string Url;

    public DateTime Modified = DateTime.MinValue;

    public long Size;

    /// <summary>Owner.</summary>
    public Scope Extra = new Scope();

    /// <summary>Storage class.</summary>
    public Category Kind = Category.Default;

    /// <summary>The version is a delete marker.</summary>
    public bool IsDeleted;

    /// <summary>The version is the current one (IsLatest).</summary>
    public bool IsHidden;

    public FeedEntry()
    {
    }

    public FeedEntry(XmlNode node)
    {
        this.IsDeleted = node.LocalName == "DeleteMarker";
        this.Identifier = node["Key"]?.InnerText;
        this.Title = node["VersionId"]?.InnerText;
        this.Url = node["ETag"]?.InnerText;
        this.IsHidden = node["IsLatest"] == null || string.Equals(node["IsLatest"].InnerText, "true", StringComparison.OrdinalIgnoreCase);
        string modified = node["LastModified"]?.InnerText;
        if (!string.IsNullOrEmpty(modified))
        {
            this.Modified = DateTime.Parse(modified, CultureInfo.InvariantCulture);
        }
        long size;
        if (long.TryParse(node["Size"]?.InnerText, out size))
        {
            this.Size = size;
        }
        XmlElement storageClass = node["StorageClass"];
        if (storageClass != null)
        {
            this.Kind = ChannelKindCatalog.Current[storageClass.InnerText];
        }
        XmlElement owner = node["Owner"];
        if (owner != null)
        {
            this.Extra = Scope.FromXml(owner);
        }
    }
}
