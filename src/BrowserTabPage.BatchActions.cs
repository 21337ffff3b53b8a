/*
 * Sorts the file grid and runs confirmed batch operations on selected file rows. Sorting resolves
 * one grid column, stores the chosen index and installs CompareItems only for index 1. A batch
 * takes the selected non-folder rows (or the focused row), validates them for a level, builds
 * ItemSet entries and asks for confirmation. It then starts a CacheWorker that a timer-driven
 * ProgressPoller polls. ReloadView wraps RefreshView between CaptureState and RestoreState so sort
 * and focus survive a refresh.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

internal sealed partial class BrowserTabPage : TabPage
{
	/// <summary>
	/// Does nothing when the grid or column is missing; index 0 clears any custom comparison before
	/// sorting.
	/// </summary>
	private void SortByExtension(SortOrder order)
	{
		ColumnItem column = GetRootFolder();
		if (column == null)
		{
			return;
		}
		SetSortColumn(0);
		fileList.Sort(column, order);
	}


	/// <summary>
	/// Index 1 makes SetSortColumn attach CompareItems, so this sort uses that comparison.
	/// </summary>
	private void SortByName(SortOrder order)
	{
		ColumnItem column = GetRootFolder();
		if (column == null)
		{
			return;
		}
		SetSortColumn(1);
		fileList.Sort(column, order);
	}


	private ColumnItem GetRootFolder()
	{
		GridView grid = fileList;
		if (grid == null)
		{
			return null;
		}
		// Returns null when there is no grid; otherwise the column is looked up by a resource key.
		return grid.Columns[ResourceStrings.GetString(41558)];
	}


	private void SetSortColumn(int index)
	{
		// The index is kept in retryCount so CaptureState can save it and RestoreState can reapply
		// it after a refresh.
		retryCount = index;
		ColumnItem column = GetRootFolder();
		if (column == null)
		{
			return;
		}
		// Only index 1 installs CompareItems; any other value resets the comparison to null.
		column.SortComparison = 1 == index ? new Comparison<TreeNode3>(CompareItems) : null;
	}


	/// <summary>
	/// Orders case-insensitively by extension, then the Name property, then FullPath falling back
	/// to Key. Non-RowItem rows or rows without an Item compare as empty strings, so they rank
	/// below any file with an extension. Example: a.TXT and b.txt tie on extension and are then
	/// ordered by Name.
	/// </summary>
	private int CompareItems(TreeNode3 x, TreeNode3 y)
	{
		TreeNode2 left = (x as RowItem)?.Item;
		TreeNode2 right = (y as RowItem)?.Item;
		int result = StringComparer.OrdinalIgnoreCase.Compare(GetExtension(left), GetExtension(right));
		if (result != 0)
		{
			return result;
		}
		result = StringComparer.OrdinalIgnoreCase.Compare(GetFullPath(left), GetFullPath(right));
		if (result != 0)
		{
			return result;
		}
		return StringComparer.OrdinalIgnoreCase.Compare(GetDisplayName(left), GetDisplayName(right));
	}


	private string GetExtension(TreeNode2 node)
	{
		// Folders and null nodes get an empty extension so they group together; the catch also
		// maps any exception from Path.GetExtension to empty.
		if (node == null || node.IsFolder)
		{
			return string.Empty;
		}
		try
		{
			return System.IO.Path.GetExtension(node.Name) ?? string.Empty;
		}
		catch
		{
			return string.Empty;
		}
	}


	private string GetFullPath(TreeNode2 node)
	{
		return node?.Name ?? string.Empty;
	}


	private string GetDisplayName(TreeNode2 node)
	{
		return node?.FullPath ?? node?.Key ?? string.Empty;
	}


	private bool IsVisibleItem(RowItem row)
	{
		// Any one of these gives false: an active filter, no row, no Item, no parent, an excluded
		// item or a checked helpButton.
		if (FilterActive || row == null || row.Item == null)
		{
			return false;
		}
		if (row.Parent == null || row.Item.IsExcluded || helpButton.Checked)
		{
			return false;
		}
		return true;
	}


	private void OpenLink(RowItem row)
	{
		string path = FindExistingPath2(row?.Item);
		// Nothing is started when no existing path is found.
		if (string.IsNullOrEmpty(path))
		{
			return;
		}
		Process.Start(ResourceStrings.GetString(41548), ResourceStrings.GetString(41599) + path + ResourceStrings.GetString(41366));
	}


	private void RunOnSelection(int level)
	{
		ConfirmAndRun(GetSelectableItems(fileList.FocusedNode as RowItem), level);
	}


	/// <summary>
	/// Validation, entry building and a Yes/No prompt run in that order; a failure, no entries or a
	/// No returns before any work starts.
	/// </summary>
	private void ConfirmAndRun(List<RowItem> rows, int level)
	{
		if (!ValidateItems(rows, level))
		{
			return;
		}
		List<ItemSet> items = BuildEntries(rows, level);
		if (!items.Any())
		{
			return;
		}
		if (DialogResult.Yes != MessageBox.Show(BuildSummary(items), Messages.ServiceUrl, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation))
		{
			return;
		}
		RunWithProgress(items, FindCommonParent(rows));
	}


	private void RunWithProgress(List<ItemSet> items, string prefix)
	{
		ProgressPoller poller = new ProgressPoller();
		poller.Owner = this;
		poller.Items = items;
		poller.ProgressPrefix = prefix;
		// Without an active profile this returns after the poller is built but before any worker,
		// timer or UI change.
		if (activeProfile == null)
		{
			return;
		}
		poller.Worker = new CacheWorker(poller.Items, activeProfile);
		activeJob = poller.Worker;
		HidePreview();
		SetControlsEnabled(true, true);
		SetStatus(ResourceStrings.GetString(41452));
		// Poller state is reset before the timer starts, so the first tick sees a fresh run.
		poller.IsStarted = false;
		poller.HasChanges = false;
		poller.LastStatus = null;
		progressTimer = new CallbackTimer
		{
			Interval = 15,
			TickCallback = new EventHandler(poller.OnTick)
		};
		try
		{
			progressTimer.Start();
			HookRegistry.HookFour.Dispatch(poller.Worker);
		}
		catch
		{
			// If starting the timer or dispatching throws, the worker is paused and the operation
			// ended before the exception is rethrown.
			poller.Worker.Pause();
			EndOperation(null);
			throw;
		}
	}


	private List<RowItem> GetSelectableItems(RowItem focused)
	{
		// Keeps distinct non-folder RowItems; an empty result falls back to the focused row only
		// if it is selectable, so folders never enter the list.
		List<RowItem> list = fileList.SelectedNodes.Cast<TreeNode3>().OfType<RowItem>().Where(row => IsSelectable(row)).Distinct().ToList();
		if (!list.Any())
		{
			if (IsSelectable(focused))
			{
				list.Add(focused);
			}
		}
		return list;
	}


	private bool IsSelectable(RowItem row)
	{
		if (row != null && row.Item != null)
		{
			return !row.Item.IsFolder;
		}
		return false;
	}


	private bool ValidateItems(List<RowItem> rows, int level)
	{
		LevelFilter filter = new LevelFilter();
		filter.Host = this;
		filter.Level = level;
		// An active filter or a null or empty list fails; otherwise a single row rejected by the
		// LevelFilter blocks the whole batch.
		if (FilterActive || rows == null || !rows.Any())
		{
			return false;
		}
		return rows.All(row => filter.Accepts(row));
	}


	private bool GetFlag(ComparisonInfo info, int level)
	{
		if (info == null)
		{
			return false;
		}
		// Levels 0, 1 and 2 map to HasLabel, HasTarget and OnlyTarget; null info or any other
		// level gives false.
		switch (level)
		{
		case 0:
			return info.HasLabel;
		case 1:
			return info.HasTarget;
		case 2:
			return info.OnlyTarget;
		default:
			return false;
		}
	}


	private List<ItemSet> BuildEntries(List<RowItem> rows, int mode)
	{
		EntryBuildState state = new EntryBuildState();
		state.Host = this;
		state.Mode = mode;
		// Each row goes through ToEntry and then ApplyMode on one shared state, and the result
		// keeps the rows' order.
		return rows.Select(row => state.ToEntry(row)).Select(entry => state.ApplyMode(entry)).ToList();
	}


	/// <summary>
	/// Names a path next to the selection: the first unselected sibling after the last selected
	/// row, else the first unselected sibling before the first one. No rows, or none found in the
	/// grid, gives null.
	/// </summary>
	private string FindCommonParent(List<RowItem> rows)
	{
		if (rows == null || !rows.Any())
		{
			return null;
		}
		HashSet<TreeNode3> selected = new HashSet<TreeNode3>(rows.Cast<TreeNode3>());
		List<TreeNode3> ordered = EntryCollection.Enumerate(fileList.Nodes, true).Cast<TreeNode3>().Where(node => selected.Contains(node)).ToList();
		if (!ordered.Any())
		{
			return null;
		}
		RowItem next = FindAncestor(ordered.Last(), selected, 1);
		if (next != null)
		{
			return GetFilePath(next.Item);
		}
		RowItem previous = FindAncestor(ordered.First(), selected, -1);
		return GetFilePath(previous?.Item);
	}


	private RowItem FindAncestor(TreeNode3 start, HashSet<TreeNode3> excluded, int direction)
	{
		TreeNode3 node = EntryCollection.GetSibling(start, direction);
		// Skips siblings that are in the selection; stops at the first other node or when siblings
		// run out.
		while (node != null && excluded.Contains(node))
		{
			node = EntryCollection.GetSibling(node, direction);
		}
		return node as RowItem;
	}


	private static IEnumerable<ExecutionStep> EnumerateSteps(List<ItemSet> items, ConfigItem3 profile)
	{
		return new ResultGroupIterator(-2)
		{
			Entries = items,
			Options = profile
		};
	}


	/// <summary>
	/// Returns null on success or cancellation, and on the first failed step an error text with the
	/// distinct labels of its rows and its error summary. Cancellation is checked before each step
	/// only. Progress is reported on the first step, then only once 100 ms have passed since the
	/// last report.
	/// </summary>
	private static string ExecuteBatch(List<ItemSet> items, ConfigItem3 profile, Func<bool> isCancelled, Action<string> report)
	{
		int total = items.Sum(item => DelegateCache.Instance.CountFlags(item));
		int processed = 0;
		Stopwatch stopwatch = Stopwatch.StartNew();
		foreach (ExecutionStep step in EnumerateSteps(items, profile))
		{
			if (isCancelled())
			{
				return null;
			}
			if (processed == 0 || stopwatch.ElapsedMilliseconds >= 100L)
			{
				report(string.Format(ResourceStrings.GetString(41096), processed, total, step.source.DisplayName));
				stopwatch.Restart();
			}
			WorkerPool.TryExecute(step.source);
			step.FilterRows();
			// Adds step.items.Count as it stands after FilterRows, which can differ from the
			// CountFlags total.
			processed += step.items.Count;
			if (!step.source.IsSucceeded)
			{
				string names = string.Join(ResourceStrings.GetString(41154), step.items.Select(row => DelegateCache.Instance.GetLabelText(row)).Distinct());
				return ResourceStrings.GetString(41164) + names + ResourceStrings.GetString(41194) + step.source.ErrorSummary;
			}
		}
		return null;
	}


	private string BuildSummary(List<ItemSet> items)
	{
		// One entry gets a change description; several get task and item counts, up to 10 row
		// names and a count of the rest. Example: itemCount 25 with 10 names gives remaining 15.
		if (1 == items.Count)
		{
			ItemSet only = items[0];
			return DescribeChange(only.Criteria, only.IsVisible, only.IsChecked);
		}
		int taskCount = items.Count;
		int itemCount = items.Sum(item => DelegateCache.Instance.CountItemFlags(item));
		string[] lines = items.SelectMany(item => GetRowNames(item)).Take(10).ToArray();
		int remaining = itemCount - lines.Length;
		// The plural suffix is empty only when itemCount is exactly 1.
		string text = string.Format(ResourceStrings.GetString(41040), taskCount) + string.Format(ResourceStrings.GetString(41068), itemCount, 1 == itemCount ? "" : ResourceStrings.GetString(42926)) + string.Join(ResourceStrings.GetString(42924), lines);
		if (remaining > 0)
		{
			text += string.Format(ResourceStrings.GetString(42921), remaining);
		}
		return text;
	}


	private IEnumerable<string> EnumerateLines(ItemSet range)
	{
		return new LineEnumerator(-2)
		{
			Owner = this,
			Range = range
		};
	}


	private string DescribeChange(ComparisonInfo info, bool changeLabel, bool changeTarget)
	{
		if (changeLabel && changeTarget)
		{
			return ResourceStrings.GetString(42229) + FormatPathPrefix(info.Label, info.LabelEnabled) + ResourceStrings.GetString(37816) + FormatPathPrefix(info.Target, info.TargetEnabled);
		}
		// With neither flag set, the target description is used.
		if (changeLabel)
		{
			return ResourceStrings.GetString(37829) + FormatPathPrefix(info.Label, info.LabelEnabled);
		}
		return ResourceStrings.GetString(37684) + FormatPathPrefix(info.Target, info.TargetEnabled);
	}


	private string FormatPathPrefix(string path, bool prefixed)
	{
		if (!prefixed)
		{
			return path;
		}
		return ResourceStrings.GetString(37752) + path;
	}


	private ComparisonInfo BuildComparison(TreeNode2 node)
	{
		ComparisonInfo info = new ComparisonInfo
		{
			LabelEnabled = Request.Primary.StartsWith(ResourceStrings.GetString(37526)),
			TargetEnabled = Request.Secondary.StartsWith(ResourceStrings.GetString(37526))
		};
		// Lookups run node-left, counterpart-right, node-right, counterpart-left; because each
		// resolver skips once its value is set, the label prefers the node and the target prefers
		// the counterpart.
		ResolveLeft(info, node);
		if (node?.Counterpart != null)
		{
			ResolveRight(info, node.Counterpart);
		}
		ResolveRight(info, node);
		if (node?.Counterpart != null)
		{
			ResolveLeft(info, node.Counterpart);
		}
		return info;
	}


	private void ResolveLeft(ComparisonInfo info, TreeNode2 node)
	{
		if (info.HasLabel)
		{
			return;
		}
		info.Label = FindMatch(node, leftRoot);
	}


	private void ResolveRight(ComparisonInfo info, TreeNode2 node)
	{
		if (info.HasTarget)
		{
			return;
		}
		info.Target = FindMatch(node, rightRoot);
	}


	private string FindMatch(TreeNode2 node, TreeNode2 root)
	{
		foreach (string candidate in EnumerateCandidates(node))
		{
			if (IsMatch(candidate, root))
			{
				return candidate;
			}
		}
		return null;
	}


	private IEnumerable<string> EnumerateCandidates(TreeNode2 node)
	{
		return new CandidateEnumerator(-2)
		{
			Node = node
		};
	}


	private bool IsMatch(string candidate, TreeNode2 root)
	{
		if (string.IsNullOrEmpty(candidate) || root == null)
		{
			return false;
		}
		// Both sides are normalized; a match is an equal path or one starting with the root path
		// plus a separator, ignoring case.
		string path = NormalizePath(candidate);
		string rootPath = NormalizePath(root.FullPath);
		return StringExtensions.EqualsIgnoreCase(path, rootPath) || StringExtensions.StartsWithIgnoreCase(path, rootPath + ResourceStrings.GetString(37565));
	}


	private static string NormalizePath(string path)
	{
		// Example: C:\Data\ becomes C:/Data.
		return path.Replace('\\', '/').TrimEnd('/');
	}


	private IEnumerable<bool> EnumerateResults(List<ItemSet> items)
	{
		return new CombinedNodeIterator(-2)
		{
			Owner = this,
			Pairs = items
		};
	}


	private IEnumerable<bool> EnumerateChildren(TreeNode2 node, BranchInfo branch, bool done, bool reverse, BranchInfo alternate = null, List<TreeNode2> collected = null)
	{
		return new ChildEnumerator(-2)
		{
			Owner = this,
			Node = node,
			Branch = branch,
			Done = done,
			Reverse = reverse,
			Alternate = alternate,
			Collected = collected
		};
	}


	private void QueueLeft(TreeNode2 node)
	{
		// Kind and counterpart are cleared first, so an early return leaves the node at
		// NodeKind.None.
		node.Kind = NodeKind.None;
		node.Counterpart = null;
		if (AreEquivalent(node, leftRoot))
		{
			return;
		}
		// Only SourceMode 0 or 2 lets the node be queued as a source.
		if (Request.Options.SourceMode != 0 && 2 != Request.Options.SourceMode)
		{
			return;
		}
		node.Kind = NodeKind.Source;
		SizeRules.AddChild(node);
	}


	private void QueueRight(TreeNode2 node)
	{
		node.Kind = NodeKind.None;
		node.Counterpart = null;
		if (AreEquivalent(node, rightRoot))
		{
			return;
		}
		if (!Request.Options.TargetEnabled)
		{
			return;
		}
		node.Kind = NodeKind.Target;
		// Queued targets get a new counterpart built from the node itself.
		node.Counterpart = new TreeNode2(node);
		TypeRules.AddChild(node);
	}


	private void ReloadView(string key = null)
	{
		// State is captured before RefreshView and restored after it; the radio column's node is
		// reselected in between only if it still exists.
		SelectionRequest request = CaptureState(key);
		ToolButton column = request.Column;
		RefreshView();
		TreeNode2 node = GetNodeForRadio(column);
		if (node != null && node.Exists)
		{
			HandleItemSelection(node, column);
		}
		RestoreState(request);
	}


	private SelectionRequest CaptureState(string key = null)
	{
		SelectionRequest request = new SelectionRequest
		{
			Column = GetCheckedRadio(),
			Target = fileList.SortColumn,
			Order = fileList.SortDirection,
			Index = retryCount
		};
		CollectNames(fileList.Nodes, request.SeenKeys);
		RowItem row = fileList.FocusedNode as RowItem;
		request.Key = string.IsNullOrEmpty(key) ? GetFilePath(row?.Item) : key;
		// Walks up from the focused row's parent, keeping every ancestor with a non-empty path.
		for (RowItem parent = row?.Parent as RowItem; parent != null; parent = parent.Parent as RowItem)
		{
			string path = GetFilePath(parent.Item);
			if (!string.IsNullOrEmpty(path))
			{
				request.Names.Add(path);
			}
		}
		return request;
	}


	private void RestoreState(SelectionRequest request)
	{
		if (request == null)
		{
			return;
		}
		// A saved sort is reapplied with its index so the custom comparison returns with it;
		// otherwise index 0 clears it.
		if (request.Target != null && request.Order != SortOrder.None)
		{
			SetSortColumn(request.Index);
			fileList.Sort(request.Target, request.Order);
		}
		else
		{
			SetSortColumn(0);
		}
		HideUnlisted(fileList.Nodes, request.SeenKeys);
		SelectNode(request);
		fileList.RefreshRows();
	}
}
