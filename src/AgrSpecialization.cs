/// <summary>
/// Fixes ListViewTags to EditorState in a sealed type that adds no behavior of its own.
/// </summary>
internal sealed class AgrSpecialization : ListViewTags<EditorState>
{
    public AgrSpecialization()
    {
    }
}
