// ResourceManifest: the InvalidationBatch of a CloudFront invalidation answer (AppManifest.Details): the invalidated paths and the caller reference.
using System.Linq;
using System.Xml;

public class ResourceManifest
{
    public string[] Paths = new string[0];
    public string CallerReference;

    public ResourceManifest(XmlNode node)
    {
        this.CallerReference = node[ResourceStrings.GetString(132644)]?.InnerText;
        XmlElement items = node["Paths"]?["Items"];
        if (items != null)
        {
            this.Paths = items.ChildNodes.OfType<XmlElement>().Select(path => path.InnerText).ToArray();
        }
    }
}
