using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

internal static partial class ItemListController
{
	private static readonly WorkerPool loaderPool = new WorkerPool(1) { ItemFinished = new ContentChangedHandler(OnItemChanged) };
	private static ScaledListView listView;
	private static Control invoker;
	private static readonly WorkerPool batchPool = new WorkerPool(1);
	private static ActionBatch activeBatch;
	private static readonly Dictionary<int, BaseRequest> entries = new Dictionary<int, BaseRequest>();
	private static readonly Stopwatch refreshWatch = Stopwatch.StartNew();
	private static List<BaseRequest> visibleItems = new List<BaseRequest>();
	private static List<BaseRequest> pendingItems = new List<BaseRequest>();
	private static readonly Dictionary<int, int> indexById = new Dictionary<int, int>();
	private static readonly Dictionary<int, TransferListItem> itemCache = new Dictionary<int, TransferListItem>();
	private static readonly Queue<BaseRequest> incoming = new Queue<BaseRequest>();
	private static CallbackTimer drainTimer;
	private static CallbackTimer pollTimer;
	private static ItemSorter sorter;
	private static StatusPanel statusPanel;
	public static bool IsInitialized = true;
	private static DateTime lastStatusCheck = DateTime.Now;
	private static XmlPageLoader pageLoader;
	private static CatalogWriter catalogWriter;
	private static bool statusRequested;
	private static string loadError;
	private static AppMenuItem primaryMenuItem;
	private static AppMenuItem pauseSelectedMenuItem;
	private static AppMenuItem openMenuItem;
	private static AppMenuItem selectAllMenuItem;
	private static AppMenuItem invertMenuItem;
	private static AppMenuItem resetAllMenuItem;
	private static AppMenuItem cancelAllMenuItem;
	private static AppMenuItem pauseAllMenuItem;
	public static Action<string> StatusChanged;
	public static int modifiedCount;
	public static int addedCount;
	public static int unchangedCount;
	public static int removedCount;
	public static int totalCount;
	public static long TotalLength;
	public static long TotalSize;
	public static long TotalAllocated;
	private static int filterMode;

	public delegate void ContentsChangedHandler();

	public static event ContentsChangedHandler ContentsChanged;

	public static event ContentsChangedHandler ContentsSettled;

	private static BaseRequest[] AllItems => visibleItems.ToArray();

	private static BaseRequest[] SelectedItems
	{
		get
		{
			return listView.SelectedIndices.Cast<int>()
				.Where(index => index < visibleItems.Count)
				.Select(index => visibleItems[index])
				.ToArray();
		}
	}

	public static bool IsAttached => listView != null;

	public static bool HasActiveBatch => activeBatch != null;

	private static bool AllSelectedInitial => SelectedItems.All(item => item.IsInitial);

	private static bool AllSelectedPaused => SelectedItems.All(item => item.IsPaused);

	private static bool AllSelectedSkipped => SelectedItems.All(item => item.IsFailed);

	public static void Attach(ScaledListView list)
	{
		if (IsAttached)
		{
			return;
		}
		listView = list;
		refreshWatch.Restart();
		filterMode = 0;
		sorter = null;
		if (activeBatch != null && !activeBatch.IsBusy)
		{
			activeBatch = null;
		}
		invoker = new Control();
		invoker.CreateControl();
		list.Disposed += (sender, e) => Detach();
		listView.RetrieveVirtualItem += OnRetrieveVirtualItem;
		listView.SearchForVirtualItem += OnSearchForVirtualItem;
		listView.VirtualMode = true;
		listView.ColumnClick += (sender, e) => SortByColumn(e.Column);
		listView.Scrolled += (sender, e) => UpdateVisibleItems();
		listView.Resize += (sender, e) => UpdateVisibleItems();
		listView.ColumnWidthChanged += (sender, e) => UpdateVisibleItems();
		statusPanel = new StatusPanel(list);
		listView.KeyUp += (sender, e) =>
		{
			if (e.KeyCode == Keys.Delete)
			{
				PauseSelected();
			}
		};
		listView.ContextMenuStrip = BuildContextMenu();
		drainTimer = new CallbackTimer { Interval = 1 };
		drainTimer.TickCallback = (sender, e) => DrainIncoming();
		pollTimer = new CallbackTimer { Interval = 100, Enabled = true };
		pollTimer.TickCallback = OnPollTick;
		HookRegistry.HookChanged += OnItemChanged;
		LoadPage();
	}

