/// <summary>
/// Base editor form variant building SecondaryOperation details and DefaultHandler models, sort
/// order 48.
/// </summary>
internal sealed class DraftPageEditor : PageEditorForm
{
    public override int SortOrder => 48;

    protected override EntryDetails CreateDetails()
    {
        return new SecondaryOperation();
    }

    protected override ConfigItem3 CreateModel()
    {
        return new DefaultHandler();
    }
}
