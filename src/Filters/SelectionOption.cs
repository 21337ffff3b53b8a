// SelectionOption: one choice offered in a filter list (shown text and the value it stands for).
internal sealed class SelectionOption
{
    public string Text { get; }

    public string Value { get; }

    public SelectionOption(string text, string value)
    {
        this.Text = text ?? string.Empty;
        this.Value = value;
    }

    public override string ToString()
    {
        return this.Text;
    }
}