	private static void Detach()
	{
		HookRegistry.HookChanged -= OnItemChanged;
		pollTimer?.Dispose();
		drainTimer?.Dispose();
		ClearItemCache();
		visibleItems.Clear();
		pendingItems.Clear();
		indexById.Clear();
		lock (incoming)
		{
			listView = null;
			incoming.Clear();
			invoker.Dispose();
		}
	}

	private static void OnPollTick(object sender, EventArgs e)
	{
		((CallbackTimer)sender).Stop();
		CheckPendingStatus();
		if (!IsAttached)
		{
			return;
		}
		ScheduleRefresh(false);
		((CallbackTimer)sender).Start();
	}

	private static void CheckPendingStatus()
	{
		if (pageLoader != null || catalogWriter != null || loadError != null)
		{
			return;
		}
		if ((DateTime.Now - lastStatusCheck).TotalSeconds > 10.0)
		{
			try
			{
				Refresh();
			}
			catch (Exception ex)
			{
				Logger.LogWarning(string.Format(ResourceStrings.GetString(37522), ex));
			}
			lastStatusCheck = DateTime.Now;
		}
	}

	public static void Refresh()
	{
		if (!IsAttached)
		{
			return;
		}
		if (invoker.InvokeRequired)
		{
			RunOnUiThread(Refresh);
			return;
		}
		statusRequested = true;
		WriteCatalogIfIdle();
	}

	private static void WriteCatalogIfIdle()
	{
		if (!statusRequested || pageLoader != null || catalogWriter != null || HasActiveBatch)
		{
			return;
		}
		lock (incoming)
		{
			if (incoming.Count > 0)
			{
				return;
			}
		}
		statusRequested = false;
		if (loadError != null)
		{
			StatusChanged?.Invoke(loadError);
			return;
		}
		lock (entries)
		{
			catalogWriter = new CatalogWriter(entries.Values.ToArray())
			{
				Completed = OnSnapshotDone
			};
		}
		loaderPool.Dispatch(catalogWriter);
	}

	private static void OnSnapshotDone(object sender, EventArgs e)
	{
		BaseRequest request = (BaseRequest)sender;
		request.ScheduleAction(() => RunOnUiThread(() => OnCatalogWritten(request)));
	}

	private static void OnCatalogWritten(BaseRequest request)
	{
		catalogWriter = null;
		lastStatusCheck = DateTime.Now;
		if (!request.IsSucceeded)
		{
			statusRequested = false;
			StatusChanged?.Invoke(string.IsNullOrEmpty(request.ErrorSummary) ? ResourceStrings.GetString(37563) : request.ErrorSummary);
			return;
		}
		if (statusRequested)
		{
			WriteCatalogIfIdle();
			return;
		}
		StatusChanged?.Invoke(null);
	}

	private static void LoadPage()
	{
		pageLoader = new XmlPageLoader
		{
			ItemLoaded = new ContentChangedHandler(OnItemChanged),
			Completed = OnSessionDone
		};
		loaderPool.Dispatch(pageLoader);
	}

	private static void OnSessionDone(object sender, EventArgs e)
	{
		BaseRequest request = (BaseRequest)sender;
		request.ScheduleAction(() => RunOnUiThread(() => OnPageLoaded(request)));
	}

	private static void OnPageLoaded(BaseRequest request)
	{
		if (request != pageLoader)
		{
			return;
		}
		lock (incoming)
		{
			if (incoming.Count > 0)
			{
				return;
			}
		}
		pageLoader = null;
		loadError = request.IsSucceeded ? null : ResourceStrings.GetString(37414) + request.ErrorSummary;
		WriteCatalogIfIdle();
	}

