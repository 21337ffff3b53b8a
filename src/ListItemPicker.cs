/*
 * Configures a generic list-editing form for entries of kind 2. It supplies the images, title,
 * header, description and help topic, and shows each entry's description in a second cell. New and
 * existing entries go through SettingsDialog7, and its Value is what comes back to the list.
 */
using System.Drawing;
using System.Windows.Forms;

internal sealed class ListItemPicker : ItemListForm {
    protected override int EntryKind {
        get {
            return 2;
        }
    }
    protected override Image DefaultImage {
        get {
            return ResourceImageSets.ImageSetTwo[0];
        }
    }
    protected override Image[] DefaultImages {
        get {
            return ResourceImageSets.ImageSetTwo;
        }
    }
    protected override string DialogTitle {
        get {
            return ResourceStrings.GetString(3490);
        }
    }
    protected override string HeaderText {
        get {
            return ResourceStrings.GetString(3284);
        }
    }
    protected override string DescriptionText {
        get {
            return ResourceStrings.GetString(3310);
        }
    }
    protected override string HelpTopic {
        get {
            return Endpoints.PushLinks.PushActions.Subscribe;
        }
    }
    protected override void FillRow(ListViewItem item) {
        // Expects each row's Tag to hold a TextSetting with its Data set; the as-cast gives null
        // for any other Tag.
        item.SubItems.Add((item.Tag as TextSetting).Data.Description);
    }
    /// <summary>
    /// Passes null instead of an existing setting. Returns true only when the user pressed OK and
    /// the dialog's Value is non-null; otherwise entry stays null.
    /// </summary>
    protected override bool TryCreateEntry(out StorageEntry entry) {
        entry = null;
        using (SettingsDialog7 dialog = new SettingsDialog7(null)) {
            if (DialogResult.OK == dialog.ShowDialog()) {
                entry=dialog.Value;
            }
        }
        return null != entry;
    }
    /// <summary>
    /// On OK, the caller's entry is replaced by dialog.Value and true is returned. On any other
    /// result, the entry is left untouched. An entry that is not a TextSetting reaches the dialog
    /// as null.
    /// </summary>
    protected override bool TryEditEntry(ref StorageEntry entry) {
        using (SettingsDialog7 dialog = new SettingsDialog7(entry as TextSetting)) {
            if (DialogResult.OK == dialog.ShowDialog()) {
                entry=dialog.Value;
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Defines a single 200-pixel column whose text and name come from the string table.
    /// </summary>
    protected override ColumnHeader[] GetColumnHeaders() {
        return new[] {
            new ColumnHeader {
                Text = ResourceStrings.GetString(3152),
                Name = ResourceStrings.GetString(3117),
                Width = 200,
            },
        };
    }
}
