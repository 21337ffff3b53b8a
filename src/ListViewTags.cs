/*
 * Returns the Tag values of all items, or of the selected items, cast to T.
 */
using System.Linq;
using System.Windows.Forms;

internal class ListViewTags<T> : CaptureDoubleClickControl
{
    public new T[] Scrolled { get { return AllItems.Select(x => (T)x.Tag).ToArray(); } }
    public new T[] ItemsAdded { get { return SelectedItemArray.Select(x => (T)x.Tag).ToArray(); } }
}
