/*
 * Wraps a ConfigItem3 as a list row whose first column shows its Label and second its Kind text,
 * keeping its Title as ObjectKey.
 */
using System.Windows.Forms;

sealed class ObjectItem : ListViewItem
{
    public string ObjectKey;

    public ObjectItem(ConfigItem3 item)
    {
        // Creates the second column that Populate writes through SubItems[1]; without it that
        // index would be out of range.
        SubItems.Add("");
        ImageIndex = 0;
        Populate(item);
    }
    public void Populate(ConfigItem3 item)
    {
        ObjectKey = item.Title;
        SubItems[0].Text = item.Label;
        SubItems[1].Text = SelectorItems.Instance[item.Kind];
    }
}