	private static ContextMenuStrip BuildContextMenu()
	{
		ContextMenu menu = new ContextMenu();
		primaryMenuItem = new AppMenuItem
		{
			Text = ResourceStrings.GetString(37272),
			Images = IconSets5.FrameSet07,
			Enabled = false,
			ShortcutKeys = Keys.Control | Keys.S
		};
		pauseSelectedMenuItem = new AppMenuItem
		{
			Text = ResourceStrings.GetString(37256),
			Images = ImageArrayCatalog.ImageArray45,
			Enabled = false,
			ShortcutKeys = Keys.Control | Keys.Z,
			ClickHandler = (sender, e) => PauseSelected()
		};
		resetAllMenuItem = new AppMenuItem
		{
			Images = IconSets5.FrameSet10,
			Enabled = false,
			ShortcutKeys = Keys.Control | Keys.Shift | Keys.S,
			ClickHandler = (sender, e) => ResetAll()
		};
		cancelAllMenuItem = new AppMenuItem
		{
			Images = IconSets5.FrameSet11,
			Enabled = false,
			ShortcutKeys = Keys.Control | Keys.Shift | Keys.T,
			ClickHandler = (sender, e) => CancelAll()
		};
		pauseAllMenuItem = new AppMenuItem
		{
			Images = IconSets5.FrameSet12,
			Enabled = false,
			ShortcutKeys = Keys.Control | Keys.Shift | Keys.Z,
			ClickHandler = (sender, e) => PauseAll()
		};
		openMenuItem = new AppMenuItem
		{
			Text = ResourceStrings.GetString(37280),
			Images = ImageArrayCatalog.ImageArray33,
			Enabled = false,
			ShortcutKeys = Keys.Control | Keys.O,
			ClickHandler = (sender, e) => OpenSelected()
		};
		selectAllMenuItem = new AppMenuItem
		{
			Images = ImageArrayCatalog.ImageArray23,
			ShortcutKeys = Keys.Control | Keys.A,
			ClickHandler = (sender, e) => listView.SelectAll()
		};
		invertMenuItem = new AppMenuItem
		{
			Text = ResourceStrings.GetString(37312),
			Images = ImageArrayCatalog.ImageArray24,
			ShortcutKeys = Keys.Control | Keys.I,
			ClickHandler = (sender, e) => listView.InvertSelection()
		};
		menu.MenuItems = new ToolStripItem[]
		{
			primaryMenuItem,
			pauseSelectedMenuItem,
			new ToolStripSeparator(),
			resetAllMenuItem,
			cancelAllMenuItem,
			pauseAllMenuItem,
			new ToolStripSeparator(),
			openMenuItem,
			new ToolStripSeparator(),
			selectAllMenuItem,
			invertMenuItem
		};
		menu.OpeningHandler = (sender, e) => UpdateMenuState();
		return menu;
	}

	private static void UpdateMenuState()
	{
		resetAllMenuItem.Visible = filterMode != 0 && filterMode != 1;
		resetAllMenuItem.Text = string.Format(ResourceStrings.GetString(37052), ButtonLabels.FilterNames[filterMode]);
		cancelAllMenuItem.Visible = filterMode != 2 && filterMode != 3;
		cancelAllMenuItem.Text = string.Format(ResourceStrings.GetString(37092), ButtonLabels.FilterNames[filterMode]);
		pauseAllMenuItem.Text = string.Format(ResourceStrings.GetString(37073), ButtonLabels.FilterNames[filterMode]);
		selectAllMenuItem.Text = string.Format(ResourceStrings.GetString(36881), ButtonLabels.FilterNames[filterMode]);
		if (filterMode == 4)
		{
			resetAllMenuItem.Text = resetAllMenuItem.Text.Replace(ResourceStrings.GetString(36876), ResourceStrings.GetString(36918));
			cancelAllMenuItem.Text = cancelAllMenuItem.Text.Replace(ResourceStrings.GetString(36876), ResourceStrings.GetString(36918));
			pauseAllMenuItem.Text = pauseAllMenuItem.Text.Replace(ResourceStrings.GetString(36876), ResourceStrings.GetString(36918));
			selectAllMenuItem.Text = selectAllMenuItem.Text.Replace(ResourceStrings.GetString(36876), ResourceStrings.GetString(36918));
		}
		bool hasItems = visibleItems.Count > 0;
		bool hasSelection = listView.SelectedIndices.Count > 0;
		selectAllMenuItem.Enabled = hasItems;
		invertMenuItem.Enabled = hasSelection;
		resetAllMenuItem.Enabled = hasItems && !HasActiveBatch;
		cancelAllMenuItem.Enabled = hasItems && !HasActiveBatch;
		pauseAllMenuItem.Enabled = hasItems && !HasActiveBatch;
		if (!hasSelection || HasActiveBatch)
		{
			primaryMenuItem.Enabled = false;
			pauseSelectedMenuItem.Enabled = false;
			openMenuItem.Enabled = false;
			return;
		}
		pauseSelectedMenuItem.Enabled = hasSelection;
		openMenuItem.Enabled = hasSelection;
		primaryMenuItem.Enabled = false;
		if (AllSelectedInitial)
		{
			primaryMenuItem.Enabled = true;
			primaryMenuItem.Text = ResourceStrings.GetString(36916);
			primaryMenuItem.Images = IconSets5.FrameSet07;
			DpiScaling.ScaleToolStripItemImage(primaryMenuItem, 16, ControlDpi.Of(listView), IconSets5.FrameSet07);
			primaryMenuItem.ClickHandler = (sender, e) => CancelSelected();
			return;
		}
		if (AllSelectedPaused)
		{
			primaryMenuItem.Enabled = true;
			primaryMenuItem.Text = ResourceStrings.GetString(36948);
			primaryMenuItem.Images = IconSets5.FrameSet04;
			DpiScaling.ScaleToolStripItemImage(primaryMenuItem, 16, ControlDpi.Of(listView), IconSets5.FrameSet04);
			primaryMenuItem.ClickHandler = (sender, e) => ResetSelected();
			return;
		}
		if (AllSelectedSkipped)
		{
			primaryMenuItem.Enabled = true;
			primaryMenuItem.Text = ResourceStrings.GetString(39454);
			primaryMenuItem.Images = ImageArrayCatalog.ImageArray43;
			DpiScaling.ScaleToolStripItemImage(primaryMenuItem, 16, ControlDpi.Of(listView), ImageArrayCatalog.ImageArray43);
			primaryMenuItem.ClickHandler = (sender, e) => ResetSelected();
		}
	}

