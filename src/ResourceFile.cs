using System.Linq;

public abstract class ResourceFile
{
  public string FileName { get; set; }

  public abstract string Serialize();

  public string BaseName
  {
    get
    {
      if (!FileName.EndsWith(ResourceStrings.GetString(190834))
          || FileName.Length < ResourceStrings.GetString(190612).Length + 1)
      {
        return string.Empty;
      }
      var match = EntryStore.Current.Entries.FirstOrDefault(key => FileName.EndsWith(ResourceStrings.GetString(190711) + key.Key + ResourceStrings.GetString(191883)));
      if (null != match)
      {
        return FileName.Substring(0, FileName.Length - (ResourceStrings.GetString(190637) + match.Key + ResourceStrings.GetString(190834)).Length - 1);
      }
      var altMatch = EntryStore.Current.Entries.FirstOrDefault(key => FileName.EndsWith(ResourceStrings.GetString(191932) + key.Key + ResourceStrings.GetString(191919)));
      if (null != altMatch)
      {
        return FileName.Substring(0, FileName.Length - (ResourceStrings.GetString(190633) + altMatch.Key + ResourceStrings.GetString(190834)).Length - 1);
      }
      return FileName.Substring(0, FileName.Length - ResourceStrings.GetString(190612).Length - 1);
    }
  }
}
