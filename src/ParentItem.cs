/*
 * A prefix row labelled with a resource string whose key is reset to the bare parent path.
 */
using System.Windows.Forms;

sealed class ParentItem : PrefixItem
{
    public ParentItem(string parentPath) : base(ResourceStrings.GetString(78275), parentPath, null)
    {
        this.FullKey = parentPath;
    }
}
