// PageBatch: one page of an object listing (ListFetchTask): its objects, whether more follow, and where the next page starts.
using System.Linq;
using System.Xml;

internal sealed class PageBatch
{
    public PageItem[] Items = new PageItem[0];
    public bool IsTruncated;
    public string Continuation;

    public static PageBatch Parse(string xml)
    {
        PageBatch batch = new PageBatch();
        XmlElement root = XmlLoader.CreateXmlDocument(xml).DocumentElement;
        if (root == null)
            return batch;
        batch.Items = root.ChildNodes.OfType<XmlElement>().Where(node => node.LocalName == "Contents").Select(PageItem.FromXml).ToArray();
        batch.IsTruncated = root.GetBool("IsTruncated");
        batch.Continuation = root["NextMarker"]?.InnerText ?? root["NextContinuationToken"]?.InnerText;
        if (batch.IsTruncated && string.IsNullOrEmpty(batch.Continuation) && batch.Items.Length > 0)
            batch.Continuation = batch.Items[batch.Items.Length - 1].Key;
        return batch;
    }
}

/// <summary>One object of a listing page.</summary>
internal sealed class PageItem
{
    public string Key = string.Empty;

    public static PageItem FromXml(XmlElement node)
    {
        return new PageItem { Key = node["Key"]?.InnerText ?? string.Empty };
    }
}
