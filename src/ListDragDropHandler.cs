/*
 * Lets the user drag list view rows whose tags are Cookie objects onto a folder row, empty list
 * space, a row whose text matches a resource string, or a tree node, and hands the drop to
 * EventDispatcher as a PathMapping that copies or moves. OnItemDrag builds a DragPayload and runs
 * the modal DoDragDrop. While that runs, payload is non-null, and the drag-over, drop and timer
 * handlers use it to recognise their own drag by its token. Each drag-over hit-tests the control,
 * sets the effect, highlights an accepting target and starts a timer that scrolls near the top or
 * bottom edge. StopScrolling clears the timer, the scroll target and the highlight, and disposing
 * either control detaches the control handlers and disposes the timer.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
internal sealed class ListDragDropHandler
{
	private readonly ListView listView;

	private readonly TreeView treeView;

	private readonly Timer scrollTimer;

	/// <summary>
	/// Set only while DoDragDrop runs in OnItemDrag, and null at any other time, so IsOwnData turns
	/// down data from any drag not started here.
	/// </summary>
	private DragPayload payload;

	private Control scrollTarget;

	/// <summary>
	/// The row and node currently marked as the drop target, kept so SetHighlight can unmark the
	/// old one before marking a new one.
	/// </summary>
	private ListViewItem highlightedItem;

	private TreeNode highlightedNode;

	public ListDragDropHandler(ListView listView, TreeView treeView)
	{
		scrollTimer = new Timer
		{
			Interval = 150
		};
		this.listView = listView;
		this.treeView = treeView;
		this.listView.ItemDrag += OnItemDrag;
		this.listView.DragEnter += OnDragOver;
		this.listView.DragOver += OnDragOver;
		this.listView.DragDrop += OnDragDrop;
		this.treeView.AllowDrop = true;
		this.treeView.DragEnter += OnDragOver;
		this.treeView.DragOver += OnDragOver;
		this.treeView.DragDrop += OnDragDrop;
		this.listView.DragLeave += OnDragLeave;
		this.treeView.DragLeave += OnDragLeave;
		scrollTimer.Tick += OnTimerTick;
		this.listView.Disposed += OnDisposed;
		this.treeView.Disposed += OnDisposed;
	}

	private void OnItemDrag(object sender, ItemDragEventArgs args)
	{
		// A drag needs the left button, a current entry and a non-empty session path.
		if (args.Button != MouseButtons.Left || !EntryStore.HasCurrent || string.IsNullOrEmpty(SessionState.Path))
		{
			return;
		}
		payload = new DragPayload(EntryStore.Current, SessionState.Info, (from ListViewItem item in listView.SelectedItems
			select item.Tag).OfType<Cookie>());
		// The drag starts only if at least one selected row is tagged with a Cookie.
		if (payload.Items.Length == 0)
		{
			payload = null;
			return;
		}
		try
		{
			DataObject dataObject = new DataObject();
			dataObject.SetData(ResourceStrings.GetString(54336), false, payload.Token);
			// DoDragDrop blocks until the drop or cancel, so payload stays set while the drag
			// handlers run; finally clears it and the highlight even if the drag throws.
			listView.DoDragDrop(dataObject, DragDropEffects.Copy | DragDropEffects.Move);
		}
		finally
		{
			payload = null;
			this.StopScrolling();
		}
	}

	private bool IsOwnData(IDataObject data)
	{
		if (payload != null && data != null && data.GetDataPresent(ResourceStrings.GetString(55937), false) && data.GetData(ResourceStrings.GetString(55937), false) is string strA)
		{
			// A matching token ties the data to this handler's own drag, not to another drag that
			// carries the same format.
			return string.Equals(strA, payload.Token);
		}
		return false;
	}

	private static DragDropEffects ResolveEffect(int keyState, DragDropEffects allowedEffect)
	{
		// Bit 8 is Ctrl and bit 4 is Shift, as KeyState builds them. Shift alone (4) gives 2,
		// Move; Ctrl, Ctrl+Shift (12) or no key gives 1, Copy. Masking with allowedEffect turns
		// Move into None when only Copy is allowed.
		return (DragDropEffects)((int)allowedEffect & (((keyState & 8) == 0 && (keyState & 4) != 0) ? 2 : 1));
	}

	// Mono's X11 drag and drop hands every event a KeyState of 0: there the Shift and Ctrl keys are read from the keyboard.
	private static int KeyState(DragEventArgs args)
	{
		Keys keys = Control.ModifierKeys;
		return args.KeyState | (((keys & Keys.Shift) != 0) ? 4 : 0) | (((keys & Keys.Control) != 0) ? 8 : 0);
	}

	private void OnDragOver(object sender, DragEventArgs args)
	{
		if (!this.IsOwnData(args.Data))
		{
			this.StopScrolling();
			return;
		}
		Control control = (Control)sender;
		Point point = control.PointToClient(new Point(args.X, args.Y));
		NameValueEntry target = this.HitTest(control, point, out var listViewItem, out var treeNode);
		args.Effect = this.CanDropOn(target) ? ResolveEffect(KeyState(args), args.AllowedEffect) : DragDropEffects.None;
		// Only targets that accept the drop are highlighted.
		this.SetHighlight((args.Effect != DragDropEffects.None) ? listViewItem : null, (args.Effect != DragDropEffects.None) ? treeNode : null);
		scrollTarget = control;
		// The timer scrolls even while the mouse rests and no drag-over event arrives.
		scrollTimer.Start();
	}

	private bool CanDropOn(NameValueEntry target)
	{
		if (EntryStore.HasCurrent)
		{
			return payload?.CanDropOn(EntryStore.Current, target) == true;
		}
		return false;
	}

	private NameValueEntry HitTest(Control control, Point point, out ListViewItem item, out TreeNode node)
	{
		item = null;
		node = null;
		// Points outside the client area, which AutoScroll can pass in, have no target.
		if (!control.ClientRectangle.Contains(point))
		{
			return null;
		}
		if (control == treeView)
		{
			node = treeView.GetNodeAt(point);
			if (node != null)
			{
				return new NameValueEntry(node.Text);
			}
			return null;
		}
		// Points over the column header are not a target.
		if (point.Y < this.GetHeaderHeight())
		{
			return null;
		}
		item = listView.GetItemAt(point.X, point.Y);
		if (item == null)
		{
			// Empty space below the rows targets the current session location itself.
			return new NameValueEntry(SessionState.Path, SessionState.Title);
		}
		if (item.Tag is Cookie cookie)
		{
			// Only folder rows take drops; other Cookie rows return null.
			if (!cookie.IsFolder)
			{
				return null;
			}
			return new NameValueEntry(SessionState.Path, cookie.Name);
		}
		// An untagged row takes drops only when its text matches this resource string, and its
		// target is built by UrlHelper.GetDirectory from the session title.
		if (item.Text != ResourceStrings.GetString(55811))
		{
			return null;
		}
		return new NameValueEntry(SessionState.Path, UrlHelper.GetDirectory(SessionState.Title, ResourceStrings.GetString(55912)));
	}

	private int GetHeaderHeight()
	{
		// Returns 0 when the header bounds cannot be read, so the whole client area counts as
		// rows.
		if (!NativeMethods.TryGetHeaderInfo(NativeMethods.SendMessage(listView.Handle, 4127u, IntPtr.Zero, IntPtr.Zero), out var headerInfo))
		{
			return 0;
		}
		return headerInfo.bottom;
	}

	private void OnDragDrop(object sender, DragEventArgs args)
	{
		if (!this.IsOwnData(args.Data))
		{
			return;
		}
		Control control = (Control)sender;
		NameValueEntry target = this.HitTest(control, control.PointToClient(new Point(args.X, args.Y)), out var listViewItem, out var treeNode);
		args.Effect = this.CanDropOn(target) ? ResolveEffect(KeyState(args), args.AllowedEffect) : DragDropEffects.None;
		// Scrolling and the highlight end before the effect is checked, so a refused drop also
		// leaves no mark.
		this.StopScrolling();
		if (args.Effect == DragDropEffects.None)
		{
			return;
		}
		// payload is copied and cleared before dispatch; a Move effect becomes the PathMapping's
		// final flag.
		DragPayload dropped = payload;
		payload = null;
		EventDispatcher.DispatchItems(dropped.Items, new PathMapping(dropped.SourceLocation.Key, dropped.SourceLocation.Value, target.Key, target.Value, args.Effect == DragDropEffects.Move), dropped.SourceEntry);
	}

	private void OnDragLeave(object sender, EventArgs args)
	{
		this.StopScrolling();
	}

	private void StopScrolling()
	{
		scrollTimer.Stop();
		scrollTarget = null;
		this.SetHighlight(null, null);
	}

	private void SetHighlight(ListViewItem item, TreeNode node)
	{
		// The old row is unmarked by sending state 0 under the same mask and the new one marked
		// with state equal to the mask; the ListView checks skip rows no longer in this list.
		if (highlightedItem != item)
		{
			if (listView.IsHandleCreated && !listView.IsDisposed)
			{
				NativeMethods.ListItemInfo itemInfo = default(NativeMethods.ListItemInfo);
				itemInfo.StateMask = 8u;
				if (highlightedItem?.ListView == listView)
				{
					NativeMethods.SendItemMessage(listView.Handle, 4139u, new IntPtr(highlightedItem.Index), ref itemInfo);
				}
				if (item?.ListView == listView)
				{
					itemInfo.State = itemInfo.StateMask;
					NativeMethods.SendItemMessage(listView.Handle, 4139u, new IntPtr(item.Index), ref itemInfo);
				}
			}
			highlightedItem = item;
		}
		if (highlightedNode != node)
		{
			if (treeView.IsHandleCreated && !treeView.IsDisposed)
			{
				// When node is null a zero handle is sent, which clears the tree's mark.
				NativeMethods.SendMessage(treeView.Handle, 4363u, new IntPtr(8), node?.Handle ?? IntPtr.Zero);
			}
			highlightedNode = node;
		}
	}

	private void AutoScroll(Point screenPoint)
	{
		Control control = scrollTarget;
		// A tick after the drag has ended or the control is gone stops the timer.
		if (control == null || control.IsDisposed || payload == null)
		{
			this.StopScrolling();
			return;
		}
		Point point = control.PointToClient(screenPoint);
		if (!control.ClientRectangle.Contains(point))
		{
			this.StopScrolling();
			return;
		}
		// The edge band is 24 pixels at 96 DPI, scaled; at 144 DPI it is 24*144/96 = 36 pixels.
		int num = Math.Max(1, 24 * ControlDpi.Of(control) / 96);
		int top = ((control == listView) ? this.GetHeaderHeight() : 0);
		// With a header 20 high, a 36 band and a client height of 300: Y below 56 scrolls up (-1),
		// Y at 264 or more scrolls down (1), anything between does nothing.
		int num2 = ((point.Y < top + num) ? (-1) : ((point.Y >= control.ClientSize.Height - num) ? 1 : 0));
		if (num2 == 0)
		{
			return;
		}
		if (control == listView)
		{
			if (listView.TopItem != null)
			{
				// The list scrolls by one row's height in pixels per tick.
				NativeMethods.SendMessage(listView.Handle, 4116u, IntPtr.Zero, new IntPtr(num2 * listView.TopItem.Bounds.Height));
			}
		}
		else if (control == treeView && treeView.TopNode != null)
		{
			// The tree moves TopNode one visible node per tick; at the first or last node it stays
			// put.
			TreeNode treeNode = ((num2 < 0) ? treeView.TopNode.PrevVisibleNode : treeView.TopNode.NextVisibleNode);
			if (treeNode != null)
			{
				treeView.TopNode = treeNode;
			}
		}
		// The content has moved under the cursor, so the target is hit-tested again.
		NameValueEntry target = this.HitTest(control, point, out var listViewItem, out var node);
		bool flag = this.CanDropOn(target);
		this.SetHighlight(flag ? listViewItem : null, flag ? node : null);
	}

	private void OnDisposed(object sender, EventArgs args)
	{
		this.StopScrolling();
		listView.ItemDrag -= OnItemDrag;
		listView.DragEnter -= OnDragOver;
		listView.DragOver -= OnDragOver;
		listView.DragDrop -= OnDragDrop;
		treeView.DragEnter -= OnDragOver;
		treeView.DragOver -= OnDragOver;
		treeView.DragDrop -= OnDragDrop;
		listView.DragLeave -= OnDragLeave;
		treeView.DragLeave -= OnDragLeave;
		listView.Disposed -= OnDisposed;
		treeView.Disposed -= OnDisposed;
		scrollTimer.Dispose();
		payload = null;
	}

	private void OnTimerTick(object sender, EventArgs args)
	{
		// Cursor.Position is in screen coordinates, which AutoScroll converts to the control's
		// client coordinates.
		this.AutoScroll(Cursor.Position);
	}
}
