using System.Drawing;
using System.Windows.Forms;

internal sealed class KeyValuePairForm : ItemListForm
{
    protected override int EntryKind { get { return 0; } }

    protected override Image DefaultImage { get { return ImageSets2.ValueList[0]; } }

    protected override Image[] DefaultImages { get { return ImageSets2.ValueList; } }

    protected override string DialogTitle { get { return ResourceStrings.GetString(76271); } }

    protected override string HeaderText { get { return ResourceStrings.GetString(76083); } }

    protected override string DescriptionText { get { return ResourceStrings.GetString(76101); } }

    protected override string HelpTopic { get { return Endpoints.ImageLinks.Thumbnail; } }

    protected override void FillRow(ListViewItem item)
    {
        var tag = (Base64StateStore)item.Tag;
        item.SubItems.Add(tag.State.Name);
        item.SubItems.Add(tag.State.Value);
    }

    protected override bool TryCreateEntry(out StorageEntry result)
    {
        result = null;

        using (var kvp = new KeyValuePair(null))
        {
            if (DialogResult.OK == kvp.ShowDialog())
            {
                result = kvp.Pair;
            }
        }

        return null != result;
    }

    protected override bool TryEditEntry(ref StorageEntry result)
    {
        using (var kvp = new KeyValuePair(result as Base64StateStore))
        {
            if (DialogResult.OK == kvp.ShowDialog())
            {
                result = kvp.Pair;
                return true;
            }
        }

        return false;
    }

    protected override ColumnHeader[] GetColumnHeaders()
    {
        return new[]
                   {
                       new ColumnHeader { Name = ResourceStrings.GetString(75962), Text = ResourceStrings.GetString(75896), Width = 140 },
                       new ColumnHeader { Name = ResourceStrings.GetString(75873), Text = ResourceStrings.GetString(77716), Width = 100 }
                   };
    }
}
