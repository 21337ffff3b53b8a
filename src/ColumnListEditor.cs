/*
 * Configures the shared list-editing form for one category of stored entries, with entry kind 4.
 * The overrides supply its images, localized title, header and description text, and help topic.
 * Each row gets one extra column, filled from the entry's choice. Adding and editing both go
 * through ItemEditDialog, and the entry is taken from the dialog's result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

sealed class ColumnListEditor : ItemListForm {
    protected override int EntryKind {
        get {
            return 4;
        }
    }

    protected override Image DefaultImage {
        get {
            return Icons.MainIcons[0];
        }
    }

    protected override Image[] DefaultImages {
        get {
            return Icons.MainIcons;
        }
    }

    protected override string DialogTitle {
        get {
            return ResourceStrings.GetString(19694);
        }
    }

    protected override string HeaderText {
        get {
            return ResourceStrings.GetString(19488);
        }
    }

    protected override string DescriptionText {
        get {
            return ResourceStrings.GetString(19524);
        }
    }

    protected override string HelpTopic {
        get {
            return Endpoints.HomeLinks.Index;
        }
    }

    public ColumnListEditor() {
    }

    /// <summary>
    /// Assumes each row's Tag holds a CategorySetting. Its Choice indexes the current catalog to
    /// get the text for the extra column.
    /// </summary>
    protected override void FillRow(ListViewItem a) {
        a.SubItems.Add(ChannelKindCatalog.Current[(a.Tag as CategorySetting).Choice]);
    }

    protected override bool TryCreateEntry(out StorageEntry a) {
        a = null;
        // A null argument opens the dialog empty. The result is true only when the user confirms
        // and the dialog produced an entry.
        using (ItemEditDialog ed = new ItemEditDialog(null)) {
            if (DialogResult.OK == ed.ShowDialog()) {
                a = ed.cj_;
            }
        }
        return null != a;
    }

    protected override bool TryEditEntry(ref StorageEntry a) {
        // On OK the reference is replaced with the dialog's result. On cancel the caller's entry
        // stays unchanged and false is returned.
        using (ItemEditDialog ed = new ItemEditDialog((object)a as CategorySetting)) {
            if (DialogResult.OK == ed.ShowDialog()) {
                a = ed.cj_;
                return true;
            }
        }
        return false;
    }

    protected override ColumnHeader[] GetColumnHeaders() {
        return new ColumnHeader[] {
            new ColumnHeader() {
                Name = ResourceStrings.GetString(13248),
                Text = ResourceStrings.GetString(13096),
                Width = 200
            }
        };
    }
}
