public abstract class ElementBase
{
  public string Value { get; set; }
  public bool IsDefault => ResourceStrings.GetString(182980) == this.Value;
}
