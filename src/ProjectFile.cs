using System.Collections.Generic;
using System.IO;
using System.Xml;

public class ProjectFile : ElementBase
{
  public string Name { get; set; }
  public string Description { get; set; }
  public int Version { get; set; }
  public string Author { get; set; }
  public MessageBase[] Fields { get; set; }
  public PackageItem Package { get; set; }
  public ProjectFile(Stream stream)
  {
    foreach (var node in XmlLoader.b(stream).Nodes)
      if (ResourceStrings.GetString(133693) == node.Name)
        this.Name = node.InnerText;
      else if (ResourceStrings.GetString(133690) == node.Name)
        this.Value = node.InnerText;
      else if (ResourceStrings.GetString(133667) == node.Name)
        this.Description = node.InnerText;
      else if (ResourceStrings.GetString(133757) == node.Name)
        this.Version = int.Parse(node.InnerText);
      else if (ResourceStrings.GetString(133535) == node.Name)
        this.Author = node.InnerText;
      else if (ResourceStrings.GetString(133508) == node.Name)
      {
        List<MessageBase> fields = new List<MessageBase>();
        foreach (XmlNode fieldNode in node.ChildNodes)
          if (ResourceStrings.GetString(133542) == fieldNode.Name)
          {
            MessageBase field = null;
            foreach (XmlNode part in fieldNode.ChildNodes)
              if (ResourceStrings.GetString(133546) == part.Name)
                field = new EmptyMessage();
              else if (ResourceStrings.GetString(133589) == part.Name)
                field = new TextMessage(part.InnerText);
              else if (ResourceStrings.GetString(133572) == part.Name)
                field.Text = part.InnerText;
            if (null != field)
              fields.Add(field);
          }
        this.Fields = fields.ToArray();
      }
      else if (ResourceStrings.GetString(133578) == node.Name)
        this.Package = new PackageItem(node);
  }
}
