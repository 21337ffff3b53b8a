// ModeListBase: the list of a sync filter's conditions in the filter editor; each item's Tag is a FilterState.
internal class ModeListBase : ListViewTags<FilterState>
{
}