	private static void ResetSelected()
	{
		if (HasActiveBatch)
		{
			return;
		}
		CommonExtensions.ForEach(SelectedItems, item => item.ResetSession());
		ScheduleRefresh(true);
	}

	private static void CancelSelected()
	{
		if (HasActiveBatch)
		{
			return;
		}
		CommonExtensions.ForEach(SelectedItems, item => item.Cancel());
		ScheduleRefresh(true);
	}

	private static void PauseSelected()
	{
		if (HasActiveBatch)
		{
			return;
		}
		CommonExtensions.ForEach(SelectedItems, item => item.Pause());
		Refresh();
		ScheduleRefresh(true);
	}

	private static void ResetAll()
	{
		if (HasActiveBatch)
		{
			return;
		}
		BaseRequest.sessionBlocked = false;
		CommonExtensions.ForEach(AllItems, item => item.ResetSession());
		ScheduleRefresh(true);
	}

	private static void CancelAll()
	{
		if (HasActiveBatch)
		{
			return;
		}
		CommonExtensions.ForEach(AllItems, item => item.Cancel());
		ScheduleRefresh(true);
	}

	private static void PauseAll()
	{
		if (HasActiveBatch)
		{
			return;
		}
		CommonExtensions.ForEach(AllItems, item => item.Pause());
		Refresh();
		ScheduleRefresh(true);
	}

	private static void OpenSelected()
	{
		if (listView.SelectedIndices.Count == 0)
		{
			return;
		}
		BaseRequest item = visibleItems[listView.SelectedIndices[0]];
		Process.Start(ResourceStrings.GetString(39066), ResourceStrings.GetString(40230) + item.Secret);
	}

	public static void RunOnBatch(Action action)
	{
		ActionBatch batch = activeBatch;
		if (batch == null)
		{
			action();
			return;
		}
		batch.ScheduleAction(action);
	}

	public static void SetFilterMode(int mode)
	{
		if (filterMode == mode)
		{
			return;
		}
		filterMode = mode;
		ScheduleRefresh(true);
	}

	internal static BaseRequest[] GetExcluding(int[] states)
	{
		lock (entries)
		{
			return entries.Values.Where(item => !states.Contains(item.state)).ToArray();
		}
	}

	public static void RestartFinished()
	{
		if (HasActiveBatch)
		{
			return;
		}
		BaseRequest.sessionBlocked = false;
		CommonExtensions.ForEach(GetExcluding(new int[] { 1, 0 }), item => item.ResetSession());
		ScheduleRefresh(true);
	}

