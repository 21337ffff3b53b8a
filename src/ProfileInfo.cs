public class ProfileInfo
{
  public string Source { get; set; }
  public string Kind { get; set; }
  public bool IsFolder => ResourceStrings.GetString(133457) == this.Kind;
}
