/*
 * A folder-style row that shows its name without edge slashes, is keyed by prefix plus name, and
 * starts selected when that key equals selectedPath.
 */
using System.Windows.Forms;

class PrefixItem : ListViewItem
{
    protected string FullKey;

    public string Key => this.FullKey;

    public PrefixItem(string name, string prefix, string selectedPath)
    {
        Text = name.Trim(new char[]{ '/' });
        // For prefix "a/" and name "b/", FullKey is "a/b/" and Text is "b".
        this.FullKey = string.Concat(prefix, name); Selected = this.FullKey == selectedPath; ImageIndex = 1; SubItems.Add(ResourceStrings.GetString(78226));
    }
}
