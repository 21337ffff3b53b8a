/// <summary>
/// Base editor form variant building PrimaryOperation details and DefaultHandler models, sort order
/// 47.
/// </summary>
internal sealed class ReviewPageEditor : PageEditorForm
{
    public override int SortOrder => 47;

    protected override EntryDetails CreateDetails()
    {
        return new PrimaryOperation();
    }

    protected override ConfigItem3 CreateModel()
    {
        return new DefaultHandler();
    }
}
