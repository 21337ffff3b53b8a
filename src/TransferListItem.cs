/*
 * Shows one request as a list row whose columns hold name, size, percent, a progress cell, status
 * text and pending bytes. The constructor fills them once. UpdateDisplay refreshes them, hands
 * status and icon to UpdateText, and places a lazily created progress bar over column 3 while the
 * request is in its initial state. The bar is a child of the ListView, so Remove disposes it
 * before the row leaves the list.
 */
using System.Drawing;
using System.Windows.Forms;

sealed class TransferListItem : ListViewItem
{
	private ThemedProgressBar progressBar;
	private BaseRequest record;
	public BaseRequest Record
	{
		get
		{
			return record;
		}
		set
		{
			record = value;
		}
	}
	public TransferListItem(BaseRequest request)
	{
		Record = request;
		Text = TransferListItem.DisplayName(request);
		// Subitems 1 to 5 are added in column order; a totalBytes of -1 leaves the size blank.
		SubItems.Add(((request.totalBytes == -1L) ? "" : ByteSizeFormatter.FormatBytes(request.totalBytes)));
		SubItems.Add("");
		SubItems.Add("");
		SubItems.Add(TransferListItem.BuildSubtitle(request));
		SubItems.Add("");
		this.UpdateImageIndex();
	}
	public static string DisplayName(BaseRequest request)
	{
		string displayName = request.DisplayName;
		if (!string.IsNullOrEmpty(displayName))
		{
			return displayName;
		}
		return request.Host;
	}
	public static string BuildSubtitle(BaseRequest request)
	{
		string text = LabelTable.Instance[request.state];
		string errorSummary = request.ErrorSummary;
		if (!string.IsNullOrEmpty(errorSummary))
		{
			return text + ResourceStrings.GetString(39615) + errorSummary;
		}
		return text;
	}
	private void UpdateImageIndex()
	{
		// Most kinds get a normal/failed pair of images, and the first matching check wins.
		// ItemTask uses 6 whether failed or not.
		bool skipped = Record.IsFailed;
		if (Record is ResumableDownload)
		{
			ImageIndex = (skipped ? 1 : 0);
			return;
		}
		if (Record is RemoteDocumentBase)
		{
			ImageIndex = (skipped ? 3 : 2);
			return;
		}
		if (Record is StepExecutor)
		{
			ImageIndex = ((!skipped) ? 4 : 5);
			return;
		}
		if (Record is ItemTask)
		{
			ImageIndex = 6;
			return;
		}
		if (Record is ItemBatchTask || Record is DataLoadJob || Record is PageWalker)
		{
			ImageIndex = (skipped ? 8 : 7);
			return;
		}
		ImageIndex = (skipped ? 10 : 9);
	}
	public void UpdateDisplay(bool updateProgressBar = true)
	{
		// With no transferred bytes the percent cell keeps its previous text.
		if (Record.transferredBytes > 0L)
		{
			float num = Record.GetProgress();
			SubItems[2].Text = ((num > 0.001f) ? string.Format(ResourceStrings.GetString(39670), num) : string.Empty);
		}
		this.UpdateText(false);
		Text = TransferListItem.DisplayName(Record);
		if (Record.totalBytes != -1L)
		{
			SubItems[1].Text = ByteSizeFormatter.FormatBytes(Record.totalBytes);
		}
		// The pending column shows a size only for a request in its initial state with pending
		// bytes above zero.
		SubItems[5].Text = ((Record.IsInitial && Record.pendingBytes > 0L) ? ByteSizeFormatter.FormatBytes(Record.pendingBytes) + ResourceStrings.GetString(39659) : string.Empty);
		if (updateProgressBar)
		{
			this.UpdateProgressBar();
		}
	}
	public void UpdateText(bool hideProgressBar = false)
	{
		string text = TransferListItem.BuildSubtitle(Record);
		// The icon follows the state, which the text shows (setting it again on every paint of a failed row made Mono repaint without end).
		if (SubItems[4].Text != text)
		{
			SubItems[4].Text = text;
			this.UpdateImageIndex();
		}
		if (hideProgressBar)
		{
			this.HideProgressBar();
		}
	}
	private void UpdateProgressBar()
	{
		if (ListView == null || !ListView.IsHandleCreated || !Record.IsInitial)
		{
			this.HideProgressBar();
			return;
		}
		Rectangle bounds = SubItems[3].Bounds;
		int headerHeight = ListViewExtensions.GetHeaderHeight(ListView);
		// Hides the bar when the cell's top lies under the header or below the visible area, or
		// when the cell is under 2 pixels in either direction.
		if (bounds.Y < headerHeight || bounds.Y >= ListView.ClientSize.Height || bounds.Width < 2 || bounds.Height < 2)
		{
			this.HideProgressBar();
			return;
		}
		if (progressBar == null)
		{
			progressBar = new ThemedProgressBar
			{
				ShowBorder = false,
				Maximum = 100,
				Visible = false
			};
			ListView.Controls.Add(progressBar);
		}
		// The progress is truncated to an int, so 0.5 gives 0 and shows a marquee, while 42.7
		// gives 42 and a continuous bar.
		progressBar.Value = (int)Record.GetProgress();
		progressBar.BarStyle = ((progressBar.Value > 0) ? ProgressBarStyle.Continuous : ProgressBarStyle.Marquee);
		// Shrinks the bar by one pixel each way inside the cell.
		bounds.Width--;
		bounds.Height--;
		// Each bound is assigned only when it differs from the current one.
		if (progressBar.Top != bounds.Top)
		{
			progressBar.Top = bounds.Top;
		}
		if (progressBar.Left != bounds.Left)
		{
			progressBar.Left = bounds.Left;
		}
		if (progressBar.Width != bounds.Width)
		{
			progressBar.Width = bounds.Width;
		}
		if (progressBar.Height != bounds.Height)
		{
			progressBar.Height = bounds.Height;
		}
		progressBar.Visible = true;
	}
	public void HideProgressBar()
	{
		if (progressBar == null)
		{
			return;
		}
		progressBar.Visible = false;
		if (progressBar.BarStyle == ProgressBarStyle.Marquee)
		{
			// Leaves a hidden bar out of marquee mode.
			progressBar.BarStyle = ProgressBarStyle.Continuous;
		}
	}
	public void DisposeProgressBar()
	{
		if (progressBar == null)
		{
			return;
		}
		Control parent = progressBar.Parent;
		if (parent != null)
		{
			parent.Controls.Remove(progressBar);
		}
		progressBar.Dispose();
		progressBar = null;
	}

	public override void Remove()
	{
		// The bar lives in the ListView's Controls, so it is removed and disposed before the row
		// goes.
		this.DisposeProgressBar();
		base.Remove();
	}
}