	public static void RestartPaused()
	{
		if (HasActiveBatch)
		{
			return;
		}
		CommonExtensions.ForEach(GetExcluding(new int[] { 2 }), item => item.Cancel());
		ScheduleRefresh(true);
	}

	public static void StartBatch()
	{
		if (!IsAttached)
		{
			return;
		}
		if (invoker.InvokeRequired)
		{
			RunOnUiThread(StartBatch);
			return;
		}
		if (HasActiveBatch)
		{
			return;
		}
		activeBatch = new ActionBatch(GetExcluding(new int[] { 3 }))
		{
			Completed = OnRemovalRequested
		};
		batchPool.Dispatch(activeBatch);
		ContentsChanged?.Invoke();
	}

	private static void OnRemovalRequested(object sender, EventArgs e)
	{
		BaseRequest request = (BaseRequest)sender;
		request.ScheduleAction(() => RunOnUiThread(() => OnBatchDone(request)));
	}

	private static void OnBatchDone(BaseRequest request)
	{
		if (request != activeBatch)
		{
			return;
		}
		activeBatch = null;
		ScheduleRefresh(true);
		WriteCatalogIfIdle();
		if (!request.IsSucceeded)
		{
			ErrorReporter.ShowError(request);
		}
	}

	private static void OnItemChanged(object sender, ValueEventArgs e)
	{
		if (!IsAttached || !e.Value.reportErrors || e.Value is CatalogWriter)
		{
			return;
		}
		if (!invoker.InvokeRequired)
		{
			ApplyItem(e.Value);
			return;
		}
		lock (incoming)
		{
			if (!IsAttached || invoker.IsDisposed)
			{
				return;
			}
			incoming.Enqueue(e.Value);
			if (incoming.Count == 1)
			{
				invoker.BeginInvoke(new Action(DrainIncoming));
			}
		}
	}

	private static void DrainIncoming()
	{
		if (!IsAttached)
		{
			return;
		}
		lock (incoming)
		{
			try
			{
				int count = Math.Min(1024, incoming.Count);
				for (int i = 0; i < count; i++)
				{
					ApplyItem(incoming.Dequeue());
				}
			}
			finally
			{
				drainTimer.Enabled = incoming.Count > 0 || pageLoader != null;
			}
			if (incoming.Count > 0)
			{
				return;
			}
		}
		if (pageLoader != null && !pageLoader.IsBusy)
		{
			OnPageLoaded(pageLoader);
		}
		WriteCatalogIfIdle();
	}

	private static void ApplyItem(BaseRequest item)
	{
		if (!IsAttached || item is CatalogWriter)
		{
			return;
		}
		lock (entries)
		{
			entries[item.InstanceId] = item;
		}
		if (item is RemoteDocumentBase)
		{
			statusPanel.ShowMessage(ResourceStrings.GetString(40148));
		}
		if (item is ResumableDownload)
		{
			statusPanel.ShowMessage(ResourceStrings.GetString(39941));
		}
		TaskbarProgress.RegisterTask(item);
	}

	private static void ScheduleRefresh(bool force = false)
	{
		if (!IsAttached)
		{
			return;
		}
		if (invoker.InvokeRequired)
		{
			RunOnUiThread(() => ScheduleRefresh(force));
			return;
		}
		if (!force && refreshWatch.ElapsedMilliseconds < 500L)
		{
			if (IsInitialized)
			{
				UpdateVisibleItems();
			}
			return;
		}
		RebuildItems();
		refreshWatch.Restart();
	}

