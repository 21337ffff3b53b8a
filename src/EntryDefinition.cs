using System.Xml;

public class EntryDefinition : ElementBase
{
  public string Key { get; set; }
  public string Label { get; set; }
  public string Hint { get; set; }
  public bool Required { get; set; }
  public string Tooltip { get; set; }
  public ResourceFile Resource { get; set; }

  public EntryDefinition()
  {
  }
  public EntryDefinition(string key)
  {
    this.Key = key;
  }
  public static EntryDefinition Parse(XmlNode node)
  {
    EntryDefinition entry = new EntryDefinition(string.Empty);
    {
      entry.Key = node[ResourceStrings.GetString(131226)]?.InnerText;
      entry.Value = node[ResourceStrings.GetString(131252)]?.InnerText;
      entry.Label = node[ResourceStrings.GetString(132783)]?.InnerText;
      entry.Hint = node[ResourceStrings.GetString(132830)]?.InnerText;
      entry.Tooltip = node[ResourceStrings.GetString(132803)]?.InnerText;
      string requiredText = node[ResourceStrings.GetString(132811)]?.InnerText;
      entry.Required = bool.Parse(requiredText ?? ResourceStrings.GetString(132851));
      if (null != node[ResourceStrings.GetString(132861)])
        entry.Resource = new TextResource(node[ResourceStrings.GetString(132861)]);
      if (null != node[ResourceStrings.GetString(132836)])
        entry.Resource = new SizedResource(node[ResourceStrings.GetString(132836)]);
    }
    return entry;
  }
}
