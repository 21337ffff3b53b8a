/*
 * Partial MainForm2 holding the main window's layout setup and the handlers behind its menus, tray
 * icon, footer and tab commands. Most click handlers forward to a small set of helpers, so menu,
 * toolbar and footer copies of a command behave the same. The helpers read the shared static
 * SessionState (current path, items, first item) and look up entries by name through TrackLookup.
 * When one name matches several entries, EntryPickerDialog lets the user pick one. Long work goes
 * through HookRegistry with a completion callback, and its result is applied on the UI thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;

internal sealed partial class MainForm2 : MainForm6
{
	/// <summary>
	/// Shows the about item and three separators only when enabled is true, there is a first item,
	/// and at least one item passes the selectable predicate. For example, enabled true with two
	/// items that are both not selectable hides all four. Every other case hides all four.
	/// </summary>
	private void SetSeparatorsVisible(bool enabled)
	{
		if (enabled && SessionState.HasFirst)
		{
			bool visible = SessionState.Items.Any(PredicateCache.Instance.IsSelectable);
			this.secondSeparator.Visible = visible;
			this.separatorMiddle.Visible = visible;
			this.aboutItem.Visible = visible;
			this.separatorLower.Visible = visible;
			return;
		}
		this.aboutItem.Visible = false;
		this.separatorLower.Visible = false;
		this.separatorMiddle.Visible = false;
		this.secondSeparator.Visible = false;
	}

	/// <summary>
	/// Opens the info form for the first entry matching the session path. If nothing matches,
	/// FirstOrDefault yields null and the form is built with a null key rather than skipped.
	/// </summary>
	private void OpenFirstItemInfo()
	{
		EntryDefinition[] array = TrackLookup.FindByName(SessionState.Path);
		EntryDefinition entry = array.FirstOrDefault<EntryDefinition>();
		new EntryInfoForm((entry == null) ? null : entry.Key).ShowExistingForm();
	}

	/// <summary>
	/// Starts the work only when the settings dialog returns OK. Cancel or close leaves everything
	/// unchanged.
	/// </summary>
	private void ConfirmAndRun()
	{
		if (DialogResult.OK == DialogLauncher.ShowSettingsDialog())
		{
			this.RunWithProgress();
		}
	}

	/// <summary>
	/// Dispatches a new PageListOperation and registers OnWorkCompleted as the callback that runs
	/// once it finishes.
	/// </summary>
	private void RunWithProgress()
	{
		HookRegistry.HookFive.DispatchWithCallback(new PageListOperation(), new EventHandler(this.OnWorkCompleted));
	}

	/// <summary>
	/// The completion callback may arrive on a worker thread. Sender, args and this form are
	/// captured in InvokeState so the call can be marshalled to the UI thread.
	/// </summary>
	private void OnWorkCompleted(object sender, EventArgs e)
	{
		InvokeState state = new InvokeState();
		state.Owner = this;
		state.Args = e;
		state.Target = sender;
		// Off the UI thread, control is posted to InvokeState.Run and this call returns without
		// touching any controls.
		if (this.InvokeRequired)
		{
			this.BeginInvoke(new Action(state.Run));
			return;
		}
		PageListOperation operation = state.Target as PageListOperation;
		// Image indexes are refreshed from the operation's session only on success. A failed run
		// leaves fileSettings as it was.
		if (operation.IsSucceeded)
		{
			this.fileSettings.UpdateImageIndexes(operation.session);
		}
	}

	/// <summary>
	/// Edits the entry named by the session path. It defaults to the first match, and asks the user
	/// to choose only when there are several.
	/// </summary>
	private void EditSelectedItem()
	{
		EntryDefinition[] entries = TrackLookup.FindByName(SessionState.Path);
		EntryDefinition entry = entries[0];
		if (entries.Length > 1)
		{
			EntryPickerDialog dialog = new EntryPickerDialog(SessionState.Path, entries);
			// Only an explicit Cancel aborts the edit. Any other result uses the picker's
			// SelectedEntry.
			if (dialog.ShowDialog() == DialogResult.Cancel)
			{
				return;
			}
			entry = dialog.SelectedEntry;
		}
		new EntryEditForm(entry).ShowDialog();
	}

	/// <summary>
	/// Enables four menu items together, and only when the session path names a known entry.
	/// </summary>
	private void UpdateMenuEnabled()
	{
		bool flag = TrackLookup.HasName(SessionState.Path);
		this.HighlightMenuItem.Enabled = flag;
		this.logItem.Enabled = flag;
		this.consoleItem.Enabled = flag;
		this.menuEnableItem.Enabled = flag;
	}

	/// <summary>
	/// Same name check as UpdateMenuEnabled, but it toggles visibility of a separator group and two
	/// items instead of enabled state.
	/// </summary>
	private void UpdateStatusVisibility()
	{
		bool flag = TrackLookup.HasName(SessionState.Path);
		this.separatorTop.Visible = flag;
		this.PrintPreviewMenuItem.Visible = flag;
		this.MuteMenuItem.Visible = flag;
		this.fourthSeparator.Visible = flag;
	}

	/// <summary>
	/// items null or empty means a single-target delete of path. More than one item is a batch.
	/// Without a license both cases are blocked with an upgrade prompt, so only exactly one item
	/// gets through. Example: null gives noSelection true and the first prompt text; three items
	/// give multipleSelected true and the second text.
	/// </summary>
	private void DeleteItems(string path, Cookie[] items)
	{
		bool noSelection = items == null || items.Length < 1;
		bool multipleSelected = items != null && items.Length > 1;
		if (!AppState.IsLicensed && (noSelection | multipleSelected))
		{
			UpgradePrompt.Show(ResourceStrings.GetString(120732), noSelection ? ResourceStrings.GetString(118820) : ResourceStrings.GetString(119015));
			return;
		}
		// Resolves the entry key before asking for confirmation. A null or empty key, from no
		// match or a cancelled picker, ends the delete silently.
		string key = this.SelectItemValue(path);
		if (string.IsNullOrEmpty(key))
		{
			return;
		}
		// The question text is built from a fixed prefix plus a suffix chosen by noSelection.
		// Anything but Yes leaves the data untouched.
		DialogResult dialogResult = MessageBox.Show(ResourceStrings.GetString(115103) + (noSelection ? ResourceStrings.GetString(107286) : ResourceStrings.GetString(107468)), Messages.ServiceUrl, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		if (dialogResult != DialogResult.Yes)
		{
			return;
		}
		// With no items the notification carries the path. Otherwise the whole items array is
		// published as one batch under the same key.
		if (noSelection)
		{
			MessageBus.MessagePublisher.SendNotification(key, path);
			return;
		}
		MessageBus.MessagePublisher.PublishBatch(key, items);
	}

	/// <summary>
	/// Returns the key for path, or null. No match logs a warning, one match is returned directly,
	/// and several matches need an OK from the picker.
	/// </summary>
	private string SelectItemValue(string path)
	{
		EntryDefinition[] entries = TrackLookup.FindByName(path);
		if (CommonExtensions.IsNullOrEmpty(entries))
		{
			Logger.LogWarning(ResourceStrings.GetString(107157) + path);
			return null;
		}
		if (entries.Length == 1)
		{
			return entries[0].Key;
		}
		EntryPickerDialog dialog = new EntryPickerDialog(SessionState.Path, entries);
		if (dialog.ShowDialog() != DialogResult.OK)
		{
			return null;
		}
		return dialog.SelectedEntry.Key;
	}

	private void ReservedEmpty()
	{
	}

	/// <summary>
	/// Standard dispose pattern: designer components are released only on an explicit dispose, then
	/// the base class cleans up.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds two nested split containers: the outer one splits the window top and bottom, and its
	/// top panel holds the inner one.
	/// </summary>
	private void InitializeLayout()
	{
		this.mainSplitter = new DpiAwareSplitContainer();
		this.bottomBar = new DpiAwareSplitContainer();
		((ISupportInitialize)this.mainSplitter).BeginInit();
		((ISupportInitialize)this.bottomBar).BeginInit();
		// Layout is suspended and ISupportInitialize begun before any property is set, so sizes
		// and splitter distances apply in one pass. They are ended and resumed in reverse order at
		// the end.
		this.bottomBar.SuspendLayout();
		this.mainSplitter.Panel1.SuspendLayout();
		this.mainSplitter.SuspendLayout();
		base.SuspendLayout();
		this.mainSplitter.BackColor = SystemColors.Control;
		this.mainSplitter.Dock = DockStyle.Fill;
		this.mainSplitter.Location = new Point(0, 0);
		this.mainSplitter.Name = ResourceStrings.GetString(108813);
		this.mainSplitter.Orientation = Orientation.Horizontal;
		this.mainSplitter.Panel1.BackColor = SystemColors.Control;
		this.mainSplitter.Panel1.Controls.Add(this.bottomBar);
		this.mainSplitter.Panel2.BackColor = SystemColors.Control;
		this.mainSplitter.Panel2.Padding = new Padding(3);
		this.mainSplitter.Size = new Size(1008, 730);
		// 367 matches the inner container's height below, so the inner container fills the outer
		// top panel exactly.
		this.mainSplitter.SplitterDistance = 367;
		this.mainSplitter.TabIndex = 18;
		this.bottomBar.BackColor = SystemColors.Control;
		this.bottomBar.Dock = DockStyle.Fill;
		this.bottomBar.Location = new Point(0, 0);
		this.bottomBar.Name = ResourceStrings.GetString(107049);
		this.bottomBar.Panel1.BackColor = SystemColors.Control;
		this.bottomBar.Panel1.Padding = new Padding(3);
		this.bottomBar.Panel2.BackColor = SystemColors.Control;
		this.bottomBar.Panel2.Padding = new Padding(3, 3, 3, 1);
		this.bottomBar.Size = new Size(1008, 367);
		this.bottomBar.SplitterDistance = 246;
		this.bottomBar.TabIndex = 18;
		// Sizes are written for 96 DPI, and AutoScaleMode.Dpi scales them to the screen's actual
		// DPI at run time.
		base.AutoScaleDimensions = new SizeF(96f, 96f);
		base.AutoScaleMode = AutoScaleMode.Dpi;
		base.ClientSize = new Size(1008, 730);
		base.Controls.Add(this.mainSplitter);
		this.Font = new Font(ResourceStrings.GetString(107028), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 204);
		this.Margin = new Padding(4);
		this.MinimumSize = new Size(640, 480);
		base.Name = ResourceStrings.GetString(108861);
		base.StartPosition = FormStartPosition.Manual;
		this.mainSplitter.Panel1.ResumeLayout(false);
		((ISupportInitialize)this.bottomBar).EndInit();
		this.bottomBar.ResumeLayout(false);
		((ISupportInitialize)this.mainSplitter).EndInit();
		this.mainSplitter.ResumeLayout(false);
		base.ResumeLayout(false);
	}

	/// <summary>
	/// Only a left-button release toggles the window. Other buttons are left to the tray's own
	/// handling.
	/// </summary>
	private void HandleTrayMouseUp(object sender, MouseEventArgs e)
	{
		if (e.Button == MouseButtons.Left)
		{
			this.RestoreOrMinimize();
		}
	}

	/// <summary>
	/// The tray icon is disposed as the form closes so it does not stay in the notification area.
	/// </summary>
	private void OnFormClosingDisposeTray(object sender, FormClosingEventArgs e)
	{
		this.trayIcon.Dispose();
	}

	/// <summary>
	/// SystemEvents is static and keeps its subscribers alive. Removing the handler lets this form
	/// be collected after it closes.
	/// </summary>
	private void OnUserPreferenceUnsubscribe(object sender, EventArgs e)
	{
		SystemEvents.UserPreferenceChanged -= new UserPreferenceChangedEventHandler(this.OnUserPreferenceChanged);
	}

	private void OnTrayDoubleClick(object sender, EventArgs e)
	{
		this.RestoreOrMinimize();
	}

	private void OnCloseClick(object sender, EventArgs e)
	{
		base.Close();
	}

	private void OpenPathFromMenu(string value)
	{
		this.StartLoad(SessionState.Path, value, null);
	}

	private void OnRefreshClick(object sender, EventArgs e)
	{
		this.CancelLoad();
	}

	/// <summary>
	/// A selection change enables the view only when there are items. It then reloads each tab page
	/// and the summary so they all reflect the new selection.
	/// </summary>
	private void OnSelectionChanged(object sender, EventArgs e)
	{
		this.SetViewEnabled(SessionState.Items.Length != 0);
		this.activePage.Reload();
		((ToolStripTabPage)this.pluginTab).Reload();
		((ToolStripTabPage)this.deleteCommand).Reload();
		((ToolStripTabPage)this.copyCommand).Reload();
		this.RefreshSummary(false);
		this.moveCommand.Reload();
		((ToolStripTabPage)this.backupCommand).Reload();
	}

	/// <summary>
	/// Does nothing without a first item. A folder deactivates the move tab; any other item
	/// deactivates the plugin tab.
	/// </summary>
	private void OnNavigateClick(object sender, EventArgs e)
	{
		bool flag = SessionState.First != null;
		if (flag)
		{
			bool isValid = SessionState.First.IsFolder;
			if (isValid)
			{
				this.moveCommand.Deactivate();
			}
			else
			{
				((ToolStripTabPage)this.pluginTab).Deactivate();
			}
		}
	}

	private void OpenFileFromMenu(string value)
	{
		this.StartLoad(SessionState.Path, value, null);
	}

	private void OnRefreshListClick(object sender, EventArgs e)
	{
		this.documentService.RefreshAll();
	}

	/// <summary>
	/// Ignored while an update is in progress or when EntryStore has no current entry. Otherwise it
	/// opens the named page and then reloads the current path and title.
	/// </summary>
	private void OnItemActivated(object sender, NameEventArgs e)
	{
		if (this.isUpdating)
		{
			return;
		}
		if (!EntryStore.HasCurrent)
		{
			return;
		}
		this.OpenPage(e.Name);
		this.StartLoad(SessionState.Path, SessionState.Title, null);
	}

	/// <summary>
	/// Skipped while updating. Otherwise it refreshes all five command pages in a fixed order.
	/// </summary>
	private void OnSaveAllClick(object sender, EventArgs e)
	{
		if (this.isUpdating)
		{
			return;
		}
		this.backupCommand.Refresh();
		this.copyCommand.Refresh();
		this.deleteCommand.Refresh();
		this.activePage.Refresh();
		this.moveCommand.Refresh();
	}

	/// <summary>
	/// The handlers below are thin wrappers: menu, toolbar and footer versions of a command call
	/// the same helper or command page.
	/// </summary>
	private void OnPrimaryActionClick(object sender, EventArgs e)
	{
		this.ImportFile();
	}
	private void OnSecondaryActionClick(object sender, EventArgs e)
	{
		this.EditSettings();
	}
	private void OnThirdActionClick(object sender, EventArgs e)
	{
		this.BuildRecentMenu();
	}
	private void OnFourthActionClick(object sender, EventArgs e)
	{
		this.SaveCurrentItem();
	}
	private void OnHelpClick(object sender, EventArgs e)
	{
		ExportCommands.ApplyStoredSettings(base.Handle);
	}
	private void OnBackupClick(object sender, EventArgs e)
	{
		((ToolStripTabPage)this.backupCommand).Activate();
	}
	private void OnPrimaryActionAltClick(object sender, EventArgs e)
	{
		this.ImportFile();
	}
	private void OnSearchClick(object sender, EventArgs e)
	{
		this.ShowAbout();
	}
	private void OnCopyAltClick(object sender, EventArgs e)
	{
		this.deleteCommand.Activate();
	}
	private void OnConfirmClick(object sender, EventArgs e)
	{
		this.ConfirmAndRun();
	}
	private void OnEditClick(object sender, EventArgs e)
	{
		this.EditSelectedItem();
	}
	/// <summary>
	/// Passing null items makes DeleteItems treat this as a single delete of the current path.
	/// </summary>
	private void OnDeleteClick(object sender, EventArgs e)
	{
		this.DeleteItems(SessionState.Path, null);
	}
	private void OnOpenFirstItemClick(object sender, EventArgs e)
	{
		this.OpenFirstItemInfo();
	}
	private void OnUpdateMenuClick(object sender, EventArgs e)
	{
		this.UpdateMenuEnabled();
	}
	private void OnMoveClick(object sender, EventArgs e)
	{
		this.moveCommand.Activate();
	}
	private void OnRefreshItemsClick(object sender, EventArgs e)
	{
		this.documentService.RefreshAll();
	}
	private void OnPrintClick(object sender, EventArgs e)
	{
		ExportCommands.ConfigureItem(base.Handle, false);
	}
	private void OnLockClick(object sender, EventArgs e)
	{
		ExportCommands.RestoreItem(base.Handle, false);
	}
	private void OnBackupMenuClick(object sender, EventArgs e)
	{
		((ToolStripTabPage)this.backupCommand).Deactivate();
	}
	private void OnCopyMenuClick(object sender, EventArgs e)
	{
		((ToolStripTabPage)this.copyCommand).Deactivate();
	}
	private void OnExportMenuClick(object sender, EventArgs e)
	{
		((ToolStripTabPage)this.deleteCommand).Deactivate();
	}
	private void OnSelectAllClick(object sender, EventArgs e)
	{
		this.documentService.SelectAll();
	}
	private void OnInvertSelectionClick(object sender, EventArgs e)
	{
		this.documentService.InvertSelection();
	}
	/// <summary>
	/// Passing the session's items makes this a batch delete, which an unlicensed user can run only
	/// with exactly one item.
	/// </summary>
	private void OnDeleteSelectedClick(object sender, EventArgs e)
	{
		this.DeleteItems(SessionState.Path, SessionState.Items);
	}
	private void OnOpenFirstItemMenuClick(object sender, EventArgs e)
	{
		this.OpenFirstItemInfo();
	}

	private void OnStatusUpdateClick(object sender, EventArgs e)
	{
		this.UpdateStatusVisibility();
	}
	private void OnCopyListClick(object sender, EventArgs e)
	{
		// Exports a snapshot of the pending items, taken at the moment of the click.
		ExportCommands.ExportToFile(this.pendingItems.ToArray());
	}
	private void OnMoveMenuClick(object sender, EventArgs e)
	{
		this.moveCommand.Deactivate();
	}

	/// <summary>
	/// Runs when the menu is updated. The extra items show only while Shift is held at that moment,
	/// because ModifierKeys is read again on each update.
	/// </summary>
	private void OnShiftMenuUpdate(object sender, EventArgs e)
	{
		this.SetViewEnabled(SessionState.Items.Length != 0);
		this.SplitMenuItem.Visible = (Control.ModifierKeys & Keys.Shift) == Keys.Shift;
		this.separatorShift.Visible = (Control.ModifierKeys & Keys.Shift) == Keys.Shift;
		this.FilterMenuItem.Visible = (Control.ModifierKeys & Keys.Shift) == Keys.Shift;
		this.TagMenuItem.Visible = (Control.ModifierKeys & Keys.Shift) == Keys.Shift;
		this.AnnotateMenuItem.Text = CurrentTitle;
		this.UpdateStatusVisibility();
		this.menuShiftItem.Visible = (Control.ModifierKeys & Keys.Shift) == Keys.Shift;
		// The refresh item is enabled only when ExportCommands reports a current target.
		this.menuRefreshItem.Enabled = ExportCommands.HasCurrentTarget;
	}

	private void OnDropDownOpening(object sender, EventArgs e)
	{
		// Rebuilds the recent-items submenu on every opening from the current info text, then
		// scales it to this form's DPI at a 16-pixel base.
		this.saveItem.SubItems = Recents.CreateMenuItems(SessionState.Info.FullText);
		DpiScaling.ScaleToolStripItems(this.saveItem.DropDown, 16, ControlDpi.Of(this));
	}
	private void OnOpenFirstItemToolClick(object sender, EventArgs e)
	{
		this.OpenFirstItemInfo();
	}
	private void OnSettingsClick(object sender, EventArgs e)
	{
		// The layout value is captured before the dialog opens so a change made inside it can be
		// detected afterwards.
		OperationOutcome previousLayout = AppSettings.Instance.Layout;
		if (new SettingsForm4().ShowDialog() == DialogResult.OK)
		{
			// After OK the saved settings are applied: tray visibility follows AutoStart, and the
			// refresh scheduler restarts with the sort order.
			this.TrayIcon.Visible = AppSettings.Instance.AutoStart.Value;
			RefreshScheduler.Start(AppSettings.Instance.SortOrder);
			if (previousLayout != AppSettings.Instance.Layout)
			{
				// A layout change refreshes every form through BeginInvoke, so the refresh runs
				// after this handler has returned.
				this.BeginInvoke(new Action(MainForm6.RefreshAllForms));
			}
		}
	}
	private void OnHelpTopicClick(object sender, EventArgs e)
	{
		this.ShowHelpTopic(Endpoints.LoginUrl);
	}
	private void OnHelpIndexClick(object sender, EventArgs e)
	{
		this.ShowHelpTopic(Endpoints.ProfileUrl);
	}
	private void OnHelpSearchClick(object sender, EventArgs e)
	{
		this.ShowHelpTopic(Endpoints.SearchLinks.Query);
	}
	private void OnHelpOnlineClick(object sender, EventArgs e)
	{
		this.ShowHelpTopic(Endpoints.SignedRequests.BuildCodeUrl(ResourceStrings.GetString(108918)));
	}

	private void OnOptionsClick(object sender, EventArgs e)
	{
		// After OK the settings item is shown only while unlicensed, and the window title is
		// updated.
		if (new MainForm5().ShowDialog() == DialogResult.OK)
		{
			this.settingsMenuItem.Visible = !AppState.IsLicensed;
			this.UpdateTitle();
		}
	}
	private void OnAboutClick(object sender, EventArgs e)
	{
		new AboutDialog().ShowExistingForm();
	}
	private void OnHelpSupportClick(object sender, EventArgs e)
	{
		this.ShowHelpTopic(Endpoints.SignedRequests.BuildCodeUrl(ResourceStrings.GetString(108897)));
	}
	private void OnOpenChildWindowClick(object sender, EventArgs e)
	{
		// The handler object holds both the dialog and this form, so OnDialogClosed can reach them
		// when the dialog closes.
		FormClosedHandler handler = new FormClosedHandler();
		handler.Dialog = new BookmarkBrowser(AppSettings.Instance.ShowThumbnails.Value);
		handler.Owner = this;
		handler.Dialog.FormClosed += new FormClosedEventHandler(handler.OnDialogClosed);
		((MainForm6)handler.Dialog).ShowExistingForm();
	}
	private void OnExitMenuClick(object sender, EventArgs e)
	{
		base.Close();
	}
	private void OnFooterActionClick(object sender, EventArgs e)
	{
		this.SaveCurrentItem();
	}

	private void OnHandleClick(object sender, EventArgs e)
	{
		ExportCommands.ApplyStoredSettings(base.Handle);
	}
	private void OnBackupFooterClick(object sender, EventArgs e)
	{
		((ToolStripTabPage)this.backupCommand).Activate();
	}
	private void OnPrimaryFooterClick(object sender, EventArgs e)
	{
		this.ImportFile();
	}
	private void OnSecondaryFooterClick(object sender, EventArgs e)
	{
		this.ShowAbout();
	}
	private void OnExportFooterClick(object sender, EventArgs e)
	{
		this.deleteCommand.Activate();
	}
	private void OnEditFooterClick(object sender, EventArgs e)
	{
		this.EditSelectedItem();
	}
	private void OnDeleteFooterClick(object sender, EventArgs e)
	{
		this.DeleteItems(SessionState.Path, null);
	}
	private void OnConfirmFooterClick(object sender, EventArgs e)
	{
		this.ConfirmAndRun();
	}
	private void OnOpenFooterClick(object sender, EventArgs e)
	{
		this.OpenFirstItemInfo();
	}
	private void OnUpdateFooterClick(object sender, EventArgs e)
	{
		this.UpdateMenuEnabled();
	}
	private void OnMoveFooterClick(object sender, EventArgs e)
	{
		this.moveCommand.Activate();
	}
	/// <summary>
	/// Although named like a click handler, this takes CancelEventArgs. It enables navigation only
	/// while fileSettings has items and never sets Cancel.
	/// </summary>
	private void OnClosingCheckClick(object sender, CancelEventArgs e)
	{
		this.SetNavigationEnabled(this.fileSettings.HasItems);
	}
	private void OnRefreshFooterClick(object sender, EventArgs e)
	{
		this.documentService.RefreshAll();
	}
	private void OnPrintFooterClick(object sender, EventArgs e)
	{
		ExportCommands.ConfigureItem(base.Handle, false);
	}
	private void OnLockFooterClick(object sender, EventArgs e)
	{
		ExportCommands.RestoreItem(base.Handle, false);
	}
	private void OnBackupMenuAltClick(object sender, EventArgs e)
	{
		((ToolStripTabPage)this.backupCommand).Deactivate();
	}
	private void OnCopyMenuAltClick(object sender, EventArgs e)
	{
		((ToolStripTabPage)this.copyCommand).Deactivate();
	}
	private void OnExportMenuAltClick(object sender, EventArgs e)
	{
		((ToolStripTabPage)this.deleteCommand).Deactivate();
	}
	private void OnSelectAllMenuClick(object sender, EventArgs e)
	{
		this.documentService.SelectAll();
	}
	private void OnInvertMenuClick(object sender, EventArgs e)
	{
		this.documentService.InvertSelection();
	}
	/// <summary>
	/// Same batch delete as OnDeleteSelectedClick, reached from the menu.
	/// </summary>
	private void OnDeleteMenuClick(object sender, EventArgs e)
	{
		this.DeleteItems(SessionState.Path, SessionState.Items);
	}
	private void OnOpenMenuClick(object sender, EventArgs e)
	{
		this.OpenFirstItemInfo();
	}
	private void OnCopyListMenuClick(object sender, EventArgs e)
	{
		ExportCommands.ExportToFile(this.pendingItems.ToArray());
	}
	/// <summary>
	/// Menu version of OnMoveMenuClick: it deactivates the move command page.
	/// </summary>
	private void OnMoveMenuAltClick(object sender, EventArgs e)
	{
		this.moveCommand.Deactivate();
	}
}
