// FeedScanJob: lists the object versions and delete markers of a bucket (or of one key prefix) page by page for the Versions tab.
using System;
using System.Xml;

internal sealed class FeedScanJob : BaseRequest
{
    /// <summary>Raised after each page with the versions it holds.</summary>
    public EventHandler<ManifestEventArgs> ItemProcessed;

    private readonly string prefix;
    private readonly string delimiter;
    private long maxActive = long.MaxValue;
    private long maxDeleted = long.MaxValue;
    private long activeCount;
    private long deletedCount;

    /// <summary>Stop after this many versions (not delete markers) were listed.</summary>
    public long MaxActive
    {
        get { return this.maxActive; }
        set { this.maxActive = value > 0 ? value : long.MaxValue; }
    }

    /// <summary>Stop after this many delete markers were listed.</summary>
    public long MaxDeleted
    {
        get { return this.maxDeleted; }
        set { this.maxDeleted = value > 0 ? value : long.MaxValue; }
    }

    public FeedScanJob(string bucket, string prefix, string delimiter)
    {
        Identifier = bucket;
        this.prefix = prefix;
        this.delimiter = delimiter;
    }

    protected override string BuildName()
    {
        return "Listing versions of " + Identifier + "/" + this.prefix;
    }

    public override void Execute()
    {
        if (IsReady)
        {
            return;
        }
        string keyMarker = null;
        string versionMarker = null;
        int page = 0;
        do
        {
            LogAndSetInfo(string.Format("Listing versions of {0}/{1}, page {2}", Identifier, this.prefix, ++page));
            ResetHeader("versions");
            SetOrRemove("prefix", this.prefix);
            SetOrRemove("delimiter", this.delimiter);
            SetOrRemove("key-marker", keyMarker);
            SetOrRemove("version-id-marker", versionMarker);

            string xml = FetchWithKey(-1, null);
            Manifest manifest = Manifest.Load(xml);
            XmlElement root = XmlLoader.CreateXmlDocument(xml).Root;

            foreach (FeedEntry entry in manifest.Items)
            {
                if (entry.IsDeleted)
                {
                    this.deletedCount++;
                }
                else
                {
                    this.activeCount++;
                }
            }

            if (!IsTerminal)
            {
                ItemProcessed?.Invoke(this, new ManifestEventArgs(manifest));
            }

            bool truncated = string.Equals(manifest.Key, "true", StringComparison.OrdinalIgnoreCase);
            keyMarker = root["NextKeyMarker"]?.InnerText;
            versionMarker = root["NextVersionIdMarker"]?.InnerText;
            if (!truncated || string.IsNullOrEmpty(keyMarker))
            {
                break;
            }
        }
        while (!IsTerminal && this.activeCount < this.maxActive && this.deletedCount < this.maxDeleted);
        LogAndSetInfo("Listed versions of " + Identifier + "/" + this.prefix);
    }

    private void SetOrRemove(string name, string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            RemoveHeader(name);
        }
        else
        {
            SetHeader(name, value);
        }
    }
}
