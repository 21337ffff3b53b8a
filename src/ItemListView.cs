/*
 * A list form whose rows hold ConditionBase entries in their Tag. FillRow shows each entry's kind
 * text and description in two columns. Adding and editing both open ImageChoiceDialog and take the
 * entry it returns as FormData. The base form reads its kind, images, texts and help topic from
 * the overrides below.
 */
using System.Drawing;
using System.Windows.Forms;

internal sealed class ItemListView : ItemListForm
{
    protected override int EntryKind
    {
        get
        {
            return 3;
        }
    }

    protected override Image DefaultImage
    {
        get
        {
            // Takes the first image of the set, so the set must hold at least one image or this
            // read throws.
            return IconSets3.ListIconSet[0];
        }
    }

    protected override Image[] DefaultImages
    {
        get
        {
            return IconSets3.ListIconSet;
        }
    }

    protected override string DialogTitle
    {
        get
        {
            return ResourceStrings.GetString(9452);
        }
    }

    protected override string HeaderText
    {
        get
        {
            return ResourceStrings.GetString(9292);
        }
    }

    protected override string DescriptionText
    {
        get
        {
            return ResourceStrings.GetString(9327);
        }
    }

    protected override string HelpTopic
    {
        get
        {
            return Endpoints.MailLinks.MailTemplates.Welcome;
        }
    }
    protected override void FillRow(ListViewItem item)
    {
        // A Tag that is not a ConditionBase gets no sub-items, so that row leaves both columns
        // from GetColumnHeaders empty.
        ConditionBase condition = item.Tag as ConditionBase;
        if (condition != null)
        {
            item.SubItems.Add(StatusTexts.Instance.GetText(condition.KindIndex));
            item.SubItems.Add(condition.Describe());
        }
    }

    protected override bool TryCreateEntry(out StorageEntry entry)
    {
        entry = null;
        using (ImageChoiceDialog dialog = new ImageChoiceDialog(null))
        {
            if (DialogResult.OK == dialog.ShowDialog())
            {
                entry = dialog.FormData;
            }
        }
        // Succeeds only when the dialog closes with OK and supplies a non-null FormData; on cancel
        // the entry stays null.
        return null != entry;
    }

    protected override bool TryEditEntry(ref StorageEntry entry)
    {
        // An entry that is not a ConditionBase reaches the dialog as null, the same argument
        // TryCreateEntry passes.
        using (ImageChoiceDialog dialog = new ImageChoiceDialog(entry as ConditionBase))
        {
            if (DialogResult.OK == dialog.ShowDialog())
            {
                entry = dialog.FormData;
                // True is returned on OK even if FormData is null; on cancel the caller's entry is
                // left unchanged.
                return true;
            }
        }
        return false;
    }

    protected override ColumnHeader[] GetColumnHeaders()
    {
        return new ColumnHeader[]
        {
            new ColumnHeader() { Name = ResourceStrings.GetString(11177), Text = ResourceStrings.GetString(11228), Width = 100 },
            new ColumnHeader() { Name = ResourceStrings.GetString(11203), Text = ResourceStrings.GetString(11254), Width = 100 }
        };
    }
}
