/*
 * Shows one profile's resource items in a list and lets the user reload them, toggle an item's
 * enabled flag, fetch an item into a details dialog or remove items, each through a background
 * operation. Buttons, keys and double-clicks all lead to these operations, and the list loads
 * first when the form is shown. Every completion callback first moves back to the UI thread and
 * reports failure on the status label. The toggle, fetch and remove callbacks then reload the
 * list. SetBusy and SetButtons keep the toolbar matched to the selection.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

internal sealed partial class PageListForm : StatusDialog
{
	private static readonly Size DefaultDialogSize = new Size(640, 480);

	private readonly string _profile;

	public PageListForm(string profile)
		: base(DefaultDialogSize, null)
	{
		InitializeComponent();

		Shown += HandleShown;

		// The profile is stored before OnStart runs, because OnStart formats the label text with
		// it.
		_profile = profile;
		OnStart();
		OnStop();
	}

	/// <summary>
	/// Null unless exactly one row is selected, or when that row's Tag is not a ResourceItem.
	/// </summary>
	private ResourceItem SelectedItem
	{
		get
		{
			if (!listViewBuckets.HasSingleSelection)
			{
				return null;
			}

			return listViewBuckets.SelectedItems[0].Tag as ResourceItem;
		}
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	protected override PictureBox LogoBox
	{
		get { return pictureBox1; }
	}

	protected override Image[] ButtonImages
	{
		get { return LazyImageSets.NinthImages; }
	}

	protected override PictureBox FooterLogo
	{
		get { return pictureBox2; }
	}

	protected override Size BaseMinimumSize
	{
		get { return DefaultDialogSize; }
	}

	protected override void OnStart()
	{
		// string.Format fills any placeholders in the designer text with the profile name.
		labelBuckets.Text = string.Format(labelBuckets.Text, _profile);
	}

	protected override void OnStop()
	{
		linkLabelHelp.Click += HandleHelpClick;
		toolStripDeleteBucket.Click += HandleDeleteClick;
		toolStripDownload.Click += HandleFindClick;
		listViewBuckets.KeyUp += HandleKeyUp;
		toolStripButtonRefresh.Click += HandleRefreshClick;
		listViewBuckets.SelectedIndexChanged += ListViewSelectedIndexChanged;
		toolStripEdit.Click += FileEditClick;
		listViewBuckets.MouseDoubleClick += HandleListDoubleClick;
	}

	protected override ToolStripStatusLabel StatusLabel
	{
		get { return statusLabel; }
	}

	protected override void ApplyDpiScaling(int dpi)
	{
		base.ApplyDpiScaling(dpi);

		DpiScaling.ScaleToolStripIconSize(toolStripActions, 16, dpi);
		DpiScaling.ScaleToolStripItemImage(toolStripDownload, 16, dpi, ImageArrayCatalog.ImageArray06);
		DpiScaling.ScaleToolStripItemImage(toolStripEdit, 16, dpi, ImageArrayCatalog.ImageArray09);
		DpiScaling.ScaleToolStripItemImage(toolStripDeleteBucket, 16, dpi, ImageArrayCatalog.ImageArray17);
		DpiScaling.ScaleToolStripItemImage(toolStripButtonRefresh, 16, dpi, ImageArrayCatalog.ImageArray44);
	}

	#region Overrides of StatusDialog

	protected override void SetBusy(bool isBusy)
	{
		pictureBox2.Visible = isBusy;
		labelBuckets.Enabled = !isBusy;
		// Browse is enabled only when idle and the list has zero or one row; with two or more rows
		// it stays disabled.
		toolStripDownload.Enabled = !isBusy && listViewBuckets.Items.Count < 2;

		// Both buttons follow the busy state first, then SetButtons narrows them to the current
		// selection once idle.
		toolStripEdit.Enabled = !isBusy;
		toolStripDeleteBucket.Enabled = !isBusy;
		if (!isBusy)
		{
			SetButtons();
		}
	}

	private void SetButtons()
	{
		toolStripEdit.Enabled = listViewBuckets.HasSingleSelection;
		toolStripDeleteBucket.Enabled = listViewBuckets.HasSelection;

		if (listViewBuckets.HasSingleSelection)
		{
			// A single selection is checked just above, so SelectedItem is read here only when one
			// row is selected; the label depends on the item's enabled flag.
			toolStripEdit.Text = SelectedItem.IsEnabled
				? ResourceStrings.GetString(35108)
				: ResourceStrings.GetString(35120);
		}
	}

	#endregion

	private void GetBuckets()
	{
		BackgroundRunner.RunAsync(new ResourceListFetchOperation(_profile), OnBucketsLoaded);
	}

	private void OnBucketsLoaded(object sender, EventArgs e)
	{
		// The runner may call back on another thread, so the call is reposted to the UI thread and
		// this invocation returns.
		if (InvokeRequired)
		{
			BeginInvoke(new Action(() => OnBucketsLoaded(sender, e)));
			return;
		}

		var operation = (ResourceListFetchOperation)sender;
		if (operation.IsFailed)
		{
			ErrorReporter.ShowErrorWithStatus(operation, statusLabel);
			return;
		}

		LoadBuckets(operation.Results);
	}

	private void ToggleItem(ResourceItem item)
	{
		// A new item is sent with the profile as Name and the inverted flag, so the listed object
		// is left as it was and the reload shows the new state.
		BackgroundRunner.RunAsync(
			new ResourceItemCheckOperation(new ResourceItem { Name = _profile, Url = item.Url, IsEnabled = !item.IsEnabled }),
			OnItemToggled);
	}

	private void OnItemToggled(object sender, EventArgs e)
	{
		if (InvokeRequired)
		{
			BeginInvoke(new Action(() => OnItemToggled(sender, e)));
			return;
		}

		var operation = (BaseRequest)sender;
		if (operation.IsFailed)
		{
			ErrorReporter.ShowErrorWithStatus(operation, statusLabel);
			return;
		}

		GetBuckets();
	}

	private void FetchItem()
	{
		BackgroundRunner.RunAsync(new ResourceItemFetchOperation(_profile), OnItemFetched);
	}

	private void OnItemFetched(object sender, EventArgs e)
	{
		if (InvokeRequired)
		{
			BeginInvoke(new Action(() => OnItemFetched(sender, e)));
			return;
		}

		var operation = (ResourceItemFetchOperation)sender;
		if (operation.IsFailed)
		{
			ErrorReporter.ShowErrorWithStatus(operation, statusLabel);
			return;
		}

		// ShowDialog blocks until the dialog closes, and only then is the list reloaded.
		new DetailsDialog(operation.Item.Url, operation.Item.Label).ShowDialog();
		GetBuckets();
	}

	private void DeleteSelectedItems()
	{
		if (!listViewBuckets.HasSelection)
		{
			return;
		}

		// One confirmation covers every selected row.
		DialogResult result = MessageBox.Show(ResourceStrings.GetString(35227), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		if (DialogResult.Yes == result)
		{
			foreach (ListViewItem listItem in listViewBuckets.SelectedItems)
			{
				// Each row starts its own remove operation and each completion reloads the list,
				// so deleting three rows triggers three reloads.
				DeleteItem(listItem.Tag as ResourceItem);
			}
		}
	}

	private void DeleteItem(ResourceItem item)
	{
		BackgroundRunner.RunAsync(new ResourceItemRemoveOperation(new ResourceItem { Name = _profile, Url = item.Url }), OnItemDeleted);
	}

	private void OnItemDeleted(object sender, EventArgs e)
	{
		if (InvokeRequired)
		{
			BeginInvoke(new Action(() => OnItemDeleted(sender, e)));
			return;
		}

		var operation = (ResourceItemRemoveOperation)sender;
		if (operation.IsFailed)
		{
			ErrorReporter.ShowErrorWithStatus(operation, statusLabel);
			return;
		}

		GetBuckets();
	}

	private void LoadBuckets(ResourceItem[] buckets)
	{
		// Clearing first makes each load replace the rows instead of appending to them.
		listViewBuckets.Items.Clear();

		listViewBuckets.Items.AddRange(buckets.Select(bucket =>
			new ListViewItem(new[] { bucket.Url, bucket.Path })
			{
				// Disabled items are drawn in gray, and the Tag keeps the item for SelectedItem
				// and deletion.
				ForeColor = bucket.IsEnabled ? SystemColors.WindowText : SystemColors.GrayText,
				Tag = bucket
			}).ToArray());
	}

	private void HandleShown(object sender, EventArgs e)
	{
		GetBuckets();
	}

	private void HandleHelpClick(object sender, EventArgs e)
	{
		ShowHelpTopic(Endpoints.LegalLinks.Privacy);
	}

	private void HandleRefreshClick(object sender, EventArgs e)
	{
		GetBuckets();
	}

	private void HandleListDoubleClick(object sender, MouseEventArgs e)
	{
		// PerformClick reuses the Edit button's handler, so a double-click toggles the selected
		// item.
		toolStripEdit.PerformClick();
	}

	private void ListViewSelectedIndexChanged(object sender, EventArgs eventArgs)
	{
		SetButtons();
	}

	private void HandleKeyUp(object sender, KeyEventArgs e)
	{
		// Delete, Insert and F2 map to the Delete, Browse and Edit buttons through PerformClick.
		if (Keys.Delete == e.KeyCode)
		{
			toolStripDeleteBucket.PerformClick();
		}

		if (Keys.Insert == e.KeyCode)
		{
			toolStripDownload.PerformClick();
		}

		if (Keys.F2 == e.KeyCode)
		{
			toolStripEdit.PerformClick();
		}
	}

	private void FileEditClick(object sender, EventArgs e)
	{
		ToggleItem(SelectedItem);
	}

	private void HandleFindClick(object sender, EventArgs e)
	{
		FetchItem();
	}

	private void HandleDeleteClick(object sender, EventArgs e)
	{
		DeleteSelectedItems();
	}
}
