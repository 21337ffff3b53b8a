using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

public class PackageItem
{
  public string[] Tags { get; set; } = new string[0];
  public string Category { get; set; }
  public ResourceFile Resource { get; set; }
  public string Identifier { get; set; }
  public string Alias { get; set; }
  public bool IsHidden { get; set; }
  public string Owner { get; set; }
  public ConfigDocument Format { get; set; }
  public MessageBase[] Chunks { get; set; }
  public bool IsReadOnly { get; set; }
  public string Comment { get; set; }

  public PackageItem(XmlNode node)
  {
    List<string> tags = new List<string>();
    foreach (XmlNode child in node)
    {
      if (ResourceStrings.GetString(132631) == child.Name)
        this.Resource = new TextResource(child);
      else if (ResourceStrings.GetString(132657) == child.Name)
        this.Resource = new SizedResource(child);
      else if (ResourceStrings.GetString(132644) == child.Name)
        this.Identifier = child.InnerText;
      else if (ResourceStrings.GetString(132692) == child.Name)
        tags.Add(child.InnerText);
      else if (ResourceStrings.GetString(132702) == child.Name)
        this.Alias = child.InnerText;
      else if (ResourceStrings.GetString(132678) == child.Name)
        this.IsHidden = ResourceStrings.GetString(132686) == child.InnerText;
      else if (ResourceStrings.GetString(132681) == child.Name)
        this.Owner = child.InnerText;
      else if (ResourceStrings.GetString(132711) == child.Name)
        this.Format = ConfigDocument.Deserialize(child);
      else if (ResourceStrings.GetString(132719) == child.Name)
      {
        List<MessageBase> chunks = new List<MessageBase>();
        foreach (XmlNode chunkNode in child.ChildNodes)
          if (ResourceStrings.GetString(132496) == chunkNode.Name)
            chunks.Add(new EmptyMessage());
          else if (ResourceStrings.GetString(132507) == chunkNode.Name)
            chunks.Add(new TextMessage(chunkNode.InnerText));
        this.Chunks = chunks.ToArray();
      }
      else if (ResourceStrings.GetString(132490) == child.Name)
        this.IsReadOnly = ResourceStrings.GetString(132536) == child[ResourceStrings.GetString(132514)].InnerText;
      else if (ResourceStrings.GetString(132521) == child.Name)
        this.Comment = child[ResourceStrings.GetString(132569)].InnerText;
    }
    Tags = tags.ToArray();
  }

  public PackageItem()
  {
    this.Identifier = Guid.NewGuid().ToString();
  }

  public string Serialize()
  {
    var sb = new StringBuilder();
    {
      sb.Append(ResourceStrings.GetString(132393));
      sb.Append(this.Resource.Serialize());
      sb.Append(this.SerializeIdentifier());
      sb.Append(this.SerializeTags());
      if (null != this.Alias)
        sb.Append(this.SerializeAlias());
      sb.Append(this.SerializeHidden());
      if (null != this.Owner)
        sb.AppendFormat(ResourceStrings.GetString(132240), this.Owner);
      if (null != this.Format)
        sb.Append(this.Format.Serialize());
      if (null != this.Chunks)
        sb.Append(this.SerializeChunks());
      if (this.IsReadOnly)
      {
        sb.Append(ResourceStrings.GetString(132345));
        sb.Append(ResourceStrings.GetString(132117));
        sb.Append(ResourceStrings.GetString(132153));
      }
      if (null != this.Comment)
      {
        sb.Append(ResourceStrings.GetString(132184));
        sb.AppendFormat(ResourceStrings.GetString(132214), this.Comment);
        sb.Append(ResourceStrings.GetString(132193));
      }
      sb.Append(ResourceStrings.GetString(133899));
    }
    return sb.ToString();
  }

  private string SerializeTags()
  {
    return string.Join(string.Empty, from tag in this.Tags select ResourceStrings.GetString(133646) + tag + ResourceStrings.GetString(133686));
  }

  private string SerializeIdentifier()
  {
    return ResourceStrings.GetString(133985) + this.Identifier + ResourceStrings.GetString(133789);
  }

  private string SerializeAlias()
  {
    return ResourceStrings.GetString(133770) + this.Alias + ResourceStrings.GetString(133808);
  }

  private string SerializeHidden()
  {
    return ResourceStrings.GetString(133797) + this.IsHidden.ToString().ToLower() + ResourceStrings.GetString(133803);
  }

  private string SerializeChunks()
  {
    var sb = new StringBuilder();
    {
      sb.Append(ResourceStrings.GetString(133840));
      int i = 0;
      while (i < this.Chunks.Length)
      {
        var chunk = this.Chunks[i];
        if (chunk is EmptyMessage)
          sb.Append(ResourceStrings.GetString(133839));
        if (chunk is TextMessage textChunk)
          sb.Append(ResourceStrings.GetString(133879) + textChunk.Payload + ResourceStrings.GetString(133860));
        ++i;
      }
      sb.Append(ResourceStrings.GetString(133648));
    }
    return sb.ToString();
  }
}
