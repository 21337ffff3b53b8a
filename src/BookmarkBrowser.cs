/*
 * Edits a set of entries (ConfigItem3) arranged in a virtual folder tree, where each entry's
 * folder path is the string in its Notes and a separate TextValue list holds folder paths that may
 * have no entries. The constructor copies EntryStore.Entries and ItemCache.Items into working
 * lists. Every command (add, edit, delete, rename, move, reorder, import, drag-drop) changes those
 * lists, and only TrySave writes them back, when Save is pressed. RefreshList rebuilds the view
 * for currentFolder: folder rows through ShowFolderContents, then the entries whose folder equals
 * currentFolder, then the enabled state of every command. The folderHistory stack records the
 * paths opened, and ShowFolderContents uses its top to recognise a return to the parent folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

internal sealed partial class BookmarkBrowser : MainForm6
{
    /// <summary>
    /// Passed to the base constructor and also returned by BaseMinimumSize, so both report the same
    /// minimum.
    /// </summary>
    private static readonly Size MinimumFormSize = new Size(730, 490);
    /// <summary>
    /// Image sets handed to DpiScaling.PopulateImageList to rebuild the list's small images when
    /// the DPI changes.
    /// </summary>
    private static readonly Image[][] ListImageSets = new Image[][] { ImageSets4.SecondSet, ImageSets4.ThirdSet };
    /// <summary>
    /// When true, export is hidden and ExportSelected returns at once; the flag is also passed to
    /// EntryEditorForm when an existing entry is edited.
    /// </summary>
    private readonly bool restrictedMode;
    /// <summary>
    /// Path of the folder being shown; null or empty means the root. Entries belong to it when
    /// their Notes equals it, with null on either side treated as empty.
    /// </summary>
    private string currentFolder;
    /// <summary>
    /// Working list of entries. Rows are matched to entries by comparing ObjectItem.ObjectKey with
    /// ConfigItem3.Title, so Titles act as keys throughout the form.
    /// </summary>
    private readonly List<ConfigItem3> entries;
    /// <summary>
    /// Folder paths kept apart from entries. ShowFolderContents takes child folders from both this
    /// list and the entries' Notes, so a folder with no entries still appears only because it is
    /// listed here.
    /// </summary>
    private readonly List<TextValue> folders;
    /// <summary>
    /// Stack of folder paths that were opened. Its top is passed to ShowListing as the previous
    /// folder and is popped once the view returns to that folder's parent.
    /// </summary>
    private readonly Stack<String> folderHistory = new Stack<String>();
    private AppMenuItem addContextItem;
    private AppMenuItem editContextItem;
    private AppMenuItem deleteContextItem;
    private AppMenuItem newFolderContextItem;
    private AppMenuItem moveContextItem;
    private AppMenuItem moveUpContextItem;
    private AppMenuItem moveDownContextItem;
    private AppMenuItem importContextItem;
    private AppMenuItem exportContextItem;
    private AppMenuItem saveContextItem;
    private AppMenuItem cancelContextItem;
    private IContainer components;
    private ObjectListView entryListView;
    private ColumnHeader primaryColumnHeader;
    private ColumnHeader secondaryColumnHeader;
    private HelpLinkLabel helpLinkLabel;
    private SeparatorLine separatorLine;
    private TextLabel titleLabel;
    private TextLabel descriptionLabel;
    private PictureBox logoPictureBox;
    private DpiAwareToolStrip bottomToolStrip;
    private ToolStripButton addButton;
    private ToolStripButton editButton;
    private ToolStripButton deleteButton;
    private ToolStripButton cancelButton;
    private ToolStripButton saveButton;
    private ToolStripDropDownButton moreDropDownButton;
    private ToolStripMenuItem moveToFolderMenuItem;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripMenuItem moveUpMenuItem;
    private ToolStripMenuItem moveDownMenuItem;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripMenuItem importMenuItem;
    private ToolStripMenuItem exportMenuItem;
    /// <summary>
    /// Its Click handler calls CreateFolder, so this item and the context menu's new-folder item
    /// both create a folder.
    /// </summary>
    public ToolStripMenuItem newEntryMenuItem;

    /// <summary>
    /// This override and the two after it return this form's logo box, button image set and minimum
    /// size to the MainForm6 base.
    /// </summary>
    protected override PictureBox LogoBox
    {
        get
        {
            return logoPictureBox;
        }
    }

    protected override Image[] ButtonImages
    {
        get
        {
            return ImageSets4.FirstSet;
        }
    }

    protected override Size BaseMinimumSize
    {
        get
        {
            return MinimumFormSize;
        }
    }

    /// <summary>
    /// Looks up EntryStore.Current by Title in the working list, not in the store. It yields null
    /// when the store has no current entry, or when no working entry has that Title, for example
    /// after it was deleted here.
    /// </summary>
    private ConfigItem3 CurrentEntry
    {
        get
        {
            if (!EntryStore.HasCurrent)
            {
                return null;
            }

            return entries.FirstOrDefault(entry => entry.Title == EntryStore.Current.Title);
        }
    }

    /// <summary>
    /// The order matters. Controls must exist before InitializeCustomComponents sets the image list
    /// and builds the context items. Those items must exist before RefreshList, because
    /// UpdateCommandStates sets their Enabled and Text. OpenFolderPath runs first so the list opens
    /// in the current entry's folder.
    /// </summary>
    public BookmarkBrowser(bool restrictedMode) : base(MinimumFormSize)
    {
        // These are new lists, so adding or removing entries leaves the store's collections alone
        // until TrySave. The entry objects are whatever EntryStore.Entries yields, and in-place
        // changes such as rewriting Notes act on those objects.
        entries = new List<ConfigItem3>(EntryStore.Entries);
        folders = new List<TextValue>(ItemCache.Items);
        this.restrictedMode = restrictedMode;
        InitializeComponent();
        InitializeCustomComponents();
        AttachEventHandlers();
        ConfigItem3 current = CurrentEntry;
        if (null != current)
        {
            OpenFolderPath(current.Notes);
        }

        RefreshList();
    }

    /// <summary>
    /// Calls the base first, then rescales every 16-pixel toolbar, drop-down and context-menu icon
    /// from its image array for the new DPI. Last, it refills the list's small image list from
    /// ListImageSets.
    /// </summary>
    protected override void ApplyDpiScaling(int dpi)
    {
        base.ApplyDpiScaling(dpi);
        DpiScaling.ScaleToolStripIconSize(bottomToolStrip, 16, dpi);
        DpiScaling.ScaleToolStripIconSize(moreDropDownButton.DropDown, 16, dpi);
        DpiScaling.ScaleToolStripItems(entryListView.ContextMenuStrip, 16, dpi);
        DpiScaling.ScaleToolStripItemImage(addButton, 16, dpi, ImageArrayCatalog.ImageArray06);
        DpiScaling.ScaleToolStripItemImage(editButton, 16, dpi, ImageArrayCatalog.ImageArray09);
        DpiScaling.ScaleToolStripItemImage(deleteButton, 16, dpi, ImageArrayCatalog.ImageArray17);
        DpiScaling.ScaleToolStripItemImage(cancelButton, 16, dpi, ImageArrayCatalog.ImageArray45);
        DpiScaling.ScaleToolStripItemImage(saveButton, 16, dpi, ImageArrayCatalog.ImageArray44);
        DpiScaling.ScaleToolStripItemImage(moreDropDownButton, 16, dpi, ImageArrayCatalog.ImageArray21);
        DpiScaling.ScaleToolStripItemImage(newEntryMenuItem, 16, dpi, ImageArrayCatalog.ImageArray26);
        DpiScaling.ScaleToolStripItemImage(moveToFolderMenuItem, 16, dpi, ImageArrayCatalog.ImageArray28);
        DpiScaling.ScaleToolStripItemImage(moveUpMenuItem, 16, dpi, ImageArrayCatalog.ImageArray29);
        DpiScaling.ScaleToolStripItemImage(moveDownMenuItem, 16, dpi, ImageArrayCatalog.ImageArray30);
        DpiScaling.ScaleToolStripItemImage(importMenuItem, 16, dpi, ImageArrayCatalog.ImageArray35);
        DpiScaling.ScaleToolStripItemImage(exportMenuItem, 16, dpi, ImageArrayCatalog.ImageArray36);
        DpiScaling.PopulateImageList(entryListView.SmallImageList, 16, dpi, ListImageSets);
    }

    /// <summary>
    /// Lays out the controls by hand against a right edge kept a DPI-scaled 10 pixels inside the
    /// client area, and does nothing until the window handle exists. If ScaleValue leaves values
    /// unchanged at the design DPI, a client width of 848 gives a right edge of 838, a separator
    /// width of 838 - 10 = 828 and a help link left of 838 + 2 - 73 = 767, which match the designer
    /// values.
    /// </summary>
    protected override void OnLayout(LayoutEventArgs e)
    {
        base.OnLayout(e);
        if (!IsHandleCreated)
        {
            return;
        }

        Size clientSize = ClientSize;
        int right = clientSize.Width - DpiScaling.ScaleValue(10, ControlDpi.Of(this));
        separatorLine.Width = right - separatorLine.Left;
        helpLinkLabel.Left = right + DpiScaling.ScaleValue(2, ControlDpi.Of(this)) - helpLinkLabel.Width;
        // The list's height runs down to 9 scaled pixels above the bottom toolbar, so the toolbar
        // is never covered.
        entryListView.Size = new Size(right - entryListView.Left, bottomToolStrip.Top - DpiScaling.ScaleValue(9, ControlDpi.Of(this)) - entryListView.Top);
    }

    /// <summary>
    /// Folder rows go in before entry rows, and both go in between BeginUpdate and EndUpdate so the
    /// list redraws once. Command states are recomputed afterwards because clearing the items
    /// changes the selection.
    /// </summary>
    private void RefreshList()
    {
        entryListView.BeginUpdate();
        entryListView.Items.Clear();
        ShowFolderContents();
        ShowEntries();
        entryListView.EndUpdate();
        UpdateCommandStates();
    }

    /// <summary>
    /// Runs once the form is shown. It selects, focuses and scrolls to the row of CurrentEntry, and
    /// does nothing when that entry has no row in the folder shown.
    /// </summary>
    private void SelectCurrentEntry()
    {
        ConfigItem3 current = CurrentEntry;
        if (null == current)
        {
            return;
        }

        ObjectItem item = entryListView.Items.Cast<ListViewItem>().OfType<ObjectItem>().FirstOrDefault(i => i.ObjectKey == current.Title);
        if (item == null)
        {
            return;
        }

        entryListView.SelectedItems.Clear();
        item.Selected = true;
        item.Focused = true;
        item.EnsureVisible();
        UpdateCommandStates();
    }

    /// <summary>
    /// Writes entries first and folders second. Only IOException and UnauthorizedAccessException
    /// are caught and reported; any other exception propagates. If SaveFolders fails after
    /// SaveEntries succeeded, the entries are already written. A false result keeps the form open,
    /// because OnSaveButtonClick closes only on true.
    /// </summary>
    private bool TrySave()
    {
        try
        {
            SaveEntries();
            SaveFolders();
            return true;
        }
        catch (IOException ex)
        {
            ShowSaveError(ex);
        }
        catch (UnauthorizedAccessException ex)
        {
            ShowSaveError(ex);
        }

        return false;
    }

    /// <summary>
    /// Logs the whole exception through a format resource string, then shows only its Message in a
    /// warning box.
    /// </summary>
    private void ShowSaveError(Exception error)
    {
        Logger.LogWarning(string.Format(ResourceStrings.GetString(84608), error));
        MessageBox.Show(ResourceStrings.GetString(78081) + error.Message, Messages.ServiceUrl, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
    }

    /// <summary>
    /// Works on the first selected row only: a folder row starts a rename and an entry row opens
    /// the editor. The two type checks are independent, and any other row kind does nothing.
    /// </summary>
    private void EditSelected()
    {
        ListViewItem item = entryListView.SelectedItemArray.FirstOrDefault();
        if (item == null)
        {
            return;
        }

        if (item is PrefixItem)
        {
            RenameSelectedFolder();
        }

        if (item is ObjectItem)
        {
            EditSelectedEntry();
        }
    }

    /// <summary>
    /// Removes selected entry rows and then selected folder rows without asking, and rebuilds the
    /// view afterwards so the folder children and command states are correct again.
    /// </summary>
    private void DeleteSelected()
    {
        DeleteSelectedEntries();
        DeleteSelectedFolders();
        RefreshList();
    }

    /// <summary>
    /// Folder rows, the parent row included, are opened for navigation. For an entry row the editor
    /// opens on the first selected entry row, not on the item passed in.
    /// </summary>
    private void OpenItem(ListViewItem item)
    {
        if (item == null)
        {
            return;
        }

        PrefixItem folder = item as PrefixItem;
        if (folder != null)
        {
            OpenFolder(folder);
        }

        if (item is ObjectItem)
        {
            EditSelectedEntry();
        }
    }

    /// <summary>
    /// Maps the selected entry rows to entries, dropping rows with no match. It then appends every
    /// entry whose Notes starts with the key of any selected folder row, so selecting a folder
    /// takes in the entries of all its subfolders.
    /// </summary>
    private ConfigItem3[] SelectedEntries
    {
        get
        {
            IEnumerable<ConfigItem3> fileEntries = entryListView.SelectedFileItems.Select(FindEntry);
            return fileEntries.Where(entry => null != entry).Concat(entryListView.SelectedFolderItems.SelectMany(GetEntriesInFolder)).ToArray();
        }
    }

    /// <summary>
    /// Only entries whose folder is exactly currentFolder are shown; entries in subfolders appear
    /// only through their folder rows.
    /// </summary>
    private void ShowEntries()
    {
        entryListView.AddObjects(entries.Where(IsInCurrentFolder).ToArray());
    }

    private void SaveEntries()
    {
        EntryStore.SaveEntries(entries.ToArray());
    }

    /// <summary>
    /// Without a licence the limit is counted across all folders: with two entries anywhere, a
    /// third Add shows the upgrade prompt instead of the editor. A new entry is placed in
    /// currentFolder and its row is appended directly, without a full refresh.
    /// </summary>
    private void AddEntry()
    {
        if (!AppState.IsLicensed && entries.Count >= 2)
        {
            UpgradePrompt.Show(ResourceStrings.GetString(78202), ResourceStrings.GetString(78009));
            return;
        }

        using (var dialog = new EntryEditorForm(null, false))
        {
            if (DialogResult.OK == dialog.ShowDialog())
            {
                ConfigItem3 entry = dialog.CurrentEntry;
                entry.Notes = currentFolder;
                entries.Add(entry);
                entryListView.Items.Add(new ObjectItem(entry));
            }
        }
    }

    /// <summary>
    /// Edits the first selected entry row. The editor receives restrictedMode. On OK the entry's
    /// slot is found again by the row's key, read before Populate refreshes the row, and replaced
    /// with the editor's result. If no entry has that key, only the row is updated.
    /// </summary>
    private void EditSelectedEntry()
    {
        ObjectItem item = entryListView.SelectedFileItems.FirstOrDefault();
        if (item == null)
        {
            return;
        }

        ConfigItem3 entry = entries.FirstOrDefault(e => e.Title == item.ObjectKey);
        if (null == entry)
        {
            return;
        }

        using (var dialog = new EntryEditorForm(entry, restrictedMode))
        {
            if (DialogResult.OK == dialog.ShowDialog())
            {
                int index = entries.FindIndex(e => e.Title == item.ObjectKey);
                if (index >= 0)
                {
                    entries[index] = dialog.CurrentEntry;
                }

                item.Populate(dialog.CurrentEntry);
            }
        }
    }

    /// <summary>
    /// Removes every entry whose Title equals each selected row's key, so entries sharing a Title
    /// go together, and drops the rows without a full refresh.
    /// </summary>
    private void DeleteSelectedEntries()
    {
        ObjectItem[] items = entryListView.SelectedFileItems;
        for (int i = 0; i < items.Length; i++)
        {
            ObjectItem item = items[i];
            entries.RemoveAll(e => e.Title == item.ObjectKey);
            entryListView.Items.Remove(item);
        }
    }

    /// <summary>
    /// Copies the row order, changed by MoveSelectedUp or MoveSelectedDown, back into the entries
    /// list. Only the slots holding current-folder entries are refilled, in row order; entries of
    /// other folders keep their positions. Example: entries [A(f), X(g), B(f), C(f)] with rows now
    /// C, A, B become [C, X, A, B].
    /// </summary>
    private void ApplyListOrder()
    {
        string folder = currentFolder ?? string.Empty;
        List<ConfigItem3> ordered = entryListView.Items.Cast<ListViewItem>().Where(item => item is ObjectItem).Select(FindEntryForItem).Where(entry => null != entry).ToList();
        if (ordered.Count == 0)
        {
            return;
        }

        int next = 0;
        for (int i = 0; i < entries.Count && next < ordered.Count; i++)
        {
            if ((entries[i].Notes ?? string.Empty) == folder)
            {
                entries[i] = ordered[next++];
            }
        }
    }

    /// <summary>
    /// Sets the shown folder and rebuilds the navigation history as if each level had been opened
    /// in turn. It climbs with GetDirectory until the path is empty, then pushes root-first. If
    /// GetDirectory maps P2 to P1 and P1 to empty, the history gets P1 and then P2, with P2 on top.
    /// </summary>
    private void OpenFolderPath(string path)
    {
        currentFolder = path;
        Stack<String> parents = new Stack<String>();
        String current = path;
        while (!string.IsNullOrEmpty(current))
        {
            parents.Push(current);
            current = UrlHelper.GetDirectory(current, ResourceStrings.GetString(78073));
        }

        while (parents.Count > 0)
        {
            folderHistory.Push(parents.Pop());
        }
    }

    /// <summary>
    /// Adds a parent row when not at the root, keyed by the parent directory of currentFolder. It
    /// then gathers, without duplicates, the child segments found in the folder list and in the
    /// entries' Notes, and passes them to ShowListing with the top of the history. If nothing ends
    /// up selected, the parent row is selected, and the first selected row is focused and scrolled
    /// into view.
    /// </summary>
    private void ShowFolderContents()
    {
        ListViewItem parentItem = null;
        if (!string.IsNullOrEmpty(currentFolder))
        {
            ParentItem item = new ParentItem(UrlHelper.GetDirectory(currentFolder, ResourceStrings.GetString(77882)));
            parentItem = item;
            entryListView.Items.Add(item);
        }

        HashSet<String> children = new HashSet<String>();
        children.UnionWith(UrlHelper.GetChildSegments(currentFolder, folders.Select(f => f.Value), ResourceStrings.GetString(77882)));
        children.UnionWith(UrlHelper.GetChildSegments(currentFolder, entries.Select(e => e.Notes), ResourceStrings.GetString(77882)));
        string previousFolder = folderHistory.Count > 0 ? folderHistory.Peek() : null;
        // Child segments are relative, so prefixing currentFolder gives a full path. A match with
        // the top of the history means the view has just come up from that child, and popping it
        // keeps the stack in line with the current depth.
        if (children.Any(child => currentFolder + child == previousFolder))
        {
            folderHistory.Pop();
        }

        entryListView.ShowListing(currentFolder, previousFolder, children.ToArray());
        if (!entryListView.SelectedItemArray.Any())
        {
            if (parentItem != null)
            {
                parentItem.Selected = true;
            }
        }

        if (entryListView.HasSelection)
        {
            entryListView.SelectedItems[0].Focused = true;
            entryListView.SelectedItems[0].EnsureVisible();
        }
    }

    /// <summary>
    /// Replaces the cached folder list wholesale with the working list.
    /// </summary>
    private void SaveFolders()
    {
        ItemCache.Items = folders.ToArray();
    }

    /// <summary>
    /// Opening a child pushes its path onto the history. The parent row pushes nothing, because
    /// ShowFolderContents pops the child's entry once the parent is shown.
    /// </summary>
    private void OpenFolder(PrefixItem folder)
    {
        if (!(folder is ParentItem))
        {
            folderHistory.Push(folder.Key);
        }

        currentFolder = folder.Key;
        RefreshList();
    }

    /// <summary>
    /// The dialog is seeded with currentFolder, and its ObjectKey is taken as the new folder's full
    /// path. A path already listed is not added again, but the view is refreshed either way.
    /// </summary>
    private void CreateFolder()
    {
        using (var dialog = new ObjectKeyDialog(new NameValueEntry(null, currentFolder), (first, second) => new FolderNodeItem()))
        {
            if (DialogResult.OK == dialog.ShowDialog())
            {
                if (!folders.Any(f => f.Value == dialog.ObjectKey))
                {
                    folders.Add(new TextValue() { Value = dialog.ObjectKey });
                }

                RefreshList();
            }
        }
    }

    /// <summary>
    /// The parent row and a folder with an empty key cannot be renamed. Every entry folder and
    /// folder path that starts with the old path has that prefix replaced by the new name. Example:
    /// old path "work/", new name "jobs/", and Notes "work/tools/" becomes "jobs/tools/".
    /// </summary>
    private void RenameSelectedFolder()
    {
        PrefixItem folder = entryListView.SelectedFolderItems.FirstOrDefault();
        if (folder == null || folder is ParentItem)
        {
            return;
        }

        string folderPath = folder.Key;
        if (string.IsNullOrEmpty(folderPath))
        {
            return;
        }

        using (var dialog = new FolderNameDialog(new Cookie(folderPath)))
        {
            if (DialogResult.OK == dialog.ShowDialog())
            {
                foreach (ConfigItem3 entry in entries.Where(e => (e.Notes ?? string.Empty).StartsWith(folderPath)))
                {
                    entry.Notes = dialog.FolderName + entry.Notes.Remove(0, folderPath.Length);
                }

                foreach (TextValue subFolder in folders.Where(f => f.Value.StartsWith(folderPath)))
                {
                    subFolder.Value = dialog.FolderName + subFolder.Value.Remove(0, folderPath.Length);
                }

                RefreshList();
            }
        }
    }

    /// <summary>
    /// For each selected folder row, every entry and folder whose path starts with its key is
    /// removed from the working lists, so the whole subtree goes, and then the row is removed.
    /// </summary>
    private void DeleteSelectedFolders()
    {
        PrefixItem[] items = entryListView.SelectedFolderItems;
        for (int i = 0; i < items.Length; i++)
        {
            PrefixItem folder = items[i];
            entries.RemoveAll(e => (e.Notes ?? string.Empty).StartsWith(folder.Key ?? string.Empty));
            folders.RemoveAll(f => f.Value.StartsWith(folder.Key));
            entryListView.Items.Remove(folder);
        }
    }

    /// <summary>
    /// Offers every distinct folder path from the folder list and the entries. Folders created in
    /// the dialog reach the list through OnPathChosen as they are chosen, so they stay even when
    /// the dialog is cancelled; the move itself happens only on OK.
    /// </summary>
    private void MoveSelectedToFolder()
    {
        IEnumerable<string> paths = folders.Select(f => f.Value).Concat(entries.Select(e => e.Notes));
        using (var dialog = new FolderTreeForm(new HashSet<string>(paths).ToArray()))
        {
            dialog.PathChosen = OnPathChosen;
            if (DialogResult.OK == dialog.ShowDialog())
            {
                MoveSelectedTo(dialog.SelectedPath);
            }
        }
    }

    /// <summary>
    /// Each selected entry, including those under selected folders, has its folder path stripped of
    /// currentFolder's length and prefixed with the target. If the prefix comes out as "b/" and
    /// currentFolder is "a/", Notes "a/c/" becomes "b/c/". Subfolder paths under each selected
    /// folder row are rewritten in the same way. This assumes the affected paths start with
    /// currentFolder.
    /// </summary>
    private void MoveSelectedTo(string target)
    {
        string prefix = UrlHelper.EnsureTrailingSlash(target);
        ConfigItem3[] selected = SelectedEntries;
        for (int i = 0; i < selected.Length; i++)
        {
            ConfigItem3 entry = selected[i];
            string rest = (entry.Notes ?? string.Empty).Remove(0, (currentFolder ?? string.Empty).Length);
            entry.Notes = string.Concat(prefix, rest);
        }

        PrefixItem[] folderItems = entryListView.SelectedFolderItems;
        for (int i = 0; i < folderItems.Length; i++)
        {
            PrefixItem folderItem = folderItems[i];
            foreach (TextValue folder in folders.Where(f => f.Value.StartsWith(folderItem.Key)))
            {
                string rest = (folder.Value ?? string.Empty).Remove(0, (currentFolder ?? string.Empty).Length);
                folder.Value = string.Concat(prefix, rest);
            }
        }

        RefreshList();
    }

    /// <summary>
    /// FileDialog filter indexes start at 1. Index 2 selects the section-based parser, and every
    /// other index selects XML.
    /// </summary>
    private ConfigItem3[] LoadEntriesFromFile(string path, int filterIndex)
    {
        if (2 != filterIndex)
        {
            return LoadXmlEntries(path);
        }

        return LoadIniEntries(path);
    }

    /// <summary>
    /// Path.GetExtension includes the leading dot, and the comparison ignores case.
    /// </summary>
    private static bool HasXmlExtension(string path)
    {
        return ResourceStrings.GetString(79560).Equals(Path.GetExtension(path), StringComparison.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// Keeps Titles unique and non-empty. An imported entry with an empty Title, or one already
    /// used by an existing or earlier imported entry, gets fresh IDs until one is unused, and its
    /// old Title is recorded. Example: existing {A} and imported A and B: A gets a new ID n and the
    /// map becomes {A: n}, while B is kept. Imported entries are appended to the working list only;
    /// the view is not refreshed here.
    /// </summary>
    private void AddImportedEntries(ConfigItem3[] imported)
    {
        HashSet<String> knownIds = new HashSet<String>(entries.Select(e => e.Title).Where(id => !string.IsNullOrEmpty(id)));
        Dictionary<String, String> renamedIds = new Dictionary<String, String>();
        foreach (ConfigItem3 entry in imported.Where(e => null != e))
        {
            String oldId = entry.Title;
            if (string.IsNullOrEmpty(entry.Title) || knownIds.Contains(entry.Title))
            {
                entry.Title = IdGenerator.Instance.NextId();
                while (knownIds.Contains(entry.Title))
                {
                    entry.Title = IdGenerator.Instance.NextId();
                }

                if (!string.IsNullOrEmpty(oldId))
                {
                    renamedIds[oldId] = entry.Title;
                }
            }

            knownIds.Add(entry.Title);
            entries.Add(entry);
        }

        RemapTargetNames(imported, renamedIds);
    }

    /// <summary>
    /// Only DeferredItem entries from this import have their TargetName rewritten, and only when it
    /// names a Title that was renamed above; existing entries are not touched.
    /// </summary>
    private static void RemapTargetNames(ConfigItem3[] imported, Dictionary<String, String> renamedIds)
    {
        if (renamedIds.Count == 0)
        {
            return;
        }

        foreach (DeferredItem item in imported.OfType<DeferredItem>())
        {
            if (!string.IsNullOrEmpty(item.TargetName))
            {
                if (renamedIds.ContainsKey(item.TargetName))
                {
                    item.TargetName = renamedIds[item.TargetName];
                }
            }
        }
    }

    /// <summary>
    /// The exceptions an import may report: file access failures plus all the parse failures listed
    /// in IsParseError.
    /// </summary>
    private static bool IsImportError(Exception error)
    {
        return (error is IOException) || (error is UnauthorizedAccessException) || (error is XmlException) || (error is ArgumentException) || (error is FormatException) || (error is InvalidOperationException) || (error is NullReferenceException);
    }

    /// <summary>
    /// The same set as IsImportError without the IO and access exceptions. It includes
    /// FormatException, which RequireEntries throws for a file with no entries.
    /// </summary>
    private static bool IsParseError(Exception error)
    {
        return (error is XmlException) || (error is ArgumentException) || (error is FormatException) || (error is InvalidOperationException) || (error is NullReferenceException);
    }

    /// <summary>
    /// The log gets the full path and the exception, while the message shows only the file name and
    /// the error message.
    /// </summary>
    private void ShowImportError(string path, Exception error)
    {
        Logger.LogWarning(string.Format(ResourceStrings.GetString(79612), path, error));
        MessageBox.Show(ResourceStrings.GetString(79414) + Path.GetFileName(path) + ResourceStrings.GetString(79445) + error.Message, Messages.ServiceUrl, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
    }

    /// <summary>
    /// Lists at most ten files. Beyond that a count of the rest is appended with a plural suffix,
    /// so 13 files show ten names and a count of 3.
    /// </summary>
    private void ShowRejectedFiles(string[] files)
    {
        string list = string.Join(ResourceStrings.GetString(79454), files.Take(10));
        if (files.Length > 10)
        {
            list += string.Format(ResourceStrings.GetString(79464), files.Length - 10) + ResourceStrings.GetString(79236) + PluralHelper.GetPluralSuffix(files.Length - 10) + ResourceStrings.GetString(79247);
        }

        MessageBox.Show(ResourceStrings.GetString(79245) + list, Messages.ServiceUrl, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
    }

    /// <summary>
    /// Each node's outer XML is parsed by ConfigItem3.FromXml, and RequireEntries rejects the file
    /// when no entry results.
    /// </summary>
    private ConfigItem3[] LoadXmlEntries(string path)
    {
        IEnumerable<XmlNode> nodes = XmlLoader.Load(path).Nodes;
        return RequireEntries(nodes.Select(node => ConfigItem3.FromXml(node.OuterXml)).ToArray());
    }

    /// <summary>
    /// Each section becomes a StandardRateSchedule whose Label is the section name and whose
    /// Pattern and Filter come from two keys. Sections missing either value are skipped, and every
    /// entry gets a fresh ID as its Title.
    /// </summary>
    private ConfigItem3[] LoadIniEntries(string path)
    {
        PathParser parser = new PathParser(path);
        ConfigItem3[] loaded = parser.Sections
            .Select(section => new Triple<string, string, string>(section, parser.GetValue(section, ResourceStrings.GetString(78469)), parser.GetValue(section, ResourceStrings.GetString(78393))))
            .Where(values => !string.IsNullOrEmpty(values.Second) && !string.IsNullOrEmpty(values.Third))
            .Select(values => new StandardRateSchedule() { Title = IdGenerator.Instance.NextId(), Label = values.First, Pattern = values.Second, Filter = values.Third })
            .ToArray();
        return RequireEntries(loaded);
    }

    /// <summary>
    /// A null array counts as empty and null elements are dropped. If nothing remains, it throws
    /// FormatException rather than returning an empty array, so callers get an error instead of a
    /// silent empty import.
    /// </summary>
    private static ConfigItem3[] RequireEntries(ConfigItem3[] loaded)
    {
        ConfigItem3[] source = loaded;
        if (loaded == null)
        {
            source = new ConfigItem3[0];
        }

        ConfigItem3[] result = source.Where(entry => null != entry).ToArray();
        if (!result.Any())
        {
            throw new FormatException(ResourceStrings.GetString(79323));
        }

        return result;
    }

    /// <summary>
    /// Does nothing in restricted mode. Filter index 2 writes text, and any other index writes XML.
    /// The content is SelectedEntries, so entries under selected folders are included. Write
    /// failures are reported through ShowSaveError and leave the form open.
    /// </summary>
    private void ExportSelected()
    {
        if (restrictedMode)
        {
            return;
        }

        using (SaveFileDialog dialog = new SaveFileDialog() { Filter = ResourceStrings.GetString(79356) })
        {
            if (DialogResult.OK != dialog.ShowDialog())
            {
                return;
            }

            string content = 2 == dialog.FilterIndex ? FormatAsText(SelectedEntries) : FormatAsXml(SelectedEntries);
            try
            {
                File.WriteAllText(dialog.FileName, content);
            }
            catch (IOException ex)
            {
                ShowSaveError(ex);
            }
            catch (UnauthorizedAccessException ex)
            {
                ShowSaveError(ex);
            }
        }
    }

    /// <summary>
    /// Concatenates each entry's ToXml output with no separator, between a header and a footer
    /// taken from resource strings.
    /// </summary>
    private static string FormatAsXml(ConfigItem3[] items)
    {
        return ResourceStrings.GetString(79170) + String.Join(null, items.Select(e => e.ToXml())) + ResourceStrings.GetString(79177);
    }

    /// <summary>
    /// Writes each entry's Label, Pattern and Filter between separator strings from the resources,
    /// one block per entry with nothing joining the blocks.
    /// </summary>
    private static string FormatAsText(ConfigItem3[] items)
    {
        return String.Join(null, items.Select(e => ResourceStrings.GetString(78847) + e.Label + ResourceStrings.GetString(78669) + e.Pattern + ResourceStrings.GetString(78695) + e.Filter + ResourceStrings.GetString(78494)));
    }

    /// <summary>
    /// Needs InitializeComponent to have run. It builds the 32-bit, 16-pixel image list and the
    /// context menu, and hides both export commands in restricted mode.
    /// </summary>
    private void InitializeCustomComponents()
    {
        this.entryListView.SmallImageList = new ImageList() { ImageSize = new Size(16, 16), ColorDepth = ColorDepth.Depth32Bit };
        this.entryListView.SmallImageList.Images.Add(ImageSets4.ThirdSet[0]);
        this.entryListView.SmallImageList.Images.Add(ImageSets4.SecondSet[0]);
        this.entryListView.ContextMenuStrip = CreateContextMenu();
        this.exportMenuItem.Visible = !this.restrictedMode;
        this.exportContextItem.Visible = !this.restrictedMode;
    }

    /// <summary>
    /// The form and the list share the same drag handlers, so files dropped anywhere on the form
    /// are imported. A row drag only moves anything when it is dropped on a folder row.
    /// </summary>
    private void AttachEventHandlers()
    {
        Shown += OnShown;
        helpLinkLabel.Click += OnHelpLinkClick;
        this.entryListView.KeyDown += OnListKeyDown;
        this.entryListView.MouseDoubleClick += OnListMouseDoubleClick;
        this.entryListView.SelectedIndexChanged += OnListSelectedIndexChanged;
        this.AllowDrop = true;
        this.entryListView.AllowDrop = true;
        this.entryListView.ItemDrag += OnListItemDrag;
        this.DragEnter += OnDragOver;
        this.DragOver += OnDragOver;
        this.DragDrop += OnDragDrop;
        this.entryListView.DragEnter += OnDragOver;
        this.entryListView.DragOver += OnDragOver;
        this.entryListView.DragDrop += OnDragDrop;
        addButton.Click += OnAddButtonClick;
        editButton.Click += OnEditButtonClick;
        deleteButton.Click += OnDeleteButtonClick;
        this.newEntryMenuItem.Click += OnNewEntryMenuItemClick;
        this.moveToFolderMenuItem.Click += OnMoveToFolderMenuItemClick;
        moveUpMenuItem.Click += OnMoveUpMenuItemClick;
        moveDownMenuItem.Click += OnMoveDownMenuItemClick;
        this.importMenuItem.Click += OnImportMenuItemClick;
        this.exportMenuItem.Click += OnExportMenuItemClick;
        saveButton.Click += OnSaveButtonClick;
        cancelButton.Click += OnCancelButtonClick;
    }

    /// <summary>
    /// Existing dropped files always get Copy. An internal row drag gets Move only over a folder
    /// row, the parent row included; anything else gets None.
    /// </summary>
    private void OnDragOver(object sender, DragEventArgs e)
    {
        if (HasDroppedFiles(e.Data))
        {
            e.Effect = DragDropEffects.Copy;
            return;
        }

        if (!IsInternalDrag(e.Data))
        {
            e.Effect = DragDropEffects.None;
            return;
        }

        Point point = entryListView.PointToClient(new Point(e.X, e.Y));
        ListViewItem item = entryListView.GetItemAt(point.X, point.Y);
        e.Effect = item is PrefixItem ? DragDropEffects.Move : DragDropEffects.None;
    }

    /// <summary>
    /// Mirrors OnDragOver. Files are imported, and an internal drag dropped on a folder row moves
    /// the selection into that folder's key.
    /// </summary>
    private void OnDragDrop(object sender, DragEventArgs e)
    {
        if (HasDroppedFiles(e.Data))
        {
            ImportDroppedFiles(e.Data);
            return;
        }

        if (!IsInternalDrag(e.Data))
        {
            return;
        }

        Point point = entryListView.PointToClient(new Point(e.X, e.Y));
        PrefixItem folder = entryListView.GetItemAt(point.X, point.Y) as PrefixItem;
        if (folder != null)
        {
            MoveSelectedTo(folder.Key);
        }
    }

    private static bool HasDroppedFiles(IDataObject data)
    {
        return GetDroppedFiles(data).Any();
    }

    /// <summary>
    /// Keeps only paths for which File.Exists is true, so dropped folders and missing paths are
    /// ignored and a drag of only folders counts as no files.
    /// </summary>
    private static string[] GetDroppedFiles(IDataObject data)
    {
        if (data == null || !data.GetDataPresent(DataFormats.FileDrop))
        {
            return new string[0];
        }

        string[] files = data.GetData(DataFormats.FileDrop) as string[] ?? new string[0];
        return files.Where(File.Exists).ToArray();
    }

    /// <summary>
    /// An internal drag is recognised by a string payload equal to a resource string; any other
    /// data, or null, is not internal.
    /// </summary>
    private static bool IsInternalDrag(IDataObject data)
    {
        if (data != null)
        {
            if (data.GetDataPresent(typeof(string)))
            {
                return ResourceStrings.GetString(79043) == data.GetData(typeof(string)) as string;
            }
        }

        return false;
    }

    /// <summary>
    /// Only the first selected row is checked for the parent row, so edit, delete and move are
    /// disabled when it is the parent row. Moving up or down needs every selected row to be an
    /// entry, and export needs SelectedEntries to be non-empty. Captions change with whether the
    /// selection is all entries, all folders or mixed.
    /// </summary>
    private void UpdateCommandStates()
    {
        bool singleSelection = entryListView.HasSingleSelection;
        bool anySelection = entryListView.HasSelection;
        bool notParent = !(entryListView.SelectedItemArray.FirstOrDefault() is ParentItem);
        editButton.Enabled = singleSelection & notParent;
        editContextItem.Enabled = singleSelection & notParent;
        deleteButton.Enabled = anySelection & notParent;
        deleteContextItem.Enabled = anySelection & notParent;
        moveToFolderMenuItem.Enabled = anySelection & notParent;
        moveContextItem.Enabled = anySelection & notParent;
        moveUpMenuItem.Enabled = anySelection && entryListView.AllSelectedAreFiles;
        moveUpContextItem.Enabled = anySelection && entryListView.AllSelectedAreFiles;
        moveDownMenuItem.Enabled = anySelection && entryListView.AllSelectedAreFiles;
        moveDownContextItem.Enabled = anySelection && entryListView.AllSelectedAreFiles;
        exportMenuItem.Enabled = SelectedEntries.Any();
        exportContextItem.Enabled = SelectedEntries.Any();
        editButton.Text = entryListView.AllSelectedAreFiles ? ResourceStrings.GetString(80667) : ResourceStrings.GetString(80807);
        editContextItem.Text = entryListView.AllSelectedAreFiles ? ResourceStrings.GetString(80726) : ResourceStrings.GetString(80692);
        deleteContextItem.Text = entryListView.AllSelectedAreFiles ? ResourceStrings.GetString(80522) : entryListView.AllSelectedAreFolders ? ResourceStrings.GetString(80530) : ResourceStrings.GetString(80759);
    }

    /// <summary>
    /// Fifteen slots, with separators at 3, 6, 9 and 12. Each handler only calls PerformClick on
    /// the matching toolbar button or menu item, so the command logic lives in one place. Items
    /// that depend on the selection start disabled until UpdateCommandStates runs.
    /// </summary>
    private ContextMenuStrip CreateContextMenu()
    {
        global::ContextMenu menu = new global::ContextMenu();
        ToolStripItem[] items = new ToolStripItem[15];
        items[0] = addContextItem = new AppMenuItem() { Text = ResourceStrings.GetString(80322), Images = ImageArrayCatalog.ImageArray06, ShortcutKeys = Keys.Insert, ClickHandler = OnAddContextItemClick };
        items[1] = editContextItem = new AppMenuItem() { Text = ResourceStrings.GetString(80163), Enabled = false, Images = ImageArrayCatalog.ImageArray09, ShortcutKeys = Keys.F2, ClickHandler = OnEditContextItemClick };
        items[2] = deleteContextItem = new AppMenuItem() { Text = ResourceStrings.GetString(80219), Enabled = false, Images = ImageArrayCatalog.ImageArray17, ShortcutKeys = Keys.Delete, ClickHandler = OnDeleteContextItemClick };
        items[3] = new ToolStripSeparator();
        items[4] = newFolderContextItem = new AppMenuItem() { Text = ResourceStrings.GetString(80242), Images = ImageArrayCatalog.ImageArray26, ShortcutKeys = Keys.Control | Keys.N, ClickHandler = OnNewFolderContextItemClick };
        items[5] = moveContextItem = new AppMenuItem() { Text = ResourceStrings.GetString(80238), Enabled = false, Images = ImageArrayCatalog.ImageArray28, ShortcutKeys = Keys.Control | Keys.M, ClickHandler = OnMoveContextItemClick };
        items[6] = new ToolStripSeparator();
        items[7] = moveUpContextItem = new AppMenuItem() { Text = ResourceStrings.GetString(80029), Enabled = false, Images = ImageArrayCatalog.ImageArray29, ShortcutKeys = Keys.Control | Keys.Up, ClickHandler = OnMoveUpContextItemClick };
        items[8] = moveDownContextItem = new AppMenuItem() { Text = ResourceStrings.GetString(80051), Enabled = false, Images = ImageArrayCatalog.ImageArray30, ShortcutKeys = Keys.Control | Keys.Down, ClickHandler = OnMoveDownContextItemClick };
        items[9] = new ToolStripSeparator();
        items[10] = importContextItem = new AppMenuItem() { Text = ResourceStrings.GetString(80087), Images = ImageArrayCatalog.ImageArray35, ShortcutKeys = Keys.Control | Keys.I, ClickHandler = OnImportContextItemClick };
        items[11] = exportContextItem = new AppMenuItem() { Text = ResourceStrings.GetString(80069), Enabled = false, Images = ImageArrayCatalog.ImageArray36, ShortcutKeys = Keys.Control | Keys.E, ClickHandler = OnExportContextItemClick };
        items[12] = new ToolStripSeparator();
        items[13] = saveContextItem = new AppMenuItem() { Text = ResourceStrings.GetString(79903), Images = ImageArrayCatalog.ImageArray44, ShortcutKeys = Keys.Control | Keys.S, ClickHandler = OnSaveContextItemClick };
        items[14] = cancelContextItem = new AppMenuItem() { Text = ResourceStrings.GetString(79927), Images = ImageArrayCatalog.ImageArray45, ShortcutKeys = Keys.Control | Keys.Escape, ClickHandler = OnCancelContextItemClick };
        menu.MenuItems = items;
        return menu;
    }

    /// <summary>
    /// Disposes the designer container only when disposing explicitly, then defers to the base.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. The list, separator and help link positions set here are recomputed at run
    /// time by OnLayout.
    /// </summary>
    private void InitializeComponent()
    {
        this.entryListView = new ObjectListView();
        this.primaryColumnHeader = new ColumnHeader();
        this.secondaryColumnHeader = new ColumnHeader();
        this.helpLinkLabel = new HelpLinkLabel();
        this.separatorLine = new SeparatorLine();
        this.titleLabel = new TextLabel();
        this.descriptionLabel = new TextLabel();
        this.logoPictureBox = new PictureBox();
        this.bottomToolStrip = new DpiAwareToolStrip();
        this.addButton = new ToolStripButton();
        this.editButton = new ToolStripButton();
        this.deleteButton = new ToolStripButton();
        this.cancelButton = new ToolStripButton();
        this.saveButton = new ToolStripButton();
        this.moreDropDownButton = new ToolStripDropDownButton();
        this.newEntryMenuItem = new ToolStripMenuItem();
        this.moveToFolderMenuItem = new ToolStripMenuItem();
        this.toolStripSeparator1 = new ToolStripSeparator();
        this.moveUpMenuItem = new ToolStripMenuItem();
        this.moveDownMenuItem = new ToolStripMenuItem();
        this.toolStripSeparator2 = new ToolStripSeparator();
        this.importMenuItem = new ToolStripMenuItem();
        this.exportMenuItem = new ToolStripMenuItem();
        ((ISupportInitialize)this.logoPictureBox).BeginInit();
        this.bottomToolStrip.SuspendLayout();
        this.SuspendLayout();
        // entryListView
        this.entryListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.entryListView.Columns.AddRange(new ColumnHeader[] { this.primaryColumnHeader, this.secondaryColumnHeader });
        this.entryListView.ColumnHeaders = new ColumnHeader[] { this.primaryColumnHeader, this.secondaryColumnHeader };
        this.entryListView.FullRowSelect = true;
        this.entryListView.GridLines = true;
        this.entryListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
        this.entryListView.HideSelection = false;
        this.entryListView.Location = new Point(10, 105);
        this.entryListView.Margin = new Padding(0, 0, 0, 20);
        this.entryListView.Name = ResourceStrings.GetString(66944);
        this.entryListView.ShowItemToolTips = true;
        this.entryListView.Size = new Size(828, 525);
        this.entryListView.TabIndex = 0;
        this.entryListView.UseCompatibleStateImageBehavior = false;
        this.entryListView.View = View.Details;
        // primaryColumnHeader
        this.primaryColumnHeader.Name = ResourceStrings.GetString(70900);
        this.primaryColumnHeader.Text = ResourceStrings.GetString(71884);
        this.primaryColumnHeader.Width = 326;
        // secondaryColumnHeader
        this.secondaryColumnHeader.Name = ResourceStrings.GetString(71935);
        this.secondaryColumnHeader.Text = ResourceStrings.GetString(71699);
        this.secondaryColumnHeader.Width = 254;
        // helpLinkLabel
        this.helpLinkLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.helpLinkLabel.AutoSize = true;
        this.helpLinkLabel.BackColor = SystemColors.Control;
        ((TextLabel)this.helpLinkLabel).AutoUnderline = true;
        this.helpLinkLabel.ForeColor = Color.FromArgb(38, 135, 200);
        this.helpLinkLabel.HoverColor = Color.FromArgb(38, 135, 200);
        this.helpLinkLabel.Location = new Point(767, 15);
        this.helpLinkLabel.Margin = new Padding(0);
        this.helpLinkLabel.Name = ResourceStrings.GetString(65767);
        this.helpLinkLabel.RightToLeft = RightToLeft.No;
        this.helpLinkLabel.Size = new Size(73, 16);
        this.helpLinkLabel.TabIndex = 48;
        this.helpLinkLabel.TabStop = true;
        this.helpLinkLabel.Text = ResourceStrings.GetString(65560);
        this.helpLinkLabel.HelpTopic = "";
        this.helpLinkLabel.UseMnemonic = false;
        // separatorLine
        this.separatorLine.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.separatorLine.Location = new Point(10, 86);
        this.separatorLine.Margin = new Padding(3);
        this.separatorLine.Name = ResourceStrings.GetString(67482);
        this.separatorLine.Size = new Size(828, 2);
        this.separatorLine.TabIndex = 47;
        this.separatorLine.TabStop = false;
        // titleLabel
        this.titleLabel.AutoSize = true;
        this.titleLabel.BackColor = SystemColors.Control;
        this.titleLabel.Font = new Font(ResourceStrings.GetString(67532), 10.75f, FontStyle.Bold, GraphicsUnit.Point, 204);
        this.titleLabel.Location = new Point(79, 15);
        this.titleLabel.Margin = new Padding(4, 0, 4, 0);
        this.titleLabel.Name = ResourceStrings.GetString(127020);
        this.titleLabel.Size = new Size(133, 17);
        this.titleLabel.TabIndex = 38;
        this.titleLabel.Text = ResourceStrings.GetString(66936);
        this.titleLabel.UseMnemonic = false;
        // descriptionLabel
        this.descriptionLabel.AutoSize = true;
        this.descriptionLabel.BackColor = SystemColors.Control;
        this.descriptionLabel.Location = new Point(79, 47);
        this.descriptionLabel.Margin = new Padding(4, 0, 4, 0);
        this.descriptionLabel.Name = ResourceStrings.GetString(81799);
        this.descriptionLabel.Size = new Size(291, 17);
        this.descriptionLabel.TabIndex = 37;
        this.descriptionLabel.Text = ResourceStrings.GetString(81847);
        this.descriptionLabel.UseMnemonic = false;
        // logoPictureBox
        this.logoPictureBox.Image = cylelin.ui.Properties.Resources.Image0443;
        this.logoPictureBox.Location = new Point(16, 15);
        this.logoPictureBox.Margin = new Padding(4);
        this.logoPictureBox.Name = ResourceStrings.GetString(65596);
        this.logoPictureBox.Size = new Size(48, 48);
        this.logoPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
        this.logoPictureBox.TabIndex = 44;
        this.logoPictureBox.TabStop = false;
        // bottomToolStrip
        this.bottomToolStrip.AutoSize = false;
        this.bottomToolStrip.Dock = DockStyle.Bottom;
        this.bottomToolStrip.GripStyle = ToolStripGripStyle.Hidden;
        this.bottomToolStrip.ImageScalingSize = new Size(16, 16);
        this.bottomToolStrip.Items.AddRange(new ToolStripItem[] { this.addButton, this.editButton, this.deleteButton, this.cancelButton, this.saveButton, this.moreDropDownButton });
        this.bottomToolStrip.Location = new Point(7, 639);
        this.bottomToolStrip.Name = ResourceStrings.GetString(68209);
        this.bottomToolStrip.Padding = new Padding(3, 0, 3, 3);
        this.bottomToolStrip.Size = new Size(834, 29);
        this.bottomToolStrip.TabIndex = 52;
        this.bottomToolStrip.Text = ResourceStrings.GetString(68209);
        // addButton
        this.addButton.Image = cylelin.ui.Properties.Resources.BitmapResource094;
        this.addButton.ImageTransparentColor = Color.Magenta;
        this.addButton.Margin = new Padding(0);
        this.addButton.Name = ResourceStrings.GetString(67152);
        this.addButton.Padding = new Padding(3);
        this.addButton.Size = new Size(55, 26);
        this.addButton.Text = ResourceStrings.GetString(67170);
        // editButton
        this.editButton.Enabled = false;
        this.editButton.Image = cylelin.ui.Properties.Resources.BitmapResource0032;
        this.editButton.ImageTransparentColor = Color.Magenta;
        this.editButton.Margin = new Padding(0);
        this.editButton.Name = ResourceStrings.GetString(81546);
        this.editButton.Padding = new Padding(3);
        this.editButton.Size = new Size(53, 26);
        this.editButton.Text = ResourceStrings.GetString(81406);
        // deleteButton
        this.deleteButton.Enabled = false;
        this.deleteButton.Image = cylelin.ui.Properties.Resources.BitmapResource190;
        this.deleteButton.ImageTransparentColor = Color.Magenta;
        this.deleteButton.Margin = new Padding(0);
        this.deleteButton.Name = ResourceStrings.GetString(74518);
        this.deleteButton.Padding = new Padding(3);
        this.deleteButton.Size = new Size(66, 26);
        this.deleteButton.Text = ResourceStrings.GetString(74272);
        // cancelButton
        this.cancelButton.Alignment = ToolStripItemAlignment.Right;
        this.cancelButton.Image = cylelin.ui.Properties.Resources.CancelButtonImage;
        this.cancelButton.ImageTransparentColor = Color.Magenta;
        this.cancelButton.Margin = new Padding(0);
        this.cancelButton.Name = ResourceStrings.GetString(76706);
        this.cancelButton.Padding = new Padding(3);
        this.cancelButton.Size = new Size(69, 26);
        this.cancelButton.Text = ResourceStrings.GetString(67298);
        // saveButton
        this.saveButton.Alignment = ToolStripItemAlignment.Right;
        this.saveButton.Image = cylelin.ui.Properties.Resources.SaveButtonImage;
        this.saveButton.ImageTransparentColor = Color.Magenta;
        this.saveButton.Margin = new Padding(0);
        this.saveButton.Name = ResourceStrings.GetString(67098);
        this.saveButton.Padding = new Padding(3);
        this.saveButton.Size = new Size(104, 26);
        this.saveButton.Text = ResourceStrings.GetString(128940);
        // moreDropDownButton
        this.moreDropDownButton.DropDownItems.AddRange(new ToolStripItem[] { this.newEntryMenuItem, this.moveToFolderMenuItem, this.toolStripSeparator1, this.moveUpMenuItem, this.moveDownMenuItem, this.toolStripSeparator2, this.importMenuItem, this.exportMenuItem });
        this.moreDropDownButton.Image = cylelin.ui.Properties.Resources.BitmapResource1012;
        this.moreDropDownButton.ImageTransparentColor = Color.Magenta;
        this.moreDropDownButton.Margin = new Padding(0);
        this.moreDropDownButton.Name = ResourceStrings.GetString(128965);
        this.moreDropDownButton.Padding = new Padding(3);
        this.moreDropDownButton.Size = new Size(76, 26);
        this.moreDropDownButton.Text = ResourceStrings.GetString(68202);
        // newEntryMenuItem
        this.newEntryMenuItem.Image = cylelin.ui.Properties.Resources.BitmapResource0592;
        this.newEntryMenuItem.ImageTransparentColor = Color.Magenta;
        this.newEntryMenuItem.Name = ResourceStrings.GetString(68035);
        this.newEntryMenuItem.ShortcutKeys = Keys.Control | Keys.N;
        this.newEntryMenuItem.Size = new Size(216, 22);
        this.newEntryMenuItem.Text = ResourceStrings.GetString(68084);
        // moveToFolderMenuItem
        this.moveToFolderMenuItem.Enabled = false;
        this.moveToFolderMenuItem.Image = cylelin.ui.Properties.Resources.BitmapResource1172;
        this.moveToFolderMenuItem.Name = ResourceStrings.GetString(71686);
        this.moveToFolderMenuItem.ShortcutKeys = Keys.Control | Keys.M;
        this.moveToFolderMenuItem.Size = new Size(216, 22);
        this.moveToFolderMenuItem.Text = ResourceStrings.GetString(71732);
        // toolStripSeparator1
        this.toolStripSeparator1.Name = ResourceStrings.GetString(71715);
        this.toolStripSeparator1.Padding = new Padding(0, 2, 0, 2);
        this.toolStripSeparator1.Size = new Size(213, 6);
        // moveUpMenuItem
        this.moveUpMenuItem.Enabled = false;
        this.moveUpMenuItem.Image = cylelin.ui.Properties.Resources.BitmapResource1252;
        this.moveUpMenuItem.Name = ResourceStrings.GetString(81861);
        this.moveUpMenuItem.ShortcutKeys = Keys.Control | Keys.Up;
        this.moveUpMenuItem.Size = new Size(216, 22);
        this.moveUpMenuItem.Text = ResourceStrings.GetString(81865);
        // moveDownMenuItem
        this.moveDownMenuItem.Enabled = false;
        this.moveDownMenuItem.Image = cylelin.ui.Properties.Resources.BitmapResource1092;
        this.moveDownMenuItem.Name = ResourceStrings.GetString(81687);
        this.moveDownMenuItem.ShortcutKeys = Keys.Control | Keys.Down;
        this.moveDownMenuItem.Size = new Size(216, 22);
        this.moveDownMenuItem.Text = ResourceStrings.GetString(127166);
        // toolStripSeparator2
        this.toolStripSeparator2.Name = ResourceStrings.GetString(127184);
        this.toolStripSeparator2.Padding = new Padding(0, 2, 0, 2);
        this.toolStripSeparator2.Size = new Size(213, 6);
        // importMenuItem
        this.importMenuItem.Image = cylelin.ui.Properties.Resources.Image127;
        this.importMenuItem.Name = ResourceStrings.GetString(127176);
        this.importMenuItem.ShortcutKeys = Keys.Control | Keys.I;
        this.importMenuItem.Size = new Size(216, 22);
        this.importMenuItem.Text = ResourceStrings.GetString(127004);
        // exportMenuItem
        this.exportMenuItem.Enabled = false;
        this.exportMenuItem.Image = cylelin.ui.Properties.Resources.BitmapResource0192;
        this.exportMenuItem.Name = ResourceStrings.GetString(81401);
        this.exportMenuItem.ShortcutKeys = Keys.Control | Keys.E;
        this.exportMenuItem.Size = new Size(216, 22);
        this.exportMenuItem.Text = ResourceStrings.GetString(74666);
        // form
        this.AutoScaleDimensions = new SizeF(96f, 96f);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.ClientSize = new Size(848, 671);
        this.Controls.Add(this.bottomToolStrip);
        this.Controls.Add(this.helpLinkLabel);
        this.Controls.Add(this.separatorLine);
        this.Controls.Add(this.titleLabel);
        this.Controls.Add(this.descriptionLabel);
        this.Controls.Add(this.logoPictureBox);
        this.Controls.Add(this.entryListView);
        this.Font = new Font(ResourceStrings.GetString(67532), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 204);
        this.Margin = new Padding(4);
        this.Name = ResourceStrings.GetString(66954);
        this.Padding = new Padding(7, 10, 7, 3);
        this.StartPosition = FormStartPosition.Manual;
        this.Text = ResourceStrings.GetString(66936);
        ((ISupportInitialize)this.logoPictureBox).EndInit();
        this.bottomToolStrip.ResumeLayout(false);
        this.bottomToolStrip.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    /// <summary>
    /// Returns null when no entry has the row's key; SelectedEntries then drops that row.
    /// </summary>
    private ConfigItem3 FindEntry(ObjectItem item)
    {
        return entries.FirstOrDefault(entry => entry.Title == item.ObjectKey);
    }

    /// <summary>
    /// Prefix match, so entries in all nested subfolders are included; a null key matches every
    /// entry.
    /// </summary>
    private IEnumerable<ConfigItem3> GetEntriesInFolder(PrefixItem folder)
    {
        return entries.Where(entry => (entry.Notes ?? string.Empty).StartsWith(folder.Key ?? string.Empty));
    }

    /// <summary>
    /// Treats null and empty as the same root folder on both sides.
    /// </summary>
    private bool IsInCurrentFolder(ConfigItem3 entry)
    {
        return (entry.Notes ?? string.Empty) == (currentFolder ?? string.Empty);
    }

    /// <summary>
    /// Casts to ObjectItem, so callers must pass entry rows only; ApplyListOrder filters by type
    /// first.
    /// </summary>
    private ConfigItem3 FindEntryForItem(ListViewItem item)
    {
        return entries.FirstOrDefault(entry => entry.Title == ((ObjectItem)item).ObjectKey);
    }

    /// <summary>
    /// Adds the chosen path as given, with no duplicate check, unlike CreateFolder.
    /// </summary>
    private void OnPathChosen(object sender, CaptionEventArgs e)
    {
        folders.Add(new TextValue() { Value = e.Caption });
    }

    /// <summary>
    /// Selection waits for Shown because the list is filled in the constructor, before the form is
    /// visible.
    /// </summary>
    private void OnShown(object sender, EventArgs e)
    {
        SelectCurrentEntry();
    }

    private void OnHelpLinkClick(object sender, EventArgs e)
    {
        ShowHelpTopic(Endpoints.ItemLinks.Base);
    }

    /// <summary>
    /// Enter opens the first selected row, as a double-click does.
    /// </summary>
    private void OnListKeyDown(object sender, KeyEventArgs e)
    {
        if (Keys.Return == e.KeyCode)
        {
            OpenItem(entryListView.SelectedItemArray.FirstOrDefault());
        }
    }

    private void OnListMouseDoubleClick(object sender, MouseEventArgs e)
    {
        OpenItem(entryListView.GetItemAt(e.X, e.Y));
    }

    private void OnListSelectedIndexChanged(object sender, EventArgs e)
    {
        UpdateCommandStates();
    }

    /// <summary>
    /// Starts a move drag with a marker string, unless the first selected row is the parent row.
    /// </summary>
    private void OnListItemDrag(object sender, ItemDragEventArgs e)
    {
        if (entryListView.SelectedItemArray.Any())
        {
            if (!(entryListView.SelectedItemArray.First() is ParentItem))
            {
                entryListView.DoDragDrop(ResourceStrings.GetString(128746), DragDropEffects.Move);
            }
        }
    }

    private void OnAddButtonClick(object sender, EventArgs e)
    {
        AddEntry();
    }

    private void OnEditButtonClick(object sender, EventArgs e)
    {
        EditSelected();
    }

    private void OnDeleteButtonClick(object sender, EventArgs e)
    {
        DeleteSelected();
    }

    private void OnNewEntryMenuItemClick(object sender, EventArgs e)
    {
        CreateFolder();
    }

    private void OnMoveToFolderMenuItemClick(object sender, EventArgs e)
    {
        MoveSelectedToFolder();
    }

    /// <summary>
    /// The rows are moved first, and ApplyListOrder then copies their new order into the entries
    /// list so a save keeps it.
    /// </summary>
    private void OnMoveUpMenuItemClick(object sender, EventArgs e)
    {
        entryListView.MoveSelectedUp();
        ApplyListOrder();
    }

    private void OnMoveDownMenuItemClick(object sender, EventArgs e)
    {
        entryListView.MoveSelectedDown();
        ApplyListOrder();
    }

    private void OnImportMenuItemClick(object sender, EventArgs e)
    {
        ImportFromFile();
    }

    private void OnExportMenuItemClick(object sender, EventArgs e)
    {
        ExportSelected();
    }

    /// <summary>
    /// Closes with OK only when both writes succeeded; after a failure the form stays open with the
    /// edits intact.
    /// </summary>
    private void OnSaveButtonClick(object sender, EventArgs e)
    {
        if (TrySave())
        {
            CloseWithResult(DialogResult.OK);
        }
    }

    /// <summary>
    /// Closes without calling TrySave, so nothing is written back to the store.
    /// </summary>
    private void OnCancelButtonClick(object sender, EventArgs e)
    {
        CloseWithResult(DialogResult.Cancel);
    }

    /// <summary>
    /// This handler and the ones after it forward a context-menu click to the matching toolbar
    /// button or menu item, so both paths run the same handler.
    /// </summary>
    private void OnAddContextItemClick(object sender, EventArgs e)
    {
        addButton.PerformClick();
    }

    private void OnEditContextItemClick(object sender, EventArgs e)
    {
        editButton.PerformClick();
    }

    private void OnDeleteContextItemClick(object sender, EventArgs e)
    {
        deleteButton.PerformClick();
    }

    private void OnNewFolderContextItemClick(object sender, EventArgs e)
    {
        newEntryMenuItem.PerformClick();
    }

    private void OnMoveContextItemClick(object sender, EventArgs e)
    {
        moveToFolderMenuItem.PerformClick();
    }

    private void OnMoveUpContextItemClick(object sender, EventArgs e)
    {
        moveUpMenuItem.PerformClick();
    }

    private void OnMoveDownContextItemClick(object sender, EventArgs e)
    {
        moveDownMenuItem.PerformClick();
    }

    private void OnImportContextItemClick(object sender, EventArgs e)
    {
        importMenuItem.PerformClick();
    }

    private void OnExportContextItemClick(object sender, EventArgs e)
    {
        exportMenuItem.PerformClick();
    }

    private void OnSaveContextItemClick(object sender, EventArgs e)
    {
        saveButton.PerformClick();
    }

    private void OnCancelContextItemClick(object sender, EventArgs e)
    {
        cancelButton.PerformClick();
    }
}
