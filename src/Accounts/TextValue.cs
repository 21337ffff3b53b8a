// TextValue: one text entry of a saved list (the account manager's folders, kept by ItemCache as JSON).
internal sealed class TextValue
{
    public string Value { get; set; }
}