	private static void RebuildItems()
	{
		List<BaseRequest> removed = new List<BaseRequest>();
		int activeCount = 0;
		bool rebuild = IsInitialized;
		if (rebuild)
		{
			pendingItems.Clear();
			ResetCounters();
		}
		lock (entries)
		{
			if (rebuild)
			{
				foreach (BaseRequest item in visibleItems)
				{
					if (entries.ContainsKey(item.InstanceId) && item.IsAllowedState && MatchesFilter(item))
					{
						pendingItems.Add(item);
					}
				}
			}
			foreach (BaseRequest item in entries.Values)
			{
				if (rebuild && !item.IsAllowedState)
				{
					removed.Add(item);
					continue;
				}
				if (item.IsSucceeded)
				{
					TaskbarProgress.SetTaskTotal(item);
				}
				else if (item.IsInitial)
				{
					activeCount++;
					TaskbarProgress.SetTaskProgress(item);
				}
				if (rebuild)
				{
					CountEntry(item);
					if (MatchesFilter(item) && !indexById.ContainsKey(item.InstanceId))
					{
						pendingItems.Add(item);
					}
				}
			}
		}
		if (rebuild)
		{
			if (!visibleItems.SequenceEqual(pendingItems))
			{
				ApplyView();
			}
			UpdateVisibleItems();
			ContentsChanged?.Invoke();
			if (modifiedCount < 1)
			{
				ContentsSettled?.Invoke();
			}
			removed.ForEach(RemoveEntry);
		}
		if (activeCount < 1)
		{
			TaskbarProgress.ClearTasks();
		}
	}

	private static bool MatchesFilter(BaseRequest item)
	{
		switch (filterMode)
		{
		case 0:
			return item.IsInitial;
		case 1:
			return item.IsNew;
		case 2:
			return item.IsPaused;
		case 3:
			return item.IsFailed;
		default:
			return true;
		}
	}

	public static void SortByColumn(int column)
	{
		if (sorter == null)
		{
			sorter = new ItemSorter();
		}
		sorter.Column = column;
		pendingItems.Clear();
		pendingItems.AddRange(visibleItems);
		ApplyView();
		ListViewExtensions.ApplySortIndicator(listView, column, sorter.Order);
	}

	private static void ApplyView()
	{
		bool allSelected = visibleItems.Count > 0 && listView.SelectedIndices.Count == visibleItems.Count;
		BaseRequest[] selected = allSelected ? Array.Empty<BaseRequest>() : SelectedItems;
		BaseRequest[] added = allSelected
			? pendingItems.Where(item => !indexById.ContainsKey(item.InstanceId)).ToArray()
			: Array.Empty<BaseRequest>();
		ListViewItem focusedItem = listView.FocusedItem;
		BaseRequest focused = focusedItem != null && focusedItem.Index >= 0 && focusedItem.Index < visibleItems.Count ? visibleItems[focusedItem.Index] : null;
		BaseRequest top = null;
		if (listView.View == View.Details)
		{
			ListViewItem topItem = listView.TopItem;
			if (topItem != null && topItem.Index >= 0 && topItem.Index < visibleItems.Count)
			{
				top = visibleItems[topItem.Index];
			}
		}
		if (sorter != null)
		{
			pendingItems.Sort((IComparer<BaseRequest>)sorter);
		}
		listView.BeginUpdate();
		try
		{
			listView.SelectedIndices.Clear();
			ClearItemCache();
			List<BaseRequest> previous = visibleItems;
			visibleItems = pendingItems;
			pendingItems = previous;
			indexById.Clear();
			for (int i = 0; i < visibleItems.Count; i++)
			{
				indexById.Add(visibleItems[i].InstanceId, i);
			}
			listView.VirtualListSize = visibleItems.Count;
			if (allSelected)
			{
				listView.SelectAll();
				foreach (BaseRequest item in added)
				{
					listView.SelectedIndices.Remove(indexById[item.InstanceId]);
				}
			}
			foreach (BaseRequest item in selected)
			{
				if (indexById.TryGetValue(item.InstanceId, out int index))
				{
					listView.SelectedIndices.Add(index);
				}
			}
			if (focused != null && indexById.TryGetValue(focused.InstanceId, out int focusIndex))
			{
				listView.Items[focusIndex].Focused = true;
			}
			if (top != null && indexById.TryGetValue(top.InstanceId, out int topIndex))
			{
				ListViewItem currentTop = listView.TopItem;
				int rows = topIndex - (currentTop == null ? 0 : currentTop.Index);
				int offset = rows * listView.GetItemRect(0).Height;
				NativeMethods.SendMessage(listView.Handle, 4116u, IntPtr.Zero, new IntPtr(offset));
			}
			listView.Invalidate();
		}
		finally
		{
			listView.EndUpdate();
		}
	}

