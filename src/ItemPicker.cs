using System.Windows.Forms;

internal sealed class ItemPicker : ItemListForm
{
    protected override void FillRow(ListViewItem item)
    {
        EncodedProfileEntry entry = item.Tag as EncodedProfileEntry;
        item.SubItems.Add(entry.Profile.Name);
        item.SubItems.Add(entry.Profile.Value);
    }

    protected override bool TryCreateEntry(out StorageEntry entry)
    {
        entry = null;
        SettingsDialog6 settingsDialog = new SettingsDialog6(null);
        try
        {
            if (DialogResult.OK == settingsDialog.ShowDialog())
            {
                entry = settingsDialog.Settings;
            }
        }
        finally
        {
            if (settingsDialog != null)
            {
                settingsDialog.Dispose();
            }
        }
        return null != entry;
    }

    protected override bool TryEditEntry(ref StorageEntry entry)
    {
        bool result = false;
        SettingsDialog6 settingsDialog = new SettingsDialog6(entry as EncodedProfileEntry);
        try
        {
            if (DialogResult.OK == settingsDialog.ShowDialog())
            {
                result = true;
                entry = settingsDialog.Settings;
            }
        }
        finally
        {
            if (settingsDialog != null)
            {
                settingsDialog.Dispose();
            }
        }
        return result;
    }

    protected override ColumnHeader[] GetColumnHeaders()
    {
        return new[]
        {
            new ColumnHeader
            {
                Name = ResourceStrings.GetString(90959),
                Text = ResourceStrings.GetString(90818),
                Width = 100
            },
            new ColumnHeader
            {
                Name = ResourceStrings.GetString(90826),
                Text = ResourceStrings.GetString(90877),
                Width = 100
            }
        };
    }

    protected override int EntryKind
    {
        get
        {
            return 1;
        }
    }

    protected override System.Drawing.Image DefaultImage
    {
        get
        {
            return ButtonIconSets.FourthIcons[0];
        }
    }

    protected override System.Drawing.Image[] DefaultImages
    {
        get
        {
            return ButtonIconSets.FourthIcons;
        }
    }

    protected override string DialogTitle
    {
        get
        {
            return ResourceStrings.GetString(35288);
        }
    }

    protected override string HeaderText
    {
        get
        {
            return ResourceStrings.GetString(96115);
        }
    }

    protected override string DescriptionText
    {
        get
        {
            return ResourceStrings.GetString(91119);
        }
    }

    protected override string HelpTopic
    {
        get
        {
            return Endpoints.ReportLinks.Webhooks.WebhookActions.Test;
        }
    }
}
