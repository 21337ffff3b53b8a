/*
 * Fills a list view with object rows built from config items and prefix rows built from keys, and
 * sorts the current selection by row type.
 */
using System.Linq;
using System.Windows.Forms;

sealed class ObjectListView : ScaledListView
{
    // Easier access to all items of a certain kind.

    public ObjectItem[] SelectedFileItems => SelectedItems.Cast<ListViewItem>().Where(item => item is ObjectItem).Cast<ObjectItem>().ToArray();
    /// <summary>
    /// True when nothing is selected, because All on an empty sequence is true; a mixed selection
    /// makes both All checks false.
    /// </summary>
    public bool AllSelectedAreFiles => SelectedItems.Cast<ListViewItem>().All(item => item is ObjectItem);
    public PrefixItem[] SelectedFolderItems => SelectedItems.Cast<ListViewItem>().Where(item => item is PrefixItem).Cast<PrefixItem>().ToArray();
    public bool AllSelectedAreFolders => SelectedItems.Cast<ListViewItem>().All(item => item is PrefixItem);

    public void AddObjects(ConfigItem3[] objects) => Items.AddRange(objects.Select(item => new ObjectItem(item)).ToArray());

    public void ShowListing(string prefix, string selectedPath, string[] keys)
    {
        // Each key becomes a row keyed by prefix plus key, and the row whose full key equals
        // selectedPath starts selected; rows are appended to any already listed.
        Items.AddRange(keys.Select(key => new PrefixItem(key, prefix, selectedPath)).ToArray());
    }
}