	private static void OnRetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
	{
		if (e.ItemIndex < 0 || e.ItemIndex >= visibleItems.Count)
		{
			e.Item = new ListViewItem(new string[]
			{
				"",
				"",
				"",
				"",
				"",
				""
			});
			return;
		}
		if (!itemCache.TryGetValue(e.ItemIndex, out TransferListItem item))
		{
			if (itemCache.Count >= 512)
			{
				ClearItemCache();
			}
			item = new TransferListItem(visibleItems[e.ItemIndex]);
			itemCache.Add(e.ItemIndex, item);
		}
		item.UpdateDisplay(false);
		e.Item = item;
	}

	private static void OnSearchForVirtualItem(object sender, SearchForVirtualItemEventArgs e)
	{
		if (!e.IsTextSearch || visibleItems.Count == 0)
		{
			return;
		}
		for (int i = 0; i < visibleItems.Count; i++)
		{
			int index = (Math.Max(0, e.StartIndex) + i) % visibleItems.Count;
			string text = TransferListItem.DisplayName(visibleItems[index]);
			bool found = e.IsPrefixSearch
				? text.StartsWith(e.Text, StringComparison.CurrentCultureIgnoreCase)
				: text.IndexOf(e.Text, StringComparison.CurrentCultureIgnoreCase) >= 0;
			if (found)
			{
				e.Index = index;
				return;
			}
		}
	}

	private static void ClearItemCache()
	{
		foreach (TransferListItem item in itemCache.Values)
		{
			item.DisposeProgressBar();
		}
		itemCache.Clear();
	}

	private static void UpdateVisibleItems()
	{
		if (!IsAttached || !listView.IsHandleCreated || listView.View != View.Details || visibleItems.Count == 0)
		{
			return;
		}
		ListViewItem topItem = listView.TopItem;
		int first = Math.Max(0, topItem == null ? 0 : topItem.Index);
		int rowHeight = Math.Max(1, listView.GetItemRect(first).Height);
		int last = Math.Min(visibleItems.Count - 1, first + listView.ClientSize.Height / rowHeight + 1);
		foreach (KeyValuePair<int, TransferListItem> pair in itemCache)
		{
			if (pair.Key < first || pair.Key > last)
			{
				pair.Value.HideProgressBar();
			}
		}
		for (int i = first; i <= last; i++)
		{
			((TransferListItem)listView.Items[i]).UpdateDisplay(true);
		}
		listView.RedrawItems(first, last, true);
	}

	private static void RemoveEntry(BaseRequest item)
	{
		lock (entries)
		{
			entries.Remove(item.InstanceId);
			TaskbarProgress.SetTaskTotal(item);
			if (entries.Count < 1)
			{
				TaskbarProgress.ClearTasks();
			}
		}
	}

	private static void ResetCounters()
	{
		modifiedCount = 0;
		addedCount = 0;
		unchangedCount = 0;
		removedCount = 0;
		totalCount = 0;
		TotalLength = 0L;
		TotalSize = 0L;
		TotalAllocated = 0L;
	}

	private static void CountEntry(BaseRequest item)
	{
		totalCount++;
		TotalLength += item.totalBytes;
		TotalSize += item.transferredBytes;
		TotalAllocated += item.pendingBytes;
		switch (item.state)
		{
		case 0:
			addedCount++;
			break;
		case 1:
			modifiedCount++;
			break;
		case 2:
			unchangedCount++;
			break;
		case 4:
			removedCount++;
			break;
		}
	}

	private sealed class ActionBatch : CommandBase
	{
		private readonly BaseRequest[] items;

		public ActionBatch(BaseRequest[] items)
		{
			this.items = items;
			maxAttempts = 0u;
			reportErrors = false;
			autoRetry = false;
		}

		protected override string BuildName()
		{
			return ResourceStrings.GetString(33633);
		}

		public override void Execute()
		{
			Exception firstError = null;
			foreach (BaseRequest item in items)
			{
				try
				{
					item.Pause();
				}
				catch (Exception ex)
				{
					if (firstError == null)
					{
						firstError = ex;
					}
					Logger.LogWarning(string.Format(ResourceStrings.GetString(33488), ex, item.InstanceId));
				}
			}
			HookRegistry.ResetAll();
			if (firstError != null)
			{
				throw new InvalidOperationException(ResourceStrings.GetString(33513), firstError);
			}
		}
	}
}
