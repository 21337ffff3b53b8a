/*
 * Shows the entries of one folder, loaded in the background, in a grouped list view with a cap of
 * 100000 rows, and offers toolbar and context-menu commands that act on the selected rows.
 * LoadFolder clears all state and dispatches a FeedScanJob. The job's callbacks are moved onto the
 * UI thread and dropped unless they come from currentJob. Each manifest it reports is added to the
 * list, filtered by the one active filter, and the totals and status line are recomputed. While
 * the message panel shows progress or an error, the list is disabled. Selection changes drive
 * UpdateCommands, and toggling a filter reloads the folder from scratch.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

internal sealed class SearchResultsForm : ToolStripTabPage
{
    /// <summary>
    /// Created by CreateList inside InitializeContent. Nearly every method reads rows, groups or
    /// the selection from it, so it must exist before ConfigureControls runs or any folder loads.
    /// </summary>
    private kx list;
    private ToolStripItem addObjectsButton;
    private ToolStripItem addVersionButton;
    private ToolStripItem checkCompatibilityButton;
    private ToolStripItem replicateButton;
    private ToolStripDropDownButton filterButton;
    private CheckBoxHost goToFolderCheckBox;
    private ToolStripMenuItem showBlobsItem;
    private ToolStripMenuItem showDirectoriesItem;
    private ToolStripMenuItem fewerItemsItem;
    private ToolStripMenuItem moreItemsItem;
    private ToolStripMenuItem changedItem;
    private ToolStripItem statusLabel;
    private ToolStripItem goToFolderItem;
    private ToolStripItem goToParentItem;
    private ToolStripItem refreshParentItem;
    private ToolStripItem openBlobItem;
    private ToolStripItem deleteItem;
    private ToolStripItem transferItem;
    private ToolStripItem copyPathItem;
    private ToolStripItem copyUrlItem;
    private ToolStripItem copySasUrlItem;
    private ToolStripItem exportItem;
    private ToolStripItem exportSeparator;
    private ToolStripItem goToExactFolderItem;
    /// <summary>
    /// Docked above the list by InitializeContent. Its close callback, OnMessageClosed, cancels the
    /// load in progress.
    /// </summary>
    private af messagePanel;
    /// <summary>
    /// The five injected tabs below are opened by context-menu handlers, each passing list.g and
    /// this form.
    /// </summary>
    private readonly TransferMonitorTab transferTab;
    private readonly ListTabPage listTab;
    private readonly FilesPage filesPage;
    private readonly ProfilePage profilePage;
    private readonly PreviewTab previewTab;

    /// <summary>
    /// The three totals are recomputed by ApplyFilter from the rows it leaves in place, and
    /// ClearContent resets them to zero.
    /// </summary>
    private long totalSize;
    private long folderCount;
    private long objectCount;
    /// <summary>
    /// Set once the row cap is hit or filtering throws; after that AddManifest ignores further
    /// manifests until ClearContent resets it.
    /// </summary>
    private bool truncated;
    /// <summary>
    /// Only callbacks whose sender is this exact job are handled; setting it to null or to a newer
    /// job silences older ones.
    /// </summary>
    private FeedScanJob currentJob;
    /// <summary>
    /// Thresholds for the "fewer" and "more" container filters, written through ref by PromptCount.
    /// </summary>
    private decimal minItems;
    private decimal maxItems;
    /// <summary>
    /// Inclusive range used by IsInDateRange, set only when the date dialog is confirmed.
    /// </summary>
    private DateTime startDate;
    private DateTime endDate;

    public SearchResultsForm(TabControl tabControl, TransferMonitorTab transferTab, ListTabPage listTab, FilesPage filesPage, ProfilePage profilePage, PreviewTab previewTab)
        : base(tabControl, "Versions")
    {
        this.transferTab = transferTab;
        this.listTab = listTab;
        this.filesPage = filesPage;
        this.profilePage = profilePage;
        this.previewTab = previewTab;
    }

    protected override void LoadContent(string path)
    {
        LoadFolder(path, null);
    }

    protected override void LoadItem(string path, Cookie item)
    {
        LoadFolder(path, item);
    }

    /// <summary>
    /// ClearContent runs first so stale rows, totals and the truncation flag don't leak into the
    /// new load. The item's name, when an item is given, is passed to the job.
    /// </summary>
    private void LoadFolder(string path, Cookie item)
    {
        ClearContent();

        var job = new FeedScanJob(path, item?.Name, null)
        {
            ItemProcessed = OnItemProcessed,
            Completed = OnJobCompleted
        };

        // Only in verbose mode are the job's MaxActive and MaxDeleted limits set, both from the
        // TimeoutMs setting.
        if (AppSettings.Instance.Verbose.Enabled)
        {
            job.MaxActive = AppSettings.Instance.TimeoutMs.LongValue;
            job.MaxDeleted = AppSettings.Instance.TimeoutMs.LongValue;
        }

        // Recorded before Dispatch so that every callback from this job passes the identity check
        // in OnItemProcessed and OnJobCompleted.
        currentJob = job;

        Loader.Dispatch(job);
        // A non-empty name shows the message panel, which disables the list until the job
        // completes or the message is closed.
        ShowMessage(job.DisplayName);
    }

    /// <summary>
    /// Can be raised off the UI thread. It then re-posts itself with BeginInvoke and returns, so
    /// the list is touched only on the UI thread.
    /// </summary>
    private void OnItemProcessed(object sender, ManifestEventArgs e)
    {
        if (InvokeRequired)
        {
            BeginInvoke(new Action(() => OnItemProcessed(sender, e)));

            return;
        }

        // A job replaced by a later LoadFolder, or cleared by ClearContent or OnMessageClosed, may
        // still report; its manifests are discarded here.
        if (!ReferenceEquals(sender, currentJob))
        {
            return;
        }

        var job = (FeedScanJob)sender;

        ShowMessage(job.DisplayName);
        AddManifest(e.Manifest);
    }

    /// <summary>
    /// Marshals to the UI thread the same way as OnItemProcessed and ignores jobs that are no
    /// longer current.
    /// </summary>
    private void OnJobCompleted(object sender, EventArgs e)
    {
        if (InvokeRequired)
        {
            BeginInvoke(new Action(() => OnJobCompleted(sender, e)));

            return;
        }

        if (!ReferenceEquals(sender, currentJob))
        {
            return;
        }

        var job = (FeedScanJob)sender;

        // Cleared first so that any callback still queued from this job is ignored afterwards.
        currentJob = null;

        // On failure the panel stays up showing the error, so the list stays disabled. On success
        // the panel hides, which re-enables the list and recomputes the commands.
        if (job.IsFailed)
        {
            ShowMessage($"Loading folder failed. {job.ErrorSummary}", true);
        }
        else
        {
            ShowMessage(null);
        }
    }

    /// <summary>
    /// Nothing is added after truncation, even if manifests are still queued.
    /// </summary>
    private void AddManifest(Manifest manifest)
    {
        if (manifest == null || truncated)
        {
            return;
        }

        // Starts from the rows already in the list and grows by each call's return value.
        var count = list.if_;

        foreach (var pair in manifest.GroupedItems)
        {
            if (pair.Value == null || pair.Value.Count == 0)
            {
                continue;
            }

            // The second argument is the room left under the 100000 cap; for example, with 99950
            // rows already loaded it is 50. The return value is treated as the number of rows
            // added.
            var added = list.b(pair.Value, 100000 - count);

            // A zero return means no more rows fit. Loading stops for good: the flag is set, the
            // loader is shut down and the count reached so far is logged.
            if (added == 0)
            {
                truncated = true;
                Loader.Shutdown();
                Logger.LogWarning(string.Format("Too many objects to display. Only {0} objects were loaded.", count));
                break;
            }

            count += added;
        }

        // An InvalidOperationException while filtering is handled like the cap being reached:
        // loading stops and the status line gets the truncation note.
        try
        {
            ApplyFilter();
        }
        catch (InvalidOperationException ex)
        {
            truncated = true;
            Loader.Shutdown();
            Logger.LogWarning(string.Format("Loading objects failed. {0}", ex));
        }

        UpdateStatus();
    }

    /// <summary>
    /// Expects a non-empty group, because it reads group[0]; AddManifest skips empty groups. Each
    /// checked filter can only reject, and ToggleFilter keeps at most one checked. Example: with
    /// minItems 3 and the "fewer" filter on, groups of 1 or 2 entries pass and groups of 3 or more
    /// are hidden.
    /// </summary>
    private bool MatchesFilter(FeedEntry[] group)
    {
        // "Show blobs" keeps only groups whose first entry is marked deleted.
        if (showBlobsItem.Checked)
        {
            if (!group[0].IsDeleted)
            {
                return false;
            }
        }

        // "Show directories" keeps only groups with at least two entries.
        if (showDirectoriesItem.Checked)
        {
            if (group.Length < 2)
            {
                return false;
            }
        }

        if (fewerItemsItem.Checked)
        {
            if (group.Length >= minItems)
            {
                return false;
            }
        }

        if (moreItemsItem.Checked)
        {
            if (group.Length <= maxItems)
            {
                return false;
            }
        }

        // The date filter keeps a group if any one of its entries falls inside the range.
        if (changedItem.Checked)
        {
            return group.Any(IsInDateRange);
        }

        return true;
    }

    /// <summary>
    /// Passes the checkbox state and the predicate to list.c, then recomputes the totals from
    /// list.ig_.
    /// </summary>
    private void ApplyFilter()
    {
        list.c(goToFolderCheckBox.Checked, MatchesFilter);

        // This query is deferred, so the sum and the two counts below each enumerate list.ig_
        // again. Each row's Tag is cast to FeedEntry.
        var entries = list.ig_.Select(item => (FeedEntry)item.Tag);

        totalSize = entries.Sum(entry => entry.Size);
        // Entries not marked deleted are counted as folders and deleted ones as objects, and the
        // two counts always add up to the number of rows.
        folderCount = entries.Count(entry => !entry.IsDeleted);
        objectCount = entries.Count(entry => entry.IsDeleted);
    }

    private void UpdateStatus()
    {
        // Example without truncation: 2 folders, 5 objects and 2048 bytes give "Folders: 2,
        // Objects: 5, size: " followed by the formatted byte size. Once truncated is set, the
        // fixed note is appended after it.
        var suffix = truncated ? string.Format(" See log file for details. Some objects may not be displayed. Sorting is disabled, but you can still filter objects.", list.Items.Count) : string.Empty;

        statusLabel.Text = $"Folders: {folderCount}, Objects: {objectCount}, size: {ByteSizeFormatter.FormatBytes(totalSize)}{suffix}";
    }

    /// <summary>
    /// Without a license, only a single selected row is allowed. The chosen folder is saved back to
    /// the ProxyUser setting and becomes the next dialog's starting directory.
    /// </summary>
    private void CheckCompatibility()
    {
        if (!AppState.IsLicensed)
        {
            if (list.SelectedItems.Count > 1)
            {
                UpgradePrompt.Show("Not possible with multiple items", "To check general file format compatibility, open only one file at a time.");
                
                return;
            }
        }

        var dialog = new FileDialogWrapper
        {
            InitialDirectory = AppSettings.Instance.ProxyUser.Text
        };

        if (!dialog.ShowDialog(Handle))
        {
            return;
        }

        AppSettings.Instance.ProxyUser.Text = dialog.FileNames[0];

        // Deferred query: it is evaluated again by each Count() and by the loop, and it keeps only
        // entries whose Cookie is not a folder.
        var entries = list.ik_.Where(entry => !new Cookie(entry.Identifier).IsFolder);

        Logger.LogInfo($"About to check {entries.Count()} files for general compatibility with {dialog.FileNames[0]}");

        // The resolver is shared by all jobs created below. Its RefCount equals the job count, and
        // its Released callback refreshes the item list.
        var resolver = new DelegatingResolver
        {
            Persistent = true,

            RefCount = entries.Count(),
            Released = (sender, e) => ItemListController.Refresh()
        };

        foreach (var entry in entries)
        {
            // Hidden entries keep their identifier as it is. Others get their modified time
            // inserted before the extension, so "a/b.txt" becomes "a/b.<yyyyMMddHHmmss>.txt" under
            // the chosen folder.
            var name = entry.IsHidden ? entry.Identifier : LongPathFile.Combine(LongPathFile.GetDirectoryName(entry.Identifier), $"{LongPathFile.GetFileNameWithoutExtension(entry.Identifier)}.{entry.Modified:yyyyMMddHHmmss}{LongPathFile.GetExtension(entry.Identifier)}");

            JobDispatcher.CreateJob(SessionState.Path, new Cookie(entry), LongPathFile.Combine(dialog.FileNames[0], name), resolver, null, null, null);
        }

        ItemListController.Refresh();
    }

    /// <summary>
    /// Blocked without a license. One PlainTransferJob is made per entry in list.ik_, with
    /// SessionState.Path as both source and target path and the entry's identifier as the target
    /// name.
    /// </summary>
    private void Replicate()
    {
        if (!AppState.IsLicensed)
        {
            UpgradePrompt.Show("Not available with Emulator", "You cannot replicate storage objects when this application is running with Storage Emulator.");

            return;
        }

        // All jobs share this checker as their Connection, and its RefCount is set to the number
        // of jobs. Its Released callback refreshes the view.
        var checker = new RuleChecker
        {
            Persistent = true,
            RefCount = list.ik_.Count(),
            Released = (sender, e) => Refresher.Refresh()
        };

        HookRegistry.HookFour.DispatchRange(list.ik_.Select(entry => new PlainTransferJob(SessionState.Path, new Cookie(entry), SessionState.Path, entry.Identifier)
        {
            Connection = checker
        }).ToArray(), true);
    }

    /// <summary>
    /// Blocked without a license. The dialog receives list.h, and nothing happens unless it closes
    /// with OK.
    /// </summary>
    private void RestoreVersions()
    {
        if (!AppState.IsLicensed)
        {
            UpgradePrompt.Show("Not available with Emulator", "You cannot restore storage objects to versions when this application is running with Storage Emulator.");

            return;
        }

        using (var dialog = new StorageReportForm(SessionState.Path, list.h))
        {
            if (DialogResult.OK != dialog.ShowDialog())
            {
                return;
            }

            // Only an EntryCount of exactly 1 counts as success; any other value picks the
            // "Stopped with errors" wording.
            var succeeded = dialog.EntryCount == 1;

            var result = succeeded ? "Succeeded" : "Stopped with errors";
            var prefix = succeeded ? "The" : "However, some";

            MessageBox.Show($"{result}. {prefix} restore jobs might still be running. Check the App View Name Current Job column for status.", Messages.ServiceUrl, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }

    /// <summary>
    /// The mapping runs from the current session's key/value pair to the location picked in the
    /// dialog. ProcessItem is called with it for each item of list.h; cancelling the dialog does
    /// nothing.
    /// </summary>
    private void MoveItems()
    {
        using (var dialog = new BrowserForm2((NameValueEntry)null, true))
        {
            if (DialogResult.OK != dialog.ShowDialog())
            {
                return;
            }

            var mapping = new PathMapping(SessionState.Info.Key, SessionState.Info.Value, dialog.SelectedLocation.Key, dialog.SelectedLocation.Value, false);

            CommonExtensions.ForEach(list.h, item => EventDispatcher.ProcessItem(item, mapping, null, null));
        }
    }

    /// <summary>
    /// Without a license, only one entry may be exported. The user must confirm with Yes before any
    /// job is dispatched.
    /// </summary>
    private void ExportSasUrls()
    {
        var entries = list.ij_;

        if (!AppState.IsLicensed)
        {
            if (entries.Count() > 1)
            {
                UpgradePrompt.Show("Select a single item", "SAS URLs can only be exported at file level. Please select only one file for which you want to export a SAS URL.");

                return;
            }
        }

        var question = $"About to export {entries.Count()} SAS URLs into a TSV, XML, JSON or Base64 file. Continue?";

        if (DialogResult.Yes != MessageBox.Show(question, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation))
        {
            return;
        }

        SplitBatches(entries, out var batches, out var singles);

        // The counter's RefCount covers both kinds of job; each StringCatalog and each ItemTask
        // gets it as its Connection.
        var counter = new PersistentRefCounter()
        {
            RefCount = batches.Count() + singles.Count(),
            Released = (sender, e) => Refresher.Refresh()
        };

        HookRegistry.HookFour.DispatchRange(batches.Select(batch => new StringCatalog(SessionState.Path, batch.ToArray())
        {
            Connection = counter
        }).ToArray(), true);

        HookRegistry.HookFour.DispatchRange(singles.Select(entry => new ItemTask(SessionState.Path, new Cookie(entry.Identifier, entry.Title))
        {
            Connection = counter
        }).ToArray(), true);
    }

    /// <summary>
    /// By default every entry goes to singles and there are no batches. With one entry, or when
    /// EntryStore.Current.isNullable is false, it returns that default. Otherwise entries are cut
    /// into chunks of 1000. Chunks of two or more become batches, and chunks of one are moved to
    /// singles. Example: 2001 entries give two batches of 1000 and one single.
    /// </summary>
    private static void SplitBatches(FeedEntry[] entries, out IEnumerable<IEnumerable<FeedEntry>> batches, out FeedEntry[] singles)
    {
        batches = new FeedEntry[0][];

        singles = entries;

        if (1 == entries.Length)
        {
            return;
        }

        if (!EntryStore.Current.isNullable)
        {
            return;
        }

        // Deferred: callers enumerate this again each time, both in Count() and in Select.
        batches = CommonExtensions.Batch(entries, 1000).Where(batch => batch.Count() > 1);
        singles = CommonExtensions.Batch(entries, 1000).Where(batch => batch.Count() == 1).Select(batch => batch.ToArray()).ToArray().SelectMany(batch => batch).ToArray();
    }

    /// <summary>
    /// Cells are taken in the columns' display order, not their creation order. A column is skipped
    /// for a row that has no subitem at its index. Only selected rows are copied.
    /// </summary>
    private void CopyAllToClipboard()
    {
        var columns = list.ColumnHeaders.OrderBy(column => column.DisplayIndex).ToArray();

        ClipboardHelper.CopyText(string.Join("\t", list.SelectedItemArray.Select(row => string.Join("\t", columns.Where(column => column.Index < row.SubItems.Count).Select(column => row.SubItems[column.Index].Text)))));
    }

    /// <summary>
    /// WinForms docks controls in reverse order of adding, so the bottom toolbar and top panel,
    /// added later, claim their edges before the Fill list takes what remains.
    /// </summary>
    protected override void InitializeContent()
    {
        Controls.Add(list = CreateList());
        Controls.Add(messagePanel = new af
        {
            Dock = DockStyle.Top,
            e = OnMessageClosed
        });
        // Assigns the base class's toolStrip field.
        Controls.Add(toolStrip = CreateToolbar());
        list.a();
        ResizeColumns();
    }

    /// <summary>
    /// Rescales each toolbar icon to a 16-pixel base for the given dpi. The filter button uses the
    /// B image set while any filter is checked and the A set otherwise, matching ToggleFilter.
    /// </summary>
    protected override void ApplyDpiScaling(int dpi)
    {
        base.ApplyDpiScaling(dpi);

        DpiScaling.ScaleToolStripItemImage(addObjectsButton, 16, dpi, ThemeImages.ListIconsOrShared);
        DpiScaling.ScaleToolStripItemImage(addVersionButton, 16, dpi, ImageArrayCatalog.ImageArray43);
        list.SmallImageList = IconCache.GetImageList(dpi);
        DpiScaling.ScaleToolStripItemImage(replicateButton, 16, dpi, ImageArrayCatalog.ImageArray25);
        DpiScaling.ScaleToolStripItemImage(checkCompatibilityButton, 16, dpi, ImageArrayCatalog.ImageArray17);
        DpiScaling.ScaleToolStripItemImage(filterButton, 16, dpi, filterButton.DropDownItems.Cast<ToolStripMenuItem>().Any(item => item.Checked) ? ImageSets3.FrameSetBImages : ImageSets3.FrameSetAImages);

        DpiScaling.ScaleToolStripItems(filterButton.DropDown, 16, dpi);
        DpiScaling.ScaleToolStripItems(list.ContextMenuStrip, 16, dpi);
    }

    /// <summary>
    /// Reapplies scaling with the dpi this control currently has.
    /// </summary>
    public void RefreshDpi()
    {
        ApplyDpiScaling(ControlDpi.Of(this));
    }

    /// <summary>
    /// Seven columns with fixed starting widths. ResizeColumns overwrites those widths from ratios
    /// once the list has a size. Sorting starts off.
    /// </summary>
    private kx CreateList()
    {
        return new kx
        {
            SmallImageList = IconCache.GetImageList(ControlDpi.Of(this)),
            HideSelection = false,
            View = View.Details,
            UseCompatibleStateImageBehavior = false,
            ShowItemToolTips = true,
            FullRowSelect = true,
            Dock = DockStyle.Fill,
            GridLines = true,
            ContextMenuStrip = CreateContextMenu(),
            AutoArrange = false,
            ColumnHeaders = new[]
            {
                new ColumnHeader { Text = "Name", Name = "Name", Width = 200 },
                new ColumnHeader { Text = "Last Modified (UTC+0)", Name = "Last Modified", Width = 200 },
                new ColumnHeader { Text = "Detected MIME Type", Name = "Content-Type", Width = 200 },
                new ColumnHeader { Text = "Detected Encoding", Name = "Content-Encoding", Width = 200 },
                new ColumnHeader { Text = "Unencrypted Content Length", Name = "Content-Length", Width = 200 },
                new ColumnHeader { Text = "Detected Language", Name = "Content-Language", Width = 200 },
                new ColumnHeader { Text = "Unencrypted Content MD5 Hash", Name = "Content-MD5", Width = 100 },
            },
            Sorting = SortOrder.None,
        };
    }

    /// <summary>
    /// Only Replicate and Filter start enabled; the other buttons wait for UpdateCommands to enable
    /// them on a selection.
    /// </summary>
    private ButtonBar CreateToolbar()
    {
        return new ButtonBar
        {
            Padding = new Padding(0, 2, 0, 2),

            ImageScalingSize = new Size(32, 32),
            Font = new Font("Segoe UI", 9.75f),
            Dock = DockStyle.Bottom,

            Renderer = new BorderlessToolStripRenderer
            {
                RoundedEdges = false
            },

            GripStyle = ToolStripGripStyle.Hidden,

            a = new ToolStripItem[]
            {
                addObjectsButton = new ToolButton
                {
                    Text = "Add objects",
                    ToolTipText = "Add another container or blob",
                    Enabled = false,
                    Image = ThemeImages.ListIconsOrShared[0],
                    ImageScaling = ToolStripItemImageScaling.None,
                    Padding = new Padding(4),
                    Margin = new Padding(0, 1, 3, 0),

                    a = OnAddObjectsClick
                },
                addVersionButton = new ToolButton
                {
                    Text = "Add history version",
                    ToolTipText = "Explicitly add another history version to a blob",
                    Enabled = false,
                    Image = ImageArrayCatalog.ImageArray43[0],
                    ImageScaling = ToolStripItemImageScaling.None,
                    Padding = new Padding(4),
                    Margin = new Padding(1, 1, 3, 0),

                    a = OnAddVersionClick
                },
                checkCompatibilityButton = new ToolButton
                {
                    Text = "Check file compatibility",
                    ToolTipText = "Upload a copy of the file, then check its upload result",
                    Enabled = false,
                    Image = ImageArrayCatalog.ImageArray17[0],
                    ImageScaling = ToolStripItemImageScaling.None,
                    Padding = new Padding(4),
                    Margin = new Padding(1, 1, 3, 0),

                    a = OnCheckCompatibilityClick
                },
                replicateButton = new ToolButton
                {
                    Text = "Replicate",
                    ToolTipText = "Copy storage objects to multiple locations",
                    Enabled = true,
                    Image = ImageArrayCatalog.ImageArray25[0],
                    ImageScaling = ToolStripItemImageScaling.None,
                    Padding = new Padding(4),
                    Margin = new Padding(1, 1, 3, 0),

                    a = OnReplicateClick
                },
                filterButton = new ToolStripDropDownButton
                {
                    Text = "Filter",
                    ToolTipText = "Filter items that are shown in the list",
                    Alignment = ToolStripItemAlignment.Right,
                    Enabled = true,
                    Image = ImageSets3.FrameSetAImages[0],
                    ImageScaling = ToolStripItemImageScaling.None,
                    Padding = new Padding(4),
                    Margin = new Padding(1, 1, 0, 0),

                    DropDown = new ContextMenu
                    {
                        ImageScalingSize = new Size(16, 16),

                        MenuItems = new ToolStripItem[]
                        {
                        showBlobsItem = new AppMenuItem
                        {
                            Text = "Show blobs",
                            ImagesProvider = () => ImageSets3.FrameSetCImages,
                            ClickHandler = OnShowBlobsClick
                        },
                        showDirectoriesItem = new AppMenuItem
                        {
                            Text = "Show directories",
                            ImagesProvider = () => ImageSets3.FrameSetDImages,
                            ClickHandler = OnShowDirectoriesClick
                        },
                        fewerItemsItem = new AppMenuItem
                        {
                            Text = "Show containers",
                            ImagesProvider = () => ImageSets3.FrameSetEImages,
                            ClickHandler = OnFewerItemsClick,
                            Tag = "Show containers with fewer items than"
                        },
                        moreItemsItem = new AppMenuItem
                        {
                            Text = "Show containers",
                            ImagesProvider = () => ImageSets3.FrameSetFImages,
                            ClickHandler = OnMoreItemsClick,
                            Tag = "Show containers with more items than"
                        },
                        changedItem = new AppMenuItem
                        {
                            Text = "Show only what has changed",
                            ImagesProvider = () => ImageSets3.FrameSetGImages,
                            Tag = "Show only items that have changed between",
                            ClickHandler = OnChangedClick
                        }
                        }
                    }
                },
                goToFolderCheckBox = new CheckBoxHost
                {
                    Text = "Go to folder",
                    Alignment = ToolStripItemAlignment.Right,
                    Margin = new Padding(8, 7, 8, 0),
                    Checked = AppSettings.Instance.CheckUpdates.Enabled
                },
                statusLabel = new ToolStripLabel
                {
                    Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 204),
                    ForeColor = SystemColors.ControlDarkDark
                }
            }
        };
    }

    /// <summary>
    /// Most entries start disabled, and "Refresh parent folder" also starts hidden; UpdateCommands
    /// sets both states on every selection change. Each time the menu opens, OnContextMenuOpening
    /// refreshes the export entry's visibility.
    /// </summary>
    private ContextMenuStrip CreateContextMenu()
    {
        return new ContextMenu
        {
            MenuItems = new ToolStripItem[]
            {
                goToFolderItem = new AppMenuItem
                {
                    Text = "Go to folder",
                    ImagesProvider = () => ThemeImages.ListIconsOrShared,
                    Enabled = false,
                    ClickHandler = OnGoToFolderClick
                },
                goToParentItem = new AppMenuItem
                {
                    Text = "Go to parent folder",
                    ImagesProvider = () => ImageArrayCatalog.ImageArray43,
                    Enabled = false,
                    ClickHandler = OnGoToParentClick
                },
                refreshParentItem = new AppMenuItem
                {
                    Text = "Refresh parent folder",
                    ImagesProvider = () => AltImageSets.PrimaryIcons,
                    Enabled = false,
                    Visible = false,
                    ClickHandler = OnRefreshParentClick
                },
                openBlobItem = new AppMenuItem
                {
                    Text = "Open selected blob",
                    ImagesProvider = () => ThemeImages.CursorIcons,
                    Enabled = false,
                    ClickHandler = OnOpenBlobClick
                },
                deleteItem = new AppMenuItem
                {
                    Text = "Delete selected",
                    ImagesProvider = () => ImageArrayCatalog.ImageArray17,
                    Enabled = false,
                    ShortcutKeys = Keys.Delete,
                    ClickHandler = OnDeleteClick
                },
                new ToolStripSeparator(),
                transferItem = new AppMenuItem
                {
                    Text = "Transfer with AzCopy",
                    ImagesProvider = () => ImageArrayCatalog.ImageArray16,
                    Enabled = false,
                    ClickHandler = OnTransferClick
                },
                copyPathItem = new AppMenuItem
                {
                    Text = "Copy path to clipboard",
                    ImagesProvider = () => ImageSets2.FirstImages,
                    Enabled = false,
                    ClickHandler = OnCopyPathClick
                },
                copyUrlItem = new AppMenuItem
                {
                    Text = "Copy URL to clipboard",
                    ImagesProvider = () => ButtonIconSets.FirstIcons,
                    Enabled = false,
                    ClickHandler = OnCopyUrlClick
                },
                copySasUrlItem = new AppMenuItem
                {
                    Text = "Copy SAS URL to clipboard",
                    ImagesProvider = () => ImageArrayCatalog.ImageArray39,
                    Enabled = false,
                    ClickHandler = OnCopySasUrlClick
                },
                new ToolStripSeparator(),
                exportItem = ExportMenu,
                exportSeparator = new ToolStripSeparator(),
                new AppMenuItem
                {
                    Text = "Select all",
                    ImagesProvider = () => ImageArrayCatalog.ImageArray24,
                    Enabled = true,
                    ShortcutKeys = Keys.A | Keys.Shift | Keys.Control,
                    ClickHandler = OnSelectAllClick
                },
                new AppMenuItem
                {
                    Text = "Select none",
                    ImagesProvider = () => ImageArrayCatalog.ImageArray24,
                    Enabled = true,
                    ClickHandler = OnSelectNoneClick
                },
                new AppMenuItem
                {
                    Text = "Invert selection",
                    ImagesProvider = () => ImageArrayCatalog.ImageArray24,
                    Enabled = true,
                    ShortcutKeys = Keys.N | Keys.Shift | Keys.Control,
                    ClickHandler = OnInvertSelectionClick
                },
                new AppMenuItem
                {
                    Text = "Select all downloaded",
                    ImagesProvider = () => ImageArrayCatalog.ImageArray24,
                    Enabled = true,
                    ShortcutKeys = Keys.D | Keys.Shift | Keys.Control,
                    ClickHandler = OnSelectDownloadedClick
                },
                new AppMenuItem
                {
                    Text = "Select all changed",
                    ImagesProvider = () => ImageArrayCatalog.ImageArray23,
                    Enabled = true,
                    ShortcutKeys = Keys.A | Keys.Control,
                    ClickHandler = OnSelectChangedClick
                },
                new ToolStripSeparator(),
                new AppMenuItem
                {
                    Text = "Copy all items to clipboard",
                    ImagesProvider = () => ImageArrayCatalog.ImageArray01,
                    Enabled = true,
                    ShortcutKeys = Keys.C | Keys.Control,
                    ClickHandler = OnCopyAllClick
                },
                new ToolStripSeparator(),
                new AppMenuItem
                {
                    Text = "Refresh selected parents",
                    ImagesProvider = () => ImageArrayCatalog.ImageArray25,
                    Enabled = true,
                    ShortcutKeys = Keys.F5,
                    ClickHandler = OnRefreshParentsClick
                },
                new ToolStripSeparator(),
                goToExactFolderItem = new AppMenuItem
                {
                    Text = "Go to exact folder",
                    ImagesProvider = () => ImageArrayCatalog.ImageArray38,
                    Enabled = false,
                    ShortcutKeys = Keys.P | Keys.Control,
                    ClickHandler = OnGoToExactFolderClick
                }
            },
            OpeningHandler = OnContextMenuOpening
        };
    }

    /// <summary>
    /// Builds a new menu tree on every read. In this class it is read once, inside
    /// CreateContextMenu, and the result is kept in exportItem.
    /// </summary>
    private AppMenuItem ExportMenu
    {
        get
        {
            return new AppMenuItem
            {
                Enabled = false,
                ImagesProvider = () => ResourceImages.NavigationIcons,
                Text = "Export copies to storage account",

                SubItems = new ToolStripItem[]
                {
                    new AppMenuItem
                    {
                        Text = "Export storage location paths",
                        ImagesProvider = () => ResourceImages.StatusIcons,
                        ClickHandler = OnExportPathsClick
                    },
                    new AppMenuItem
                    {
                        Text = "Export shareable URLs",
                        ImagesProvider = () => ResourceImages.FolderIcons,

                        SubItems = new ToolStripItem[]
                        {
                            new AppMenuItem
                            {
                                Text = "Create SAS links with limited access",
                                ImagesProvider = () => ResourceImages.FileIcons,
                                ClickHandler = OnLimitedSasClick
                            },
                            new AppMenuItem
                            {
                                Text = "Create SAS links with full access",
                                ImagesProvider = () => ResourceImages.ActionIcons,
                                ClickHandler = OnFullSasClick
                            }
                        }
                    },
                },
            };
        }
    }

    /// <summary>
    /// Wires the list's resize and selection events and the checkbox's change callback; the fields
    /// must already exist when this runs.
    /// </summary>
    protected override void ConfigureControls()
    {
        list.SizeChanged += OnListSizeChanged;

        list.SelectedIndexChanged += OnSelectionChanged;

        goToFolderCheckBox.CheckedChangedCallback += OnCheckBoxChanged;
    }

    /// <summary>
    /// Clearing currentJob before shutting down the loader means any callback still queued is
    /// ignored. Resetting truncated lets the next load accept manifests again.
    /// </summary>
    protected override void ClearContent()
    {
        totalSize = 0;
        list.d();
        currentJob = null;
        Loader.Shutdown();
        folderCount = 0;
        objectCount = 0;
        statusLabel.Text = null;
        truncated = false;
    }

    /// <summary>
    /// Toggles the list's child controls. The message panel is shown exactly when content is
    /// disabled, and commands are recomputed only when enabling.
    /// </summary>
    protected override void SetEnabledState(bool enabled)
    {
        CommonExtensions.ForEach(list.Controls.Cast<Control>(), control => control.Enabled = enabled);

        if (enabled)
        {
            UpdateCommands();
        }

        messagePanel.Visible = !enabled;
    }

    protected override void OnBeforeRefresh()
    {
        // Replicate stays enabled when nothing is selected or the session doesn't report multiple.
        replicateButton.Enabled = IsSelectionEmpty || !SessionState.HasMultiple;
    }

    /// <summary>
    /// Seven ratios apply when the checkbox is on and eight when it is off. The list has seven
    /// columns, so the eighth ratio goes unused, and any column beyond the ratios would get 20.
    /// Example: a client width of 1000 with the box on gives 250, 150, 200, 100, 100, 100 and 70.
    /// </summary>
    private void ResizeColumns()
    {
        var ratios = goToFolderCheckBox.Checked ? new double[] { 0.25, 0.15, 0.20, 0.10, 0.10, 0.10, 0.07 } : new double[] { 0.25, 0.14, 0.16, 0.08, 0.09, 0.06, 0.07, 0.12 };

        var widths = ratios.Select(ColumnWidth).GetEnumerator();

        foreach (var column in list.ColumnHeaders)
        {
            column.Width = widths.MoveNext() ? widths.Current : 20;
        }
    }

    /// <summary>
    /// Visibility comes from the setting stored for the current entry store and path, and it is
    /// created if missing.
    /// </summary>
    private void UpdateExportVisibility()
    {
        var visible = SettingsStore.Instance.GetOrAdd(EntryStore.Current, SessionState.Path).IsEnabled;

        exportSeparator.Visible = visible;
        exportItem.Visible = visible;
    }

    /// <summary>
    /// Starts from an empty selection. In each group, every entry not marked deleted is set to
    /// !select, and then the newest of them is set to select. Ties keep the earlier row, and
    /// deleted entries are left unselected. Example: versions at t1 &lt; t2 &lt; t3 give only t3
    /// selected for true, and t1 and t2 for false.
    /// </summary>
    private void SelectLatest(bool select)
    {
        list.BeginUpdate();

        if (list.HasSelection)
        {
            list.SelectedItems.Clear();
        }

        foreach (var group in list.ih_)
        {
            ListViewItem latest = null;

            foreach (var item in group)
            {
                // Hard cast: every row in a group must carry a FeedEntry tag.
                var entry = (FeedEntry)item.Tag;

                if (entry.IsDeleted)
                {
                    continue;
                }

                if (latest == null)
                {
                    latest = item;
                }

                item.Selected = !select;

                if (entry.Modified <= ((FeedEntry)latest.Tag).Modified)
                {
                    continue;
                }

                latest = item;
            }

            if (latest != null)
            {
                latest.Selected = select;
            }
        }

        list.EndUpdate();
    }

    /// <summary>
    /// After clearing the selection, picks in each group the deleted entry with the latest
    /// Modified. Ties keep the first one, and groups without deleted entries get no selection. Rows
    /// whose Tag is not a FeedEntry are skipped.
    /// </summary>
    private void SelectNewestDeleted()
    {
        list.BeginUpdate();

        if (list.HasSelection)
        {
            list.SelectedItems.Clear();
        }

        foreach (var group in list.ih_)
        {
            FeedEntry newest = null;
            ListViewItem newestItem = null;

            foreach (var item in group)
            {
                var entry = item.Tag as FeedEntry;

                if (entry is null || !entry.IsDeleted)
                {
                    continue;
                }

                if (newest != null && entry.Modified <= newest.Modified)
                {
                    continue;
                }

                newest = entry;
                newestItem = item;
            }

            if (newestItem != null)
            {
                newestItem.Selected = true;
            }
        }

        list.EndUpdate();
    }

    /// <summary>
    /// Sets each row's selection directly, so the result is exactly the deleted entries and nothing
    /// else.
    /// </summary>
    private void SelectDeleted()
    {
        list.BeginUpdate();

        foreach (ListViewItem item in list.Items)
        {
            item.Selected = item.Tag is FeedEntry entry && entry.IsDeleted;
        }

        list.EndUpdate();
    }

    private void SelectAll()
    {
        list.BeginUpdate();

        foreach (ListViewItem item in list.Items)
        {
            item.Selected = true;
        }

        list.EndUpdate();
    }

    /// <summary>
    /// A null or empty message hides the panel and re-enables content. Any other text shows it and
    /// disables content, with isError passed to the panel.
    /// </summary>
    private void ShowMessage(string message, bool isError = false)
    {
        var visible = !String.IsNullOrEmpty(message);

        messagePanel.Visible = visible;
        messagePanel.b(message, isError);
        SetEnabledState(!visible);
    }

    /// <summary>
    /// With no selection, every selection command is disabled. Otherwise the basic commands are
    /// enabled first, and the rest depend on what is selected.
    /// </summary>
    private void UpdateCommands()
    {
        if (!list.HasSelection)
        {
            checkCompatibilityButton.Enabled = false;
            deleteItem.Enabled = false;
            addObjectsButton.Enabled = false;
            goToFolderItem.Enabled = false;
            exportItem.Enabled = false;
            refreshParentItem.Enabled = false;
            checkCompatibilityButton.Enabled = false;
            copyPathItem.Enabled = false;
            transferItem.Enabled = false;
            openBlobItem.Enabled = false;
            goToParentItem.Enabled = false;
            copyUrlItem.Enabled = false;
            goToExactFolderItem.Enabled = false;
            copySasUrlItem.Enabled = false;
            addVersionButton.Enabled = false;

            return;
        }

        checkCompatibilityButton.Enabled = true;
        deleteItem.Enabled = true;
        addObjectsButton.Enabled = true;
        goToFolderItem.Enabled = true;
        exportItem.Enabled = true;

        // A selected group row (Tag is a ListViewItem[]) or a deleted entry disables every
        // entry-specific command, including exportItem enabled just above. It returns early, so
        // the visibility of refreshParentItem keeps its last value.
        if (list.SelectedItemArray.Any(item => item.Tag is ListViewItem[] || ((FeedEntry)item.Tag).IsDeleted))
        {
            addVersionButton.Enabled = false;
            openBlobItem.Enabled = false;
            refreshParentItem.Enabled = false;
            copySasUrlItem.Enabled = false;
            transferItem.Enabled = false;
            goToParentItem.Enabled = false;
            copyUrlItem.Enabled = false;
            goToExactFolderItem.Enabled = false;
            copyPathItem.Enabled = false;
            exportItem.Enabled = false;
            return;
        }

        // The refresh item is shown only if some selected entry's Kind is known to
        // ChannelKindCatalog or is Category.Strict.
        refreshParentItem.Visible = list.ik_.Any(entry => ChannelKindCatalog.IsKnown(entry.Kind) || Category.Strict == entry.Kind);

        // True when two selected entries share an identifier. Such a selection disables the
        // navigation and open commands; copy, transfer and exact-folder commands also need exactly
        // one selected row.
        var hasDuplicates = list.ik_.GroupBy(entry => entry.Identifier).Any(group => group.Count() > 1);

        copyPathItem.Enabled = list.HasSingleSelection;
        goToParentItem.Enabled = !hasDuplicates;
        openBlobItem.Enabled = !hasDuplicates;
        copySasUrlItem.Enabled = list.HasSingleSelection;
        goToExactFolderItem.Enabled = list.HasSingleSelection;
        refreshParentItem.Enabled = !hasDuplicates;
        transferItem.Enabled = list.HasSingleSelection;
        addObjectsButton.Enabled = true;
        copyUrlItem.Enabled = list.HasSingleSelection;
        goToFolderItem.Enabled = true;
        addVersionButton.Enabled = !hasDuplicates;
    }

    /// <summary>
    /// Flips the clicked filter and unchecks every other drop-down item, so at most one filter is
    /// ever active. It then reloads the folder, and MatchesFilter is applied as manifests arrive.
    /// Every drop-down item must be a ToolStripMenuItem for the Cast to succeed.
    /// </summary>
    private void ToggleFilter(ToolStripMenuItem item)
    {
        item.Checked = !item.Checked;

        filterButton.DropDownItems.Cast<ToolStripMenuItem>().Where(other => other != item).ToList().ForEach(other => other.Checked = false);

        filterButton.Text = item.Checked ? "Filtering enabled" : "Filter";
        DpiScaling.ScaleToolStripItemImage(filterButton, 16, ControlDpi.Of(this), item.Checked ? ImageSets3.FrameSetBImages : ImageSets3.FrameSetAImages);

        LoadFolder(SessionState.Path, AvailableItems.FirstOrDefault());
    }

    /// <summary>
    /// Asks for a count only when the filter is being turned on. Cancelling leaves both the filter
    /// and the value unchanged. Turning it off keeps the last value for the next prompt.
    /// </summary>
    private void PromptCount(ToolStripMenuItem item, ref decimal value)
    {
        if (!item.Checked)
        {
            using (var dialog = new NumberInputDialog
            {
                Text = "Enter number of items",
                Prompt = "Number of items:",
                Value = value,
                Minimum = decimal.One,

            })
            {
                if (DialogResult.OK != dialog.ShowDialog())
                {
                    return;
                }

                value = dialog.Value;
            }

            // The item's Tag holds the format string for its caption.
            item.Text = string.Format(item.Tag as string, value);
        }

        ToggleFilter(item);
    }

    private void ToggleFewerFilter()
    {
        PromptCount(fewerItemsItem, ref minItems);
    }

    private void ToggleMoreFilter()
    {
        PromptCount(moreItemsItem, ref maxItems);
    }

    /// <summary>
    /// The dialog appears even when turning the filter off. Cancelling leaves its state unchanged,
    /// so turning it off also needs OK. On OK the dates are stored and the caption is rebuilt from
    /// the Tag format.
    /// </summary>
    private void ToggleDateFilter()
    {
        using (var dialog = new SettingsDialog())
        {
            dialog.StartDate = startDate;
            dialog.EndDate = endDate;

            if (DialogResult.OK != dialog.ShowDialog())
            {
                return;
            }

            startDate = dialog.StartDate;
            endDate = dialog.EndDate;

            changedItem.Text = string.Format(changedItem.Tag as string, startDate, endDate);
        }

        ToggleFilter(changedItem);
    }

    /// <summary>
    /// Both ends are inclusive: an entry modified exactly at startDate or at endDate passes.
    /// </summary>
    private bool IsInDateRange(FeedEntry entry)
    {
        return entry.Modified >= startDate && entry.Modified <= endDate;
    }

    /// <summary>
    /// Closing the message cancels the load: the job reference is dropped, the loader is shut down
    /// and the panel hidden.
    /// </summary>
    private void OnMessageClosed(object sender, EventArgs e)
    {
        currentJob = null;
        Loader.Shutdown();
        ShowMessage(null);
    }

    /// <summary>
    /// The Add objects button runs CheckCompatibility.
    /// </summary>
    private void OnAddObjectsClick(object sender, EventArgs e)
    {
        CheckCompatibility();
    }

    private void OnAddVersionClick(object sender, EventArgs e)
    {
        Replicate();
    }

    /// <summary>
    /// The compatibility button runs ExportSasUrls.
    /// </summary>
    private void OnCheckCompatibilityClick(object sender, EventArgs e)
    {
        ExportSasUrls();
    }

    /// <summary>
    /// The Replicate button reloads the current path with the first available item.
    /// </summary>
    private void OnReplicateClick(object sender, EventArgs e)
    {
        LoadFolder(SessionState.Path, AvailableItems.FirstOrDefault());
    }

    private void OnShowBlobsClick(object sender, EventArgs e)
    {
        ToggleFilter(showBlobsItem);
    }

    private void OnShowDirectoriesClick(object sender, EventArgs e)
    {
        ToggleFilter(showDirectoriesItem);
    }

    private void OnFewerItemsClick(object sender, EventArgs e)
    {
        ToggleFewerFilter();
    }

    private void OnMoreItemsClick(object sender, EventArgs e)
    {
        ToggleMoreFilter();
    }

    private void OnChangedClick(object sender, EventArgs e)
    {
        ToggleDateFilter();
    }

    private void OnGoToFolderClick(object sender, EventArgs e)
    {
        CheckCompatibility();
    }

    private void OnGoToParentClick(object sender, EventArgs e)
    {
        Replicate();
    }

    private void OnRefreshParentClick(object sender, EventArgs e)
    {
        RestoreVersions();
    }

    private void OnOpenBlobClick(object sender, EventArgs e)
    {
        MoveItems();
    }

    private void OnDeleteClick(object sender, EventArgs e)
    {
        ExportSasUrls();
    }

    /// <summary>
    /// The Transfer, Copy path, Copy URL and Copy SAS URL items each open a different injected tab
    /// with list.g and this form.
    /// </summary>
    private void OnTransferClick(object sender, EventArgs e)
    {
        listTab.Show(list.g, this);
    }

    private void OnCopyPathClick(object sender, EventArgs e)
    {
        filesPage.Show(list.g, this);
    }

    private void OnCopyUrlClick(object sender, EventArgs e)
    {
        profilePage.Show(list.g, this);
    }

    private void OnCopySasUrlClick(object sender, EventArgs e)
    {
        previewTab.Show(list.g, this);
    }

    /// <summary>
    /// "Select all" selects the newest non-deleted entry of each group, and "Invert selection"
    /// selects all the others.
    /// </summary>
    private void OnSelectAllClick(object sender, EventArgs e)
    {
        SelectLatest(true);
    }

    private void OnSelectNoneClick(object sender, EventArgs e)
    {
        SelectNewestDeleted();
    }

    private void OnInvertSelectionClick(object sender, EventArgs e)
    {
        SelectLatest(false);
    }

    /// <summary>
    /// "Select all downloaded" selects exactly the deleted entries, and "Select all changed"
    /// selects every row.
    /// </summary>
    private void OnSelectDownloadedClick(object sender, EventArgs e)
    {
        SelectDeleted();
    }

    private void OnSelectChangedClick(object sender, EventArgs e)
    {
        SelectAll();
    }

    private void OnCopyAllClick(object sender, EventArgs e)
    {
        CopyAllToClipboard();
    }

    private void OnRefreshParentsClick(object sender, EventArgs e)
    {
        LoadFolder(SessionState.Path, AvailableItems.FirstOrDefault());
    }

    private void OnGoToExactFolderClick(object sender, EventArgs e)
    {
        transferTab.Show(list.g, this);
    }

    private void OnContextMenuOpening(object sender, CancelEventArgs e)
    {
        UpdateExportVisibility();
    }

    private void OnExportPathsClick(object sender, EventArgs e)
    {
        new ExportDialog(SessionState.Path, list.h, false).ShowDialog();
    }

    /// <summary>
    /// The limited-access item passes 0 as the last argument, and the full-access item below passes
    /// 1.
    /// </summary>
    private void OnLimitedSasClick(object sender, EventArgs e)
    {
        OperationScheduler.ScheduleAll(SessionState.Path, list.h, 0);
    }

    private void OnFullSasClick(object sender, EventArgs e)
    {
        OperationScheduler.ScheduleAll(SessionState.Path, list.h, 1);
    }

    private void OnListSizeChanged(object sender, EventArgs e)
    {
        ResizeColumns();
    }

    private void OnSelectionChanged(object sender, EventArgs e)
    {
        UpdateCommands();
    }

    /// <summary>
    /// Refilters with the new checkbox state and then updates the status line and column widths. It
    /// also stores the state in the CheckUpdates setting, which seeds the checkbox next time.
    /// </summary>
    private void OnCheckBoxChanged(object sender, EventArgs e)
    {
        ApplyFilter();

        UpdateStatus();
        ResizeColumns();

        AppSettings.Instance.CheckUpdates.Enabled = goToFolderCheckBox.Checked;
    }

    /// <summary>
    /// Truncates toward zero; for example, 0.07 of a 1000-pixel client width is 70.
    /// </summary>
    private int ColumnWidth(double ratio)
    {
        return (int)(list.ClientSize.Width * ratio);
    }
}
