// BookmarkBrowser's import part: accounts from an XML export or an INI credentials file, by the Import command or by dropping files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

internal sealed partial class BookmarkBrowser
{
    private void ImportFromFile()
    {
        using (OpenFileDialog dialog = new OpenFileDialog() { Filter = "XML files (*.xml)|*.xml|INI files (*.ini)|*.ini|All files (*.*)|*.*" })
        {
            if (DialogResult.OK != dialog.ShowDialog())
            {
                return;
            }

            int filterIndex = 3 == dialog.FilterIndex ? (HasXmlExtension(dialog.FileName) ? 1 : 2) : dialog.FilterIndex;
            try
            {
                ImportEntries(LoadEntriesFromFile(dialog.FileName, filterIndex));
            }
            catch (Exception ex) when (IsImportError(ex))
            {
                ShowImportError(dialog.FileName, ex);
            }
        }
    }

    private void ImportDroppedFiles(IDataObject data)
    {
        List<string> rejected = new List<string>();
        foreach (string file in GetDroppedFiles(data))
        {
            try
            {
                ImportEntries(LoadEntriesFromFile(file, HasXmlExtension(file) ? 1 : 2));
            }
            catch (Exception ex) when (IsParseError(ex))
            {
                Logger.LogWarning(string.Format(ResourceStrings.GetString(79612), file, ex));
                rejected.Add(Path.GetFileName(file));
            }
            catch (Exception ex) when (IsImportError(ex))
            {
                ShowImportError(file, ex);
            }
        }

        if (rejected.Any())
        {
            ShowRejectedFiles(rejected.ToArray());
        }
    }

    /// <summary>Adds imported accounts (those without a folder to the open folder); an unregistered copy keeps at most 2 accounts.</summary>
    private void ImportEntries(ConfigItem3[] imported)
    {
        if (!AppState.IsLicensed && entries.Count + imported.Length > 2)
        {
            imported = imported.Take(Math.Max(0, 2 - entries.Count)).ToArray();
            UpgradePrompt.Show(ResourceStrings.GetString(78202), ResourceStrings.GetString(78009));
        }

        foreach (ConfigItem3 entry in imported.Where(e => null != e && string.IsNullOrEmpty(e.Notes)))
        {
            entry.Notes = currentFolder;
        }

        AddImportedEntries(imported);
        RefreshList();
    }
}
