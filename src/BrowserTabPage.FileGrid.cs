/*
 * Builds the tab's file grid and handles the mouse, keyboard and context-menu behaviour for it.
 * Hovering over a row's name text records a pending file path and restarts hoverTimer.
 * ShowPendingPreview later shows that file in the preview form near dragOrigin, and HidePreview
 * cancels or clears it. Double-click and Enter open the row's file through the shell. The single
 * context menu works in two modes: over a fixed column header it shows sort items and stores that
 * column in progress, and over rows it shows file items and stores the row in currentNode for the
 * click handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

internal sealed partial class BrowserTabPage : TabPage
{
	#region Methods

	#region Private

	private GridView BuildGrid()
	{
		GridView grid = new GridView();
		grid.InlineEditor.Cancelled += HandleCancel;
		grid.Painter = new IconCellPainter(grid);
		grid.Images = IconCache.GetImageList(ControlDpi.Of(this));

		// Row and header height are 1.5 times the measured label height, truncated; a label 16
		// pixels high gives 24-pixel rows.
		Size labelSize = TextRenderer.MeasureText(ResourceStrings.GetString(58452), this.Font);
		int rowHeight = (int)(labelSize.Height * 1.5);

		grid.RowOptions.AutoHeight = false;
		grid.RowOptions.Height = rowHeight;
		grid.Metrics.HeaderHeight = rowHeight;

		grid.Columns.AddRange(new ColumnItem[]
		{
			new ColumnItem(ResourceStrings.GetString(58493), ResourceStrings.GetString(58493)),
			new ColumnItem(ResourceStrings.GetString(58488), ResourceStrings.GetString(58466)),
			new ColumnItem(ResourceStrings.GetString(58475), ResourceStrings.GetString(60332)),
			new ColumnItem(ResourceStrings.GetString(60373), ResourceStrings.GetString(60383)),
			new ColumnItem(ResourceStrings.GetString(60387), "") { IsVisible = false },
			new ColumnItem(ResourceStrings.GetString(60393), ResourceStrings.GetString(60179)),
			new ColumnItem(ResourceStrings.GetString(60188), ResourceStrings.GetString(60229)),
			new ColumnItem(ResourceStrings.GetString(60234), ResourceStrings.GetString(61426)),
			new ColumnItem(ResourceStrings.GetString(58484), ResourceStrings.GetString(58484))
		});
		grid.Columns[ResourceStrings.GetString(58484)].Position = -1;

		grid.ContextMenuStrip = CreateContextMenu();

		grid.VerticalScrollBar.VisibleChanged += HandleLoad;
		grid.VerticalScrollBar.Scroll += HandleVerticalScroll;
		grid.HorizontalScrollBar.Scroll += HandleHorizontalScroll;

		grid.MouseMove += HandleGridMouseMove;
		grid.MouseLeave += HandleSelectionChanged;
		grid.MouseDown += HandleMouseDown;
		grid.MouseWheel += HandleMouseUp;
		grid.MouseDoubleClick += HandleGridDoubleClick;
		grid.KeyDown += HandleGridKeyDown;
		grid.SortChanged += RefreshSortColumn;
		grid.SizeChanged += HandleResize;

		return grid;
	}

	/// <summary>
	/// Each exit path calls HidePreview, so moving off the header, off the name text or onto a
	/// non-previewable row cancels both a pending preview and a visible one.
	/// </summary>
	private void HandleGridMouseMove(object sender, MouseEventArgs e)
	{
		if (fileList == null || fileList.IsOverHeader(e.Location))
		{
			HidePreview();
			return;
		}

		RowItem row = (RowItem)fileList.GetNodeAt(e.Location);
		if (!IsOverNameText(row, e.Location))
		{
			HidePreview();
			return;
		}

		string file = GetRowFilePath(row);
		if (string.IsNullOrEmpty(file))
		{
			HidePreview();
			return;
		}

		int offset = DpiScaling.ScaleValue(18, dpi);
		dragOrigin = fileList.PointToScreen(new Point(e.X + offset, e.Y + offset));

		// When the preview already shows this file, it only follows the cursor, and the timer is
		// left alone.
		if ((imageCache != null)
			&& imageCache.Visible
			&& StringExtensions.EqualsIgnoreCase(imageCache.ImagePath, file))
		{
			// Move with cursor
			imageCache.PositionNear(dragOrigin);
			return;
		}

		// Leaving a running timer alone for the same file stops continuous motion over one name
		// from delaying the preview forever.
		if (StringExtensions.EqualsIgnoreCase(pendingPath, file) && (hoverTimer != null) && hoverTimer.Enabled)
			return;

		pendingPath = file;
		// Stop then Start restarts the countdown for the newly hovered file.
		hoverTimer?.Stop();
		hoverTimer?.Start();
	}

	/// <summary>
	/// Rebuilds the left edge of the first column's text the way the grid lays it out: column X
	/// minus horizontal scroll, plus padding, one indent per ancestor, the expander (dropped when
	/// no tree lines are drawn) and the row's image. It then tests the point against a box as wide
	/// as the measured text, clamped to the column.
	/// </summary>
	private bool IsOverNameText(RowItem row, Point point)
	{
		if ((row == null) || (fileList.Columns.ColumnArray.Length == 0))
			return false;

		ColumnItem nameColumn = fileList.Columns.ColumnArray[0];
		if (fileList.HitTestColumn(point).Column != nameColumn)
			return false;

		string text = Convert.ToString(row[nameColumn.DisplayRow]);
		if (string.IsNullOrEmpty(text))
			return false;

		int scroll = fileList.HorizontalScrollBar.Visible ? fileList.HorizontalScrollBar.Value : 0;

		Rectangle area = nameColumn.Area;
		int left = area.X - scroll;
		int right = area.Right - scroll;
		left += fileList.Metrics.CellPadding;

		for (TreeNode3 parent = row.Parent; parent != null; parent = parent.Parent)
			left += fileList.TreeOptions.Indent;

		left += fileList.ExpanderWidth;
		left += fileList.ExpanderMargin;
		if (!fileList.TreeOptions.ShowLines && !fileList.TreeOptions.ShowRootLines)
			left -= fileList.ExpanderWidth + fileList.ExpanderMargin;

		// The row's SortIndex is used as its image-list index; out-of-range values add no image
		// width.
		if ((fileList.Images != null) && (row.SortIndex >= 0) && (row.SortIndex < fileList.Images.Images.Count))
			left += fileList.Images.Images[row.SortIndex].Width + fileList.ImageSpacing;

		int availableWidth = right - left;
		if (availableWidth <= 0)
			return false;

		Size preferredSize = TextRenderer.MeasureText(text, fileList.Font);
		int textWidth = Math.Min(availableWidth, preferredSize.Width);
		int rowHeight = fileList.RowOptions.Height;
		int headerHeight = fileList.Metrics.HeaderHeight;
		// Integer division snaps the point to the top of its row; with a 24-pixel header and rows,
		// Y = 60 gives 24 + (36 / 24) * 24 = 48.
		Rectangle rect = new Rectangle(left, headerHeight + (point.Y - headerHeight) / rowHeight * rowHeight, textWidth, rowHeight);

		return rect.Contains(point);
	}

	private void HandleGridDoubleClick(object sender, MouseEventArgs e)
	{
		if (MouseButtons.Left != e.Button || (fileList == null))
			return;

		RowItem row = fileList.GetNodeAt(e.Location) as RowItem;
		OpenItem(row);
	}

	/// <summary>
	/// Reads pendingPath only after stopping the timer, and gives up quietly if the file has gone
	/// since it was hovered.
	/// </summary>
	private void ShowPendingPreview(object sender, EventArgs e)
	{
		hoverTimer.Stop();

		string file = pendingPath;
		if (string.IsNullOrEmpty(file) || !File.Exists(file))
			return;

		try
		{
			// If there's no form, create one
			if ((imageCache == null) || imageCache.IsDisposed)
				imageCache = new ImagePreviewForm();
			imageCache.ShowAt(file, dragOrigin, dpi);
		}
		catch (Exception ex)
		{
			// A failure to show the preview is logged and treated like leaving the row, which
			// clears pendingPath.
			Logger.LogWarning(ResourceStrings.GetString(61152) + ex);
			HidePreview();
		}
	}

	/// <summary>
	/// Clearing pendingPath makes the next hover over the same file start a fresh timer rather than
	/// being skipped.
	/// </summary>
	private void HidePreview()
	{
		pendingPath = null;
		hoverTimer?.Stop();

		if (imageCache != null)
		{
			if (!imageCache.IsDisposed)
				imageCache.HideAndClear();
		}
	}

	private string GetRowFilePath(RowItem row)
	{
		string file = FindExistingPath(row?.Item);
		if (string.IsNullOrEmpty(file) || !IsPreviewableFile(file))
			return null;

		return file;
	}

	/// <summary>
	/// Returns the first candidate from EnumeratePaths that is rooted and names an existing file;
	/// folders and nodes with no such path give null.
	/// </summary>
	private string FindExistingPath(TreeNode2 node)
	{
		if ((node == null) || node.IsFolder)
			return null;

		foreach (string candidate in EnumeratePaths(node))
		{
			if (string.IsNullOrEmpty(candidate))
				continue;

			// Path methods can throw on malformed candidates; the error is swallowed so the next
			// candidate is still tried.
			try
			{
				if (!System.IO.Path.IsPathRooted(candidate))
					continue;

				if (File.Exists(candidate))
					return candidate;
			}
			catch
			{
			}
		}

		return null;
	}

	private static bool IsPreviewableFile(string file)
	{
		// GetExtension keeps the leading dot and gives an empty string for names without an
		// extension, and matching ignores case.
		return PreviewExtensions.Contains(System.IO.Path.GetExtension(file), StringComparer.OrdinalIgnoreCase);
	}

	private void OpenItem(RowItem row)
	{
		if ((row == null) || (row.Item == null) || row.Item.IsFolder)
			return;

		string file = FindExistingPath(row.Item);
		if (string.IsNullOrEmpty(file))
		{
			MessageBox.Show(ResourceStrings.GetString(60547), Messages.ServiceUrl, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			return;
		}

		// UseShellExecute makes the file open in its associated application instead of being run
		// as an executable.
		Process.Start(new ProcessStartInfo(file) { UseShellExecute = true });
	}

	/// <summary>
	/// Enter opens the focused row and Ctrl+Enter calls OpenLink on it. Delete picks mode 0, 1 or 2
	/// for no modifier, Ctrl or Shift. Any other modifier mix is not marked handled, so the grid
	/// keeps its default behaviour.
	/// </summary>
	private void HandleGridKeyDown(object sender, KeyEventArgs e)
	{
		if ((Keys.Return == e.KeyCode) && (Keys.None == e.Modifiers))
		{
			OpenItem(fileList.FocusedNode as RowItem);
			e.Handled = true;
			// SuppressKeyPress also stops the KeyPress that would follow.
			e.SuppressKeyPress = true;
			return;
		}

		if ((Keys.Return == e.KeyCode) && (Keys.Control == e.Modifiers))
		{
			OpenLink(fileList.FocusedNode as RowItem);
			e.Handled = true;
			e.SuppressKeyPress = true;
			return;
		}

		if (Keys.Delete != e.KeyCode)
			return;

		int? mode = null;
		if (Keys.None == e.Modifiers)
			mode = 0;
		else if (Keys.Control == e.Modifiers)
			mode = 1;
		else if (Keys.Shift == e.Modifiers)
			mode = 2;

		if (!mode.HasValue)
			return;

		RunOnSelection(mode.Value);
		e.Handled = true;
		e.SuppressKeyPress = true;
	}

	/// <summary>
	/// Does nothing while retryCount is 0. Otherwise it resets through SetSortColumn(0) and
	/// re-sorts only when the changed column is the one GetRootFolder returns.
	/// </summary>
	private void RefreshSortColumn(ColumnItem column)
	{
		if (retryCount == 0)
			return;

		SetSortColumn(0);
		if (column == GetRootFolder())
			fileList.Resort();
	}

	/// <summary>
	/// Items are found again later by their Name keys, so HandleContextMenuOpening and the
	/// visibility helpers depend on these names staying in step.
	/// </summary>
	private ContextMenuStrip CreateContextMenu()
	{
		ContextMenu menu = new ContextMenu();

		AppMenuItem copyPathItem = new AppMenuItem() { Name = ResourceStrings.GetString(60512), Text = ResourceStrings.GetString(54169) };
		copyPathItem.ImagesProvider = DelegateCache.Instance.LoadImages;
		copyPathItem.ShortcutKeyDisplayString = ResourceStrings.GetString(54192);
		copyPathItem.ClickHandler = CopyPath;

		menu.MenuItems = new ToolStripItem[]
		{
			copyPathItem,
			new AppMenuItem() { Name = ResourceStrings.GetString(54202), Text = ResourceStrings.GetString(54184), Images = ImageArrayCatalog.ImageArray33, ShortcutKeyDisplayString = ResourceStrings.GetString(54223), ClickHandler = OpenItem },
			new ToolStripSeparator() { Name = ResourceStrings.GetString(54260) },
			new AppMenuItem() { Name = ResourceStrings.GetString(54240), Text = ResourceStrings.GetString(54021), Images = ImageSets.FirstImages },
			new ToolStripSeparator() { Name = ResourceStrings.GetString(54076) },
			new AppMenuItem()
			{
				Name = ResourceStrings.GetString(53910),
				Text = ResourceStrings.GetString(57168),
				Images = ImageArrayCatalog.ImageArray17,
				DropDownItems =
				{
					new AppMenuItem() { Name = ResourceStrings.GetString(57177), Text = ResourceStrings.GetString(57205), ShortcutKeyDisplayString = ResourceStrings.GetString(57185), ClickHandler = ViewModeAll },
					new AppMenuItem() { Name = ResourceStrings.GetString(57197), Text = ResourceStrings.GetString(56964), ShortcutKeyDisplayString = ResourceStrings.GetString(57019), ClickHandler = ViewModeOne },
					new AppMenuItem() { Name = ResourceStrings.GetString(56994), Text = ResourceStrings.GetString(57051), ShortcutKeyDisplayString = ResourceStrings.GetString(57075), ClickHandler = ViewModeTwo }
				}
			},
			new ToolStripSeparator() { Name = ResourceStrings.GetString(57081) },
			new AppMenuItem() { Name = ResourceStrings.GetString(57064), Text = ResourceStrings.GetString(56839), ClickHandler = SortAscending },
			new AppMenuItem() { Name = ResourceStrings.GetString(56887), Text = ResourceStrings.GetString(56869), ClickHandler = SortDescending },
			new ToolStripSeparator() { Name = ResourceStrings.GetString(56916) },
			new AppMenuItem() { Name = ResourceStrings.GetString(56897), Text = ResourceStrings.GetString(56947), ClickHandler = CheckAll },
			new AppMenuItem() { Name = ResourceStrings.GetString(56928), Text = ResourceStrings.GetString(56733), ClickHandler = UncheckAll }
		};
		menu.OpeningHandler = HandleContextMenuOpening;

		return menu;
	}

	private void HandleContextMenuOpening(object sender, CancelEventArgs e)
	{
		ContextMenuStrip menu = (ContextMenuStrip)sender;
		ColumnSpec hit = fileList.HitTestColumn(fileList.PointToClient(Control.MousePosition));

		// Header mode: a hidden column cancels the menu; otherwise only the sort items are
		// prepared.
		if (IsSelectableHit(hit))
		{
			if (!hit.Column.IsVisible)
			{
				e.Cancel = true;
				return;
			}

			UpdateSortMenuItems(menu, hit.Column);
			return;
		}

		// Row mode: progress is cleared so the sort handlers have no column to act on.
		SetFileMenuVisible(menu, true);
		SetEditMenuVisible(menu, false);
		progress = null;

		// The selected row wins over the focused one; with neither, the menu does not open.
		RowItem row = fileList.GetSelectedNode() as RowItem ?? fileList.FocusedNode as RowItem;
		if ((row == null) || (row.Item == null))
		{
			e.Cancel = true;
			return;
		}

		// Focusing the row and storing it in currentNode lets the click handlers act on the row
		// the menu was opened for.
		currentNode = row;
		fileList.FocusedNode = row;

		string file = FindExistingPath(row.Item);
		menu.Items[ResourceStrings.GetString(56584)].Enabled = !row.Item.IsFolder && !string.IsNullOrEmpty(file);
		menu.Items[ResourceStrings.GetString(56666)].Enabled = !string.IsNullOrEmpty(file);

		ToolStripMenuItem openWithItem = (ToolStripMenuItem)menu.Items[ResourceStrings.GetString(56633)];
		bool visible = IsVisibleItem(row);
		openWithItem.Visible = visible;
		menu.Items[ResourceStrings.GetString(56622)].Visible = visible;
		if (visible)
			BuildMenu(openWithItem, row.Item);

		List<RowItem> items = GetSelectableItems(row);
		ToolStripMenuItem checkItem = (ToolStripMenuItem)menu.Items[ResourceStrings.GetString(56648)];
		// Check items are off while a filter is active. Each submenu entry is also checked with
		// ValidateItems for its own mode, 0, 1 or 2.
		checkItem.Enabled = !FilterActive && items.Any();
		checkItem.DropDownItems[ResourceStrings.GetString(56702)].Enabled = checkItem.Enabled && ValidateItems(items, 0);
		checkItem.DropDownItems[ResourceStrings.GetString(56682)].Enabled = checkItem.Enabled && ValidateItems(items, 1);
		checkItem.DropDownItems[ResourceStrings.GetString(56449)].Enabled = checkItem.Enabled && ValidateItems(items, 2);
		menu.Items[ResourceStrings.GetString(56506)].Visible = checkItem.Visible;
	}

	private bool IsSelectableHit(ColumnSpec hit)
	{
		// Only a hit whose mode has the Fixed flag and lacks the Flexible flag counts; a null hit
		// or column fails.
		return (hit?.Column != null)
			&& ((hit.Mode & ColumnSpec.DisplayMode.Fixed) != 0)
			&& ((hit.Mode & ColumnSpec.DisplayMode.Flexible) == 0);
	}

	private void UpdateSortMenuItems(ContextMenuStrip menu, ColumnItem column)
	{
		SetFileMenuVisible(menu, false);
		SetEditMenuVisible(menu, true);
		menu.Items[ResourceStrings.GetString(50111)].Visible = false;
		currentNode = null;
		// progress remembers the clicked column so GetSortOrder and SetSortOrder can use it after
		// the menu closes.
		progress = column;

		bool isRoot = column == GetRootFolder();
		// A column counts as sorted only when it is the grid's sort column and the direction is
		// not None; the check marks follow that.
		bool sorted = (fileList.SortColumn == column) && (SortOrder.None != fileList.SortDirection);

		menu.Items[ResourceStrings.GetString(50094)].Enabled = column.IsVisible;
		menu.Items[ResourceStrings.GetString(50141)].Enabled = column.IsVisible;
		((ToolStripMenuItem)menu.Items[ResourceStrings.GetString(50094)]).Checked = sorted && (SortOrder.Ascending == fileList.SortDirection);
		((ToolStripMenuItem)menu.Items[ResourceStrings.GetString(50141)]).Checked = sorted && (SortOrder.Descending == fileList.SortDirection);

		// These three items appear only for the root column, and the two checkable ones mirror
		// retryCount 0 or 1.
		menu.Items[ResourceStrings.GetString(50123)].Visible = isRoot;
		menu.Items[ResourceStrings.GetString(49977)].Visible = isRoot;
		menu.Items[ResourceStrings.GetString(49932)].Visible = isRoot;
		((ToolStripMenuItem)menu.Items[ResourceStrings.GetString(49977)]).Checked = isRoot && sorted && (retryCount == 0);
		((ToolStripMenuItem)menu.Items[ResourceStrings.GetString(49932)]).Checked = isRoot && sorted && (retryCount == 1);
	}

	/// <summary>
	/// This helper and SetEditMenuVisible are always called with opposite values, so each menu mode
	/// hides the other's items.
	/// </summary>
	private void SetFileMenuVisible(ContextMenuStrip menu, bool visible)
	{
		string[] names = new string[]
		{
			ResourceStrings.GetString(49985),
			ResourceStrings.GetString(50038),
			ResourceStrings.GetString(50020),
			ResourceStrings.GetString(49808),
			ResourceStrings.GetString(49797),
			ResourceStrings.GetString(49842)
		};

		foreach (string name in names)
			menu.Items[name].Visible = visible;
	}

	private void SetEditMenuVisible(ContextMenuStrip menu, bool visible)
	{
		string[] names = new string[]
		{
			ResourceStrings.GetString(49827),
			ResourceStrings.GetString(47466),
			ResourceStrings.GetString(47244),
			ResourceStrings.GetString(48372),
			ResourceStrings.GetString(41482),
			ResourceStrings.GetString(41532)
		};

		foreach (string name in names)
			menu.Items[name].Visible = visible;
	}

	/// <summary>
	/// Gives the current direction when the menu's column is already sorted, and Ascending
	/// otherwise.
	/// </summary>
	private SortOrder GetSortOrder()
	{
		if ((fileList.SortColumn != progress) || (SortOrder.None == fileList.SortDirection))
			return SortOrder.Ascending;

		return fileList.SortDirection;
	}

	private void SetSortOrder(SortOrder order)
	{
		if (progress == null)
			return;

		// Any column other than the root one first resets through SetSortColumn(0) before the grid
		// sorts by it.
		if (progress != GetRootFolder())
			SetSortColumn(0);

		fileList.Sort(progress, order);
	}

	#endregion Private

	#endregion Methods
}
