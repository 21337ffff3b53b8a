using System.Text;
using System.Xml;

public class SizedResource : ResourceFile
{
  public int Width { get; set; }
  public int Height { get; set; }
  public ToggleState Mode { get; set; }
  public SizedResource(string fileName, ToggleState mode, int width, int height)
  {
    this.FileName = fileName;
    this.Width = width;
    this.Height = height;
    this.Mode = mode;
  }

  public SizedResource(XmlNode node)
  {
    foreach (XmlNode child in node.ChildNodes)
      if (ResourceStrings.GetString(191961) == child.Name)
        this.FileName = child.InnerText;
      else if (ResourceStrings.GetString(191949) == child.Name)
        this.Width = int.Parse(child.InnerText);
      else if (ResourceStrings.GetString(185259) == child.Name)
        this.Height = int.Parse(child.InnerText);
      else if (ResourceStrings.GetString(185297) == child.Name)
      {
        if (ResourceStrings.GetString(185292) == child.InnerText)
          this.Mode = ToggleState.Off;
        else if (ResourceStrings.GetString(185330) == child.InnerText)
          this.Mode = ToggleState.On;
        else
          Logger.LogWarning(ResourceStrings.GetString(185317));
      }
  }

  public override string Serialize()
  {
    var sb = new StringBuilder();
    {
      sb.Append(ResourceStrings.GetString(185194));
      sb.AppendFormat(ResourceStrings.GetString(184751), this.FileName);
      if (0 != this.Width)
        sb.AppendFormat(ResourceStrings.GetString(184801), this.Width);
      if (0 != this.Height)
        sb.AppendFormat(ResourceStrings.GetString(184626), this.Height);
      sb.AppendFormat(ResourceStrings.GetString(184663),
                (ToggleState.Off == this.Mode ? ResourceStrings.GetString(184681) : ResourceStrings.GetString(184678)));
      sb.Append(ResourceStrings.GetString(184505));
    }
    return sb.ToString();
  }
}
