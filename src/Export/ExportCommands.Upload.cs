// ExportCommands' upload commands (Files menu "Upload" and "Upload Folder", with a filter when asked): ItemBatchTask walks the local files and folders, DownloadLauncher uploads each file.
using System;
using System.Windows.Forms;

internal sealed partial class ExportCommands
{
	/// <summary>Uploads the files picked into the folder shown; filter: ask for a filter first and upload only the files it matches.</summary>
	public static void t(bool filter)
	{
		RuleSet3 rules;
		if (!EntryStore.HasCurrent || SessionState.Info.HasNoName || !TrySelectFilter(filter, out rules))
		{
			return;
		}
		using (OpenFileDialog dialog = new OpenFileDialog { Multiselect = true })
		{
			if (DialogResult.OK == dialog.ShowDialog())
			{
				UploadItems(SessionState.Info, dialog.FileNames, rules);
			}
		}
	}

	/// <summary>Uploads the folders picked, with all their content, into the folder shown; filter: as in t.</summary>
	public static void RestoreItem(IntPtr owner, bool filter)
	{
		RuleSet3 rules;
		if (!EntryStore.HasCurrent || SessionState.Info.HasNoName || !TrySelectFilter(filter, out rules))
		{
			return;
		}
		try
		{
			FileDialogWrapper fileDialog = new FileDialogWrapper
			{
				Multiselect = true
			};
			if (fileDialog.ShowDialog(owner))
			{
				UploadItems(SessionState.Info, fileDialog.FileNames, rules);
			}
		}
		catch (Exception ex)
		{
			if (!IsRecoverableError(ex))
			{
				throw;
			}
			ReportUploadError(ex);
		}
	}

	/// <summary>Walks the local paths (ItemBatchTask): each file is uploaded (DownloadLauncher.Launch), each folder created (unfiltered only); the listing reloads when the group ends.</summary>
	private static void UploadItems(NameValueEntry target, string[] paths, RuleSet3 rules)
	{
		ConfigItem3 current = EntryStore.Current;
		RuleChecker checker = new RuleChecker { Persistent = true };
		checker.Released = (sender, e) => Refresher.Refresh();
		checker.Retain();
		ItemBatchTask task = new ItemBatchTask(target.Key, target.Value, paths) { session = current, Connection = checker };
		task.ItemCompleted = (sender, e) =>
		{
			if (rules == null || rules.MatchesPath(e.Caption))
			{
				DownloadLauncher.Launch(target.Key, e.Content, e.Caption, task.resumeState, current, checker, false, false, null, 0L, false);
			}
		};
		task.ItemFailed = (sender, e) =>
		{
			if (rules == null)
			{
				checker.Retain();
				HookRegistry.HookFour.Dispatch(new StepExecutor(target.Key, e.Content) { session = current, Connection = checker, Completed = DownloadLauncher.OnCompleted });
			}
		};
		HookRegistry.HookFour.Dispatch(task);
		ItemListController.Refresh();
	}
}
