/*
 * Declares the private helper types and event handlers of the browser tab page. ItemSet rows are
 * wrapped in RecordItem entries, and an ExecutionStep marks their parent sets as pinned or hidden
 * from the result of a request. BranchInfo collects names and matches tree nodes against them,
 * either exactly or case-insensitively. CacheWorker runs ExecuteBatch as a command, passing
 * delegates that let the batch poll for cancellation and report progress. Most handlers forward to
 * page methods, and scrolling, selection and mouse events all close the preview.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

sealed partial class BrowserTabPage : TabPage
{
    /// <summary>
    /// Holds a label and a target string, each with its own enabled flag. The Has properties are
    /// false for both null and empty strings.
    /// </summary>
    private class ComparisonInfo
    {
        public string Label;
        public bool LabelEnabled;
        public string Target;
        public bool TargetEnabled;
        public bool HasLabel
        {
            get { return !string.IsNullOrEmpty(Label); }
        }
        public bool HasTarget
        {
            get { return !string.IsNullOrEmpty(Target); }
        }
        public bool OnlyTarget
        {
            get { return HasLabel && HasTarget; }
        }
    }

    /// <summary>
    /// Per-row state. IsPinned and IsHidden are only set to true through RecordItem.ApplyFlag,
    /// which never clears them.
    /// </summary>
    private class ItemSet
    {
        public RowItem Entry;
        public ComparisonInfo Criteria;
        public bool IsVisible;
        public bool IsChecked;
        public bool IsPinned;
        public bool IsHidden;
    }

    private class RecordItem
    {
        public ItemSet Parent;
        public bool IsPrimary;
        public string Text;
        public NameValueEntry Value;

        /// <summary>
        /// A primary record pins its parent set, and any other record hides it. Parent must be
        /// non-null.
        /// </summary>
        public void ApplyFlag()
        {
            if (IsPrimary)
                Parent.IsPinned = true;
            else
                Parent.IsHidden = true;
        }
    }

    private class ExecutionStep
    {
        public BaseRequest source;
        public List<RecordItem> items;

        /// <summary>
        /// Flags records in one of two modes. For a StringCatalog source, only records whose raw
        /// value names an excluded entry are flagged. For any other source, every record is flagged
        /// when the request succeeded and none are flagged otherwise.
        /// </summary>
        public void FilterRows()
        {
            StringCatalog catalog = source as StringCatalog;
            // The set is built only in catalog mode and compares names ordinally, so a name that
            // differs only in case does not count as excluded.
            HashSet<string> excluded = catalog != null
                ? new HashSet<string>(catalog.ExcludedEntries.Select(c => c.Name), StringComparer.Ordinal)
                : null;

            foreach (RecordItem item in items)
            {
                // For example, with excluded entries "a" and "b", a record whose raw value is "b"
                // is flagged, while one with "B" is not.
                if (catalog != null ? excluded.Contains(item.Value.RawValue) : source.IsSucceeded)
                    item.ApplyFlag();
            }
        }
    }

    private class BranchInfo
    {
        /// <summary>
        /// Only the exact set is checked. AddName always fills both sets together, so the two sets
        /// are empty or non-empty at the same time.
        /// </summary>
        public bool IsEmpty
        {
            get { return exactNames.Count == 0; }
        }

        public void AddName(string name)
        {
            if (String.IsNullOrEmpty(name))
                return;

            exactNames.Add(name);
            // The second set stores normalized paths and compares them ignoring case, so lookups
            // in it must be normalized the same way.
            ignoreCaseNames.Add(BrowserTabPage.NormalizePath(name));
        }

        private bool ContainsName(string name, bool exact)
        {
            if (String.IsNullOrEmpty(name))
                return false;
            if (exact)
                return exactNames.Contains(name);
            return ignoreCaseNames.Contains(BrowserTabPage.NormalizePath(name));
        }

        public bool Matches(TreeNode2 node, bool withParent)
        {
            if (node == null) return false;
            // The node's o value decides which set is searched: the exact one when it equals the
            // resource string, and otherwise the normalized, case-insensitive one.
            bool exact = node.o == ResourceStrings.GetString(64977);

            if (ContainsName(node.Key, exact)) return true;
            if (ContainsName(node.FullPath, exact)) return true;
            // The counterpart is tested with withParent false, so the search goes only one link
            // deep and cannot loop between two nodes that point at each other.
            return withParent && this.Matches(node.Counterpart, false);
        }

        private readonly HashSet<string> exactNames = new HashSet<string>(StringComparer.Ordinal);
        private readonly HashSet<string> ignoreCaseNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Wraps ExecuteBatch as a command that can be cancelled. The volatile fields make sure that a
    /// value written on one thread is seen by reads on another.
    /// </summary>
    private class CacheWorker : CommandBase
    {
        private readonly List<ItemSet> entries;
        public volatile bool IsCancelRequested;
        public volatile bool IsFinished2;
        public volatile string Status;
        public string Error;

        /// <summary>
        /// Keeps the caller's list itself, not a copy, and turns off the base command's retries and
        /// error reporting.
        /// </summary>
        public CacheWorker(List<ItemSet> items, ConfigItem3 settings)
        {
            entries = items;
            session = settings;
            maxAttempts = 0;
            reportErrors = false;
            autoRetry = false;
        }

        protected override string BuildName()
        {
            return ResourceStrings.GetString(65009);
        }

        public override void Pause()
        {
            IsCancelRequested = true;
        }

        /// <summary>
        /// A thrown exception is turned into an Error message, so Execute never lets it escape.
        /// </summary>
        public override void Execute()
        {
            try
            {
                Error = BrowserTabPage.ExecuteBatch(entries, session, ReadCancelFlag, SetProgress);
            }
            catch (Exception ex)
            {
                Error = ResourceStrings.GetString(64662) + ex.Message;
            }

            // An error takes priority over cancellation: state becomes 4 and errorDetail is set.
            // State becomes 3 only for a cancel that did not also fail.
            if (Error != null)
            {
                errorDetail = Error;
                state = 4;
            }
            else if (IsCancelRequested)
            {
                state = 3;
            }
        }

        public override void Complete()
        {
            try
            {
                base.Complete();
            }
            finally
            {
                // Set in finally, so anyone polling IsFinished2 sees the command as finished even
                // when base.Complete throws.
                IsFinished2 = true;
            }
        }

        private bool ReadCancelFlag()
        {
            return IsCancelRequested;
        }

        private void SetProgress(string message)
        {
            Status = message;
        }
    }

    private class SelectionRequest
    {
        public ToolButton Column;
        public string Key;
        public ColumnItem Target;
        public SortOrder Order;
        public int Index;
        /// <summary>
        /// SeenKeys ignores case when checking for duplicates, while Names keeps the order in which
        /// names were added.
        /// </summary>
        public HashSet<string> SeenKeys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public List<string> Names = new List<string>();
    }

    private static StatusPanel sharedCache = null;

    /// <summary>
    /// Built once when the type is initialized, from resource strings.
    /// </summary>
    private static readonly string[] PreviewExtensions = new string[]
    {
        ResourceStrings.GetString(123345), ResourceStrings.GetString(123379), ResourceStrings.GetString(123390),
        ResourceStrings.GetString(123385), ResourceStrings.GetString(123363), ResourceStrings.GetString(123158),
        ResourceStrings.GetString(123036), ResourceStrings.GetString(123015), ResourceStrings.GetString(123057),
        ResourceStrings.GetString(123046)
    };

    private void HandleTimerStop(object sender, EventArgs e)
    {
        // Stopping the timer before recounting means each StartRefreshTimer call leads to one
        // recount.
        refreshTimer.Stop();
        RecountItems();
    }

    private void HandleRefresh(object sender, EventArgs e)
    {
        LayoutControls();
    }

    private void HandleCancel(object sender, EventArgs e)
    {
        StartRefreshTimer();
    }

    private void HandleLoad(object sender, EventArgs e)
    {
        ResizeColumns();
        // Columns are sized before the controls are laid out, and the preview is closed
        // afterwards.
        LayoutControls();
        HidePreview();
    }

    private void HandleVerticalScroll(object sender, ScrollEventArgs e)
    {
        HidePreview();
    }

    private void HandleHorizontalScroll(object sender, ScrollEventArgs e)
    {
        HidePreview();
    }

    private void HandleSelectionChanged(object sender, EventArgs e)
    {
        HidePreview();
    }

    private void HandleMouseDown(object sender, MouseEventArgs e)
    {
        HidePreview();
    }

    private void HandleMouseUp(object sender, MouseEventArgs e)
    {
        HidePreview();
    }

    private void HandleResize(object sender, EventArgs e)
    {
        ResizeColumns();
    }

    private void CopyPath(object sender, EventArgs e)
    {
        OpenItem(currentNode);
    }

    private void OpenItem(object sender, EventArgs e)
    {
        OpenLink(currentNode);
    }

    /// <summary>
    /// The three view-mode handlers pass the values 0, 1 and 2 to RunOnSelection.
    /// </summary>
    private void ViewModeAll(object sender, EventArgs e)
    {
        RunOnSelection(0);
    }

    private void ViewModeOne(object sender, EventArgs e)
    {
        RunOnSelection(1);
    }

    private void ViewModeTwo(object sender, EventArgs e)
    {
        RunOnSelection(2);
    }

    private void SortAscending(object sender, EventArgs e)
    {
        SetSortOrder(SortOrder.Ascending);
    }

    private void SortDescending(object sender, EventArgs e)
    {
        SetSortOrder(SortOrder.Descending);
    }

    private void CheckAll(object sender, EventArgs e)
    {
        SortByExtension(GetSortOrder());
    }

    private void UncheckAll(object sender, EventArgs e)
    {
        SortByName(GetSortOrder());
    }

    private IEnumerable<string> GetRowNames(ItemSet set)
    {
        return EnumerateLines(set);
    }

    private void HandleExport(object sender, EventArgs e)
    {
        Start2();
    }

    private void HandlePrint(object sender, EventArgs e)
    {
        StartPendingRequest();
    }

    private void HandleRefreshList(object sender, EventArgs e)
    {
        CancelAllTasks();
    }

    private void HandleClearFilter(object sender, EventArgs e)
    {
        EditPrimarySettings();
    }

    private void HandleCloseView(object sender, EventArgs e)
    {
        EditSecondarySettings();
    }

    private void HandleNameRuleChanged(object sender, EventArgs e)
    {
        // Each rule-changed handler passes its own rule collection and the control paired with it
        // to HandleItemSelection.
        HandleItemSelection(leftRoot, cutButton);
    }

    private void HandleDateRuleChanged(object sender, EventArgs e)
    {
        HandleItemSelection(DateRules, dateColumn);
    }

    private void HandleFlagRuleChanged(object sender, EventArgs e)
    {
        HandleItemSelection(FlagRules, helpButton);
    }

    private void HandleTypeRuleChanged(object sender, EventArgs e)
    {
        HandleItemSelection(TypeRules, moveButton);
    }

    private void HandlePathRuleChanged(object sender, EventArgs e)
    {
        HandleItemSelection(PathRules, copyButton);
    }

    private void HandleSizeRuleChanged(object sender, EventArgs e)
    {
        HandleItemSelection(SizeRules, allFilterButton);
    }
}
