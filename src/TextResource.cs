using System.Text;
using System.Xml;

public class TextResource : ResourceFile
{
  public string Caption { get; set; }

  public TextResource()
  {
  }
  public TextResource(string fileName)
  {
    this.FileName = fileName + ResourceStrings.GetString(184547);
  }
  public TextResource(XmlNode node)
  {
    foreach (XmlNode child in node.ChildNodes)
      if (ResourceStrings.GetString(184325) == child.Name)
        this.FileName = child.InnerText;
      else if (ResourceStrings.GetString(184333) == child.Name)
        this.Caption = child.InnerText;
  }

  public override string Serialize()
  {
    var sb = new StringBuilder();
    {
      sb.Append(ResourceStrings.GetString(181700));
      sb.AppendFormat(ResourceStrings.GetString(181632), this.FileName);
      if (null != this.Caption)
        sb.AppendFormat(ResourceStrings.GetString(183236), this.Caption);
      sb.Append(ResourceStrings.GetString(183122));
    }
    return sb.ToString();
  }
}
