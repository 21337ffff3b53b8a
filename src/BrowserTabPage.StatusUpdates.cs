/*
 * Tracks background operations on the tab and updates the UI to match. Completion callbacks
 * re-post themselves to the UI thread with BeginInvoke, then clear the rule nodes, set the busy
 * state through SetControlsEnabled and publish text through SetStatus. Clicked nodes go into
 * SizeRules, PathRules or TypeRules unless the NodeDiffer judges them equivalent to a root.
 * Settings and path edits write into Request and raise EntryChanged. RecountItems totals file
 * counts and sizes from the list into Selections and raises refreshed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

internal sealed partial class BrowserTabPage : TabPage
{
	/// <summary>
	/// Acts only when the sender is the current lastResult, so callbacks from an operation that has
	/// since been replaced are ignored.
	/// </summary>
	private void ApplyDeferredUpdate(object a, EventArgs b)
	{
		if (this.IsDisposed)
		{
			return;
		}
		if (this.Disposing)
		{
			return;
		}
		if (this.InvokeRequired)
		{
			// If BeginInvoke throws InvalidOperationException, for example when the control has no
			// window handle, the update is dropped.
			try
			{
				this.BeginInvoke(new Action(delegate
				{
					this.ApplyDeferredUpdate(a, b);
				}));
			}
			catch (InvalidOperationException)
			{
			}
			return;
		}
		if (a != lastResult)
		{
			return;
		}
		SyncOperation operation = lastResult;
		// Clearing lastResult first means a repeated delivery of the same callback no longer
		// matches and returns early.
		lastResult = null;
		// A terminal operation leaves the busy state and shows the failure text plus ErrorSummary,
		// or the success text; any other state restarts initialization.
		if (operation.IsTerminal)
		{
			this.SetControlsEnabled(false);
			this.RefreshView();
			this.SetStatus(operation.IsFailed ? (ResourceStrings.GetString(59343) + operation.ErrorSummary) : ResourceStrings.GetString(59265));
		}
		else
		{
			this.StartInitialization();
		}
	}

	private void HandleLeftNodeClicked(object a, NodeEventArgs b)
	{
		// If no differ exists, AreEquivalent returns false, so every clicked node is added.
		if (this.AreEquivalent(b.a, leftRoot))
		{
			return;
		}
		SizeRules.AddChild(b.a);
	}

	private void HandleRightNodeClicked(object a, NodeEventArgs b)
	{
		// The guard compares against leftRoot, as the left-click handler does.
		if (this.AreEquivalent(b.a, leftRoot))
		{
			return;
		}
		PathRules.AddChild(b.a);
	}

	private void ExpandNodes(object a, NodeEventArgs b)
	{
		if (this.AreEquivalent(b.a, rightRoot))
		{
			return;
		}
		// For a folder with aj set, each child whose ag is false gets Kind c and is expanded
		// recursively. Any other node gets a Counterpart built from itself and is added to
		// TypeRules. Example: a folder holding two files with ag false adds both files to
		// TypeRules.
		if (b.a.IsFolder && b.a.aj)
		{
			TreeNode2[] children = b.a.Children;
			for (int i = 0; i < children.Length; i++)
			{
				TreeNode2 child = children[i];
				if (!child.ag)
				{
					child.Kind = NodeKind.c;
					this.ExpandNodes(a, new NodeEventArgs(child));
				}
			}
		}
		else
		{
			b.a.Counterpart = new TreeNode2(b.a);
			TypeRules.AddChild(b.a);
		}
	}

	private void ScheduleCloseTimer(object a, EventArgs b)
	{
		if (this.InvokeRequired)
		{
			this.BeginInvoke(new Action(delegate
			{
				this.ScheduleCloseTimer(a, b);
			}));
			return;
		}
		Logger.LogInfo(ResourceStrings.GetString(59246) + leftRoot.Key);
		this.SetControlsEnabled(false);
		this.RefreshView();
		// Each tick stops its own timer and calls this method again, which creates a new
		// one-second timer. The log and control reset therefore repeat every second with no exit.
		new CallbackTimer
		{
			Interval = 1000,
			TickCallback = delegate(object sender, EventArgs e)
			{
				((CallbackTimer)sender).Stop();
				this.ScheduleCloseTimer(a, b);
			}
		}.Start();
	}

	private void StartPendingRequest()
	{
		// Without an active profile, no job is created.
		if (activeProfile == null)
		{
			return;
		}
		// Completed is wired to ShowPendingResult, which clears the rule nodes when the job
		// finishes.
		pendingJob = new PendingOperation(leftRoot, rightRoot, Request, Request.StatusIndex)
		{
			session = activeProfile,
			IsOffline = OnSourceDone,
			jx = OnSourceProgress,
			Completed = ShowPendingResult
		};
		HookRegistry.HookFour.Dispatch(pendingJob);
		this.SetStatus(pendingJob.DisplayName);
		// Passing true enters the busy state: controls are disabled and stop is enabled.
		this.SetControlsEnabled(true);
	}

	private void ShowPendingResult(object a, EventArgs b)
	{
		if (this.InvokeRequired)
		{
			this.BeginInvoke(new Action(delegate
			{
				this.ShowPendingResult(a, b);
			}));
			return;
		}
		// The sender must be a BaseRequest, or the cast throws.
		BaseRequest request = (BaseRequest)a;
		SizeRules.h();
		PathRules.h();
		TypeRules.h();
		this.SetControlsEnabled(false);
		this.RefreshView();
		backButton.Enabled = false;
		this.SetStatus(request.DisplayName);
	}

	public void CancelAllTasks()
	{
		// While activeJob exists, only that job is paused and the other operations are left
		// running.
		if (activeJob != null)
		{
			activeJob.Pause();
			stopButton.Enabled = false;
			this.SetStatus(ResourceStrings.GetString(58895));
			return;
		}
		// Each field is copied to a local, so the null check and the Pause call use the same
		// reference.
		SourceOperation first = firstTask;
		if (first != null)
		{
			first.Pause();
		}
		SourceOperation second = secondTask;
		if (second != null)
		{
			second.Pause();
		}
		SyncOperation operation = lastResult;
		if (operation != null)
		{
			operation.Pause();
		}
		InitOperation init = initJob;
		if (init != null)
		{
			init.Pause();
		}
		PendingOperation pending = pendingJob;
		if (pending != null)
		{
			pending.Pause();
		}
		this.SetStatus(ResourceStrings.GetString(58963));
	}

	private void EditPrimarySettings()
	{
		OptionsForm3 dialog = new OptionsForm3(Request.Options);
		// Options change only when the dialog returns OK, and EntryChanged is raised after that.
		if (DialogResult.OK == dialog.ShowDialog())
		{
			Request.Options = dialog.Options;
			EntryChangedHandler action = EntryChanged;
			if (action == null)
			{
				return;
			}
			action(Request);
		}
	}

	private void EditSecondarySettings()
	{
		using (TrackListForm dialog = new TrackListForm(Request.Items))
		{
			if (DialogResult.OK == dialog.ShowDialog())
			{
				Request.Items = dialog.Tracks;
				// The differ is built from Request.Items, so it is rebuilt before listeners see
				// the new tracks.
				this.RebuildDiffer();
				EntryChangedHandler action = EntryChanged;
				if (action != null)
				{
					action(Request);
				}
			}
		}
	}

	private void RebuildDiffer()
	{
		differ = new NodeDiffer(Request.Items, FlagRules, rightRoot);
	}

	private bool AreEquivalent(TreeNode2 a, TreeNode2 b)
	{
		NodeDiffer current = differ;
		if (current == null)
		{
			return false;
		}
		return current.f(a, b);
	}

	private string DescribeDifference(TreeNode2 a, TreeNode2 b)
	{
		return NodeDiffer.l(a, b);
	}

	private void StartRefreshTimer()
	{
		if (this.IsDisposed)
		{
			return;
		}
		if (this.Disposing)
		{
			return;
		}
		// The 30 ms timer is created once and then reused on later calls.
		if (refreshTimer == null)
		{
			refreshTimer = new CallbackTimer
			{
				Interval = 30,
				TickCallback = HandleTimerStop
			};
		}
		refreshTimer.Start();
	}

	private void RecountItems()
	{
		if (this.IsDisposed)
		{
			return;
		}
		if (this.Disposing)
		{
			return;
		}
		Counters counters = new Counters();
		// While FilterActive is set, every counter stays at zero.
		if (!FilterActive)
		{
			IEnumerator enumerator = this.fileList.Nodes.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					RowItem row = enumerator.Current as RowItem;
					var node = row?.Item;
					if (node != null)
					{
						if (!node.IsFolder)
						{
							counters.FirstCount++;
							// An unmarked file counts as source and its Counterpart as target. A
							// marked file counts only as target. Example: an unmarked 100-byte
							// file with a 120-byte counterpart adds 100 to FirstTotal and 120 to
							// SecondTotal.
							var source = node.IsMarked ? null : node;
							var target = (node.IsMarked ? node : node.Counterpart);
							// A node with ag set whose path matches rightRoot but not leftRoot
							// counts only as target.
							if (node.ag && this.IsMatch(node.FullPath, rightRoot) && !this.IsMatch(node.FullPath, leftRoot))
							{
								source = null;
								target = node;
							}
							if (source != null)
							{
								counters.SecondCount++;
								counters.FirstTotal += source.Size;
							}
							if (target != null)
							{
								counters.ThirdCount++;
								counters.SecondTotal += target.Size;
							}
						}
					}
				}
			}
			finally
			{
				// Disposes the enumerator by hand, as foreach would.
				var disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}
		this.Selections = counters;
		EventHandler handler = refreshed;
		if (handler == null)
		{
			return;
		}
		handler(this, EventArgs.Empty);
	}

	private void SetStatus(string a)
	{
		this.Path = a;
		StatusHandler action = Context;
		if (action == null)
		{
			return;
		}
		action(a);
	}

	/// <summary>
	/// Here a true means busy: FilterActive is set, input controls are disabled and stop is
	/// enabled. Passing b keeps the checked button when entering that state.
	/// </summary>
	private void SetControlsEnabled(bool a, bool b = false)
	{
		if (this.IsDisposed)
		{
			return;
		}
		if (this.Disposing)
		{
			return;
		}
		FilterActive = a;
		this.StartRefreshTimer();
		leftBox.Enabled = !a;
		rightBox.Enabled = !a;
		iconBox.Enabled = !a;
		fileList.Enabled = !a;
		openButton.Enabled = !a;
		this.UpdateRunButtonState();
		stopButton.Enabled = a;
		this.SetItemEnabled(exportMenu, !a);
		this.SetItemEnabled(bookmarksMenu, !a);
		allFilterButton.Enabled = !a;
		copyButton.Enabled = !a;
		moveButton.Enabled = !a;
		cutButton.Enabled = !a;
		dateColumn.Enabled = !a;
		helpButton.Enabled = !a;
		if (a && !b)
		{
			this.SetCheckedButton(null);
		}
	}

	private void SetItemEnabled(ToolStripItem a, bool b)
	{
		if (a == null)
		{
			return;
		}
		// Hosted items whose inner control is null or disposed are skipped.
		var host = a as ToolStripControlHost;
		if (host != null)
		{
			if (host.Control == null || host.Control.IsDisposed)
			{
				return;
			}
		}
		a.Enabled = b;
	}

	private void UpdateRunButtonState()
	{
		// Back is enabled only when idle and at least one of the three rule nodes reports aj.
		backButton.Enabled = (!FilterActive && (SizeRules.aj || PathRules.aj || TypeRules.aj));
	}

	private void BuildLayout2()
	{
		Controls.Add(topPanel = CreateToolbarPanel());
		Controls.Add(fileList = BuildGrid());
		Controls.Add(buttonBar = BuildToolbar());
		sharedCache = new StatusPanel(fileList);
		// The button bar is brought to the front after all three panels are added, so it draws
		// above the others.
		buttonBar.BringToFront();
		imageCache = new ImagePreviewForm();
		hoverTimer = new CallbackTimer
		{
			Interval = 300,
			TickCallback = ShowPendingPreview
		};
		this.LayoutControls();
	}

	private void SubscribeResize()
	{
		SizeChanged += HandleRefresh;
	}

	private void UpdateStatusText()
	{
		var config = activeProfile;
		if (config == null)
		{
			// If there is no active profile, falls back to the location from Request; a null
			// result shows the no-location text.
			config = Request.GetLocation();
		}
		var profile = config;
		// The suffix is appended only when there is no active profile and Endpoint is empty.
		titleLabel.Text = ((profile == null) ? ResourceStrings.GetString(58635) : (ResourceStrings.GetString(58856) + profile.Label + ((activeProfile == null && string.IsNullOrEmpty(Request.Endpoint)) ? ResourceStrings.GetString(58654) : "")));
	}

	private void OnPathChanged(object a, EventArgs b)
	{
		var selected = ((PathPickerControl)a).SelectedTarget;
		var title = selected?.Title;
		// With no selected target title, the existing Endpoint is kept.
		if (title == null)
		{
			title = Request.Endpoint;
		}
		var left = (leftBox.HasValue ? leftBox.Text : string.Empty);
		var right = (rightBox.HasValue ? rightBox.Text : string.Empty);
		// Nothing changes if endpoint, primary and secondary all match. Otherwise the profile is
		// dropped, and any non-null root and rule nodes are cleared with h before listeners are
		// notified.
		if (!(Request.Endpoint == title && Request.Primary == left && Request.Secondary == right))
		{
			Request.Endpoint = title;
			Request.Primary = left;
			Request.Secondary = right;
			activeProfile = null;
			this.UpdateStatusText();
			if (leftRoot != null)
			{
				TreeNode2[] array = new TreeNode2[]
				{
					leftRoot,
					rightRoot,
					SizeRules,
					PathRules,
					TypeRules,
					DateRules,
					FlagRules
				};
				for (int i = 0; i < array.Length; i++)
				{
					TreeNode2 node = array[i];
					if (node != null)
					{
						node.h();
					}
				}
				this.RefreshView();
			}
			this.SetStatus(ResourceStrings.GetString(58700));
			EntryChangedHandler action = EntryChanged;
			if (action == null)
			{
				return;
			}
			action(Request);
		}
	}

	private ToolbarPanel CreateToolbarPanel()
	{
		return new ToolbarPanel
		{
			Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right),
			BackColor = SystemColors.Control,
			Location = new System.Drawing.Point(3, 3),
			Width = base.ClientSize.Width - 6,
			a = new Control[]
			{
				leftBox = new PathPickerControl
				{
					Anchor = (AnchorStyles.Top | AnchorStyles.Left),
					BackColor = SystemColors.Window,
					BorderStyle = BorderStyle.Fixed3D,
					ReadOnly = true,
					Text = Request.Primary,
					DialogFactory = Request.GetLocation,
					PathSelected = OnPathChanged
				},
				iconBox = new PictureBox
				{
					Anchor = AnchorStyles.Top,
					Image = Icons2.IconSet6[0],
					Size = new System.Drawing.Size(32, 16),
					SizeMode = PictureBoxSizeMode.Normal
				},
				rightBox = new PathPickerControl
				{
					Anchor = (AnchorStyles.Top | AnchorStyles.Right),
					BackColor = SystemColors.Window,
					BorderStyle = BorderStyle.Fixed3D,
					ReadOnly = true,
					Text = Request.Secondary,
					DialogFactory = Request.GetLocation,
					PathSelected = OnPathChanged
				}
			}
		};
	}
}
