public class AppManifest
{
  public string AppName;
  public string AppVersion;
  public string Vendor;
  public ResourceManifest Details;
  public AppManifest(System.IO.Stream stream)
  {
    {
      XmlLoader document = XmlLoader.b(stream);
      System.Xml.XmlElement root = document[ResourceStrings.GetString(135023)];
      if (null == root)
        throw new System.IO.InvalidDataException(ResourceStrings.GetString(134826) + document.InnerXml);
      foreach (System.Xml.XmlNode node in root.ChildNodes)
        if (ResourceStrings.GetString(134802) == node.Name)
          this.AppName = node.InnerText;
        else if (ResourceStrings.GetString(134811) == node.Name)
          this.AppVersion = node.InnerText;
        else if (ResourceStrings.GetString(134788) == node.Name)
          this.Vendor = node.InnerText;
        else if (ResourceStrings.GetString(134793) == node.Name)
          this.Details = new ResourceManifest(node);
    }
  }
}
