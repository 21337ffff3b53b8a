/*
 * Specializes the list form for entries of kind 5, supplying toolbar icons, resource strings and a
 * single column. New and existing entries go through an ItemEditForm dialog. Each row's Tag is
 * read as a SavedState, and its Payload is shown as a sub-item.
 */
using System.Drawing;
using System.Windows.Forms;

internal sealed class ImageListEditor : ItemListForm
{
    protected override int                     EntryKind      { get { return 5;                                } }
    protected override Image                   DefaultImage         { get { return ResourceImages.ToolbarIcons[0];   } }
    protected override Image[]                 DefaultImages { get { return ResourceImages.ToolbarIcons;      } }
    protected override string                  DialogTitle         { get { return ResourceStrings.GetString(19414); } }
    protected override string                  HeaderText   { get { return ResourceStrings.GetString(19291); } }
    protected override string                  DescriptionText      { get { return ResourceStrings.GetString(19122); } }
    protected override string                  HelpTopic      { get { return Endpoints.UserLinks.Billing.Refunds.Request; } }

    protected override void FillRow(ListViewItem item)
    {
        // Assumes every row's Tag holds a SavedState; any other Tag type throws
        // InvalidCastException.
        item.SubItems.Add(((SavedState)item.Tag).Payload);
    }

    protected override bool TryCreateEntry(out StorageEntry entry)
    {
        // Stays null when the dialog is cancelled, so the return value reports whether an entry
        // was made.
        entry = null;
        using (ItemEditForm dialog = new ItemEditForm(null))
        {
            DialogResult dr = dialog.ShowDialog();
            if (DialogResult.OK == dr)
                entry = dialog.ci_;
        }
        return null != entry;
    }

    protected override bool TryEditEntry(ref StorageEntry entry)
    {
        bool edited = false;
        // The cast through object compiles for any entry but throws at run time unless the entry
        // is a SavedState.
        using (ItemEditForm dialog = new ItemEditForm((SavedState)(object)entry))
        {
            DialogResult dr = dialog.ShowDialog();
            if (DialogResult.OK == dr)
            {
                entry = dialog.ci_;
                edited = true;
            }
        }
        // On cancel, the ref entry is left untouched and false is returned.
        return edited;
    }

    protected override ColumnHeader[] GetColumnHeaders()
    {
        // A single column, 250 pixels wide, holds the payload sub-item.
        return new ColumnHeader[]
        {
            new ColumnHeader
            {
                Name = ResourceStrings.GetString(19670),
                Text = ResourceStrings.GetString(19673),
                Width = 250
            }
        };
    }
}
