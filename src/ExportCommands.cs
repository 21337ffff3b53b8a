using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using CsvHelper;

internal sealed partial class ExportCommands
{
	public delegate void ItemChangedHandler(int count, long size);

	private static NameValueEntry snapshotTarget;

	private static Cookie[] snapshotItems = new Cookie[0];

	private static bool snapshotRecursive;

	public static event ItemChangedHandler ItemsChanged;

	public static event EventHandler StateChanged;

	public static bool TrySaveSettings(bool refresh = true)
	{
		bool activated = EntryStore.TryActivate();
		if (!EntryStore.HasCurrent)
		{
			Logger.LogInfo(ResourceStrings.GetString(68944));
			return false;
		}
		EntryStore.Current.isDefault = false;
		string text = string.Concat(ResourceStrings.GetString(128234), EntryStore.Current.Label, ResourceStrings.GetString(128048), EntryStore.Current.Title, ResourceStrings.GetString(128107));
		Logger.LogInfo(ResourceStrings.GetString(128201) + text);
		if (!activated)
		{
			Logger.LogInfo(ResourceStrings.GetString(128105) + text);
			return false;
		}
		Logger.LogInfo(ResourceStrings.GetString(129974) + text);
		Refresher.RequestRefresh(refresh);
		return true;
	}

	private static bool EnsureExternalKey()
	{
		if (EntryStore.Current == null || !string.IsNullOrWhiteSpace(EntryStore.Current.ExternalKey))
		{
			return true;
		}
		MessageBox.Show(ResourceStrings.GetString(130014), Messages.ServiceUrl, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		Help.ShowHelp(null, Endpoints.LegalLinks.Terms);
		return false;
	}

	public static void ShowPreferences()
	{
		if (!EnsureExternalKey())
		{
			return;
		}
		new PathInputDialog().ShowExistingForm();
	}

	public static void ShowNamedView(string name)
	{
		if (!EnsureExternalKey())
		{
			return;
		}
		new BrowserForm(name).ShowExistingForm();
	}

	public static DialogResult ShowProfileDialog()
	{
		if (!AppState.IsLicensed && EntryStore.Entries.Length > 1)
		{
			UpgradePrompt.Show(ResourceStrings.GetString(129693), ResourceStrings.GetString(129697));
			return DialogResult.Cancel;
		}
		EntryEditorForm editor = new EntryEditorForm(null, false);
		if (DialogResult.OK == editor.ShowDialog())
		{
			EntryStore.AddEntry(editor.CurrentEntry);
		}
		return editor.DialogResult;
	}

	public static void SubscribeDayChange()
	{
		if (!AppSettings.Instance.ShowNotifications.Enabled)
		{
			return;
		}
		if (AppSettings.Instance.RetryCount.IntValue == DateTime.Now.Day)
		{
			return;
		}
		UpdateCheckTask task = new UpdateCheckTask();
		HookRegistry.HookFour.DispatchWithCallback(task, OnUpdateCheckCompleted);
	}

	public static void CheckDateStamp()
	{
		if (!AppState.ph_ || AppState.pi_ || string.IsNullOrEmpty(AppState.dtx.f))
		{
			return;
		}
		DateTime now = DateTime.Now;
		int num = now.Year * 10000 + now.Month * 100 + now.Day;
		if (AppSettings.Instance.TimeoutSeconds.IntValue != num)
		{
			AppSettings.Instance.TimeoutSeconds.IntValue = num;
			HookRegistry.HookFour.Dispatch(new agh());
		}
	}

	private static void OnUpdateCheckCompleted(object sender, EventArgs e)
	{
		UpdateCheckTask task = (UpdateCheckTask)sender;
		if (task.IsSucceeded)
		{
			if (task.IsUpdateAvailable)
			{
				EventHandler eventHandler = StateChanged;
				if (eventHandler != null)
				{
					eventHandler(task, new EventArgs());
				}
			}
		}
		AppSettings.Instance.RetryCount.IntValue = DateTime.Now.Day;
	}

	public static bool HasCurrentTarget
	{
		get
		{
			return null != snapshotTarget;
		}
	}

	private static void TakeSnapshot()
	{
		snapshotTarget = new NameValueEntry(SessionState.Info.Key, SessionState.Info.Value);
		snapshotItems = SessionState.Items.ToArray<Cookie>();
	}

	public static void StartRecording()
	{
		TakeSnapshot();
		snapshotRecursive = true;
	}

	public static void StopRecording()
	{
		TakeSnapshot();
		snapshotRecursive = false;
	}

	public static void CompareSnapshot()
	{
		if (null == snapshotTarget)
		{
			return;
		}
		EventDispatcher.DispatchItems(snapshotItems, new PathMapping(snapshotTarget.Key, snapshotTarget.Value, SessionState.Info.Key, SessionState.Info.Value, snapshotRecursive), null);
	}

	public static void ApplyToSelection(bool recursive)
	{
		Cookie[] array = SessionState.Items.ToArray<Cookie>();
		NameValueEntry entry = new NameValueEntry(SessionState.Info.Key, SessionState.Info.Value);
		using (BrowserForm2 browser = new BrowserForm2(null, true))
		{
			if (DialogResult.OK != browser.ShowDialog())
			{
				return;
			}
			EventDispatcher.DispatchItemPairs(array, entry, browser.SelectedLocation, recursive);
		}
	}

	public static void ApplyToAll(bool recursive)
	{
		using (BrowserForm2 browser = new BrowserForm2(null, true))
		{
			if (DialogResult.OK != browser.ShowDialog())
			{
				return;
			}
			if (!AppState.IsLicensed)
			{
				UpgradePrompt.Show(ResourceStrings.GetString(129753), ResourceStrings.GetString(129552));
			}
			else
			{
				EventDispatcher.QueueRequest(SessionState.Path, browser.SelectedLocation, recursive);
			}
		}
	}

	public static void EditItem(Cookie item)
	{
		using (FolderNameDialog dialog = new FolderNameDialog(item))
		{
			if (DialogResult.OK == dialog.ShowDialog())
			{
				EventDispatcher.DispatchItem(SessionState.Path, item, SessionState.Title + dialog.NewName);
			}
		}
	}

	public static void ConfigureItem(IntPtr owner, bool filter = false)
	{
		if (!EntryStore.HasCurrent || SessionState.Items.Length == 0)
		{
			return;
		}
		ConfigItem3 current = EntryStore.Current;
		NameValueEntry info = SessionState.Info;
		Cookie[] array = SessionState.Items;
		RuleSet3 rules = null;
		if (filter)
		{
			using (EntryFilterDialog dialog = new EntryFilterDialog(new RuleSet3(1), EntryFilterDialog.BuildDescriptors(array), 1, false))
			{
				if (dialog.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				rules = dialog.Result;
				if (!array.Any(item => item.IsFolder || rules.Matches(item, null)))
				{
					MessageBox.Show(ResourceStrings.GetString(129592), ResourceStrings.GetString(130843), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
			}
		}
		FileDialogWrapper fileDialog = new FileDialogWrapper
		{
			InitialDirectory = AppSettings.Instance.ProxyUser.Text
		};
		if (fileDialog.ShowDialog(owner))
		{
			AppSettings.Instance.ProxyUser.Text = fileDialog.FileNames[0];
			JobDispatcher.ProcessItems(info, array, fileDialog.FileNames[0], rules, current);
		}
	}

	public static void ApplyStoredSettings(IntPtr owner)
	{
		FileDialogWrapper fileDialog = new FileDialogWrapper
		{
			InitialDirectory = AppSettings.Instance.ProxyUser.Text
		};
		if (fileDialog.ShowDialog(owner))
		{
			AppSettings.Instance.ProxyUser.Text = fileDialog.FileNames[0];
			RunCommand(SessionState.Info, fileDialog.FileNames[0]);
		}
	}

	public static void RunCommand(NameValueEntry entry, string directory)
	{
		if (!AppState.IsLicensed)
		{
			UpgradePrompt.Show(ResourceStrings.GetString(124850), ResourceStrings.GetString(124724));
			return;
		}
		string text = LongPathFile.Combine(directory, entry.Key);
		LongPathFile.CanCreateDirectory(text);
		JobDispatcher.EnqueueRequest(entry, null, text, null, null, null);
	}

	public static void EditBatch(Cookie[] items)
	{
		StorageReportForm report = new StorageReportForm(SessionState.Path, items);
		if (DialogResult.OK == report.ShowDialog())
		{
			ItemChangedHandler handler = ItemsChanged;
			if (handler != null)
			{
				handler(report.EntryCount, report.TotalSize);
			}
		}
	}

	private static bool TrySelectFilter(bool ask, out RuleSet3 rules)
	{
		rules = null;
		if (!ask)
		{
			return true;
		}
		using (EntryFilterDialog dialog = new EntryFilterDialog(new RuleSet3(2), new SelectionOption[0], 2, false))
		{
			if (dialog.ShowDialog() != DialogResult.OK)
			{
				return false;
			}
			rules = dialog.Result;
			return true;
		}
	}

	private static bool IsRecoverableError(Exception error)
	{
		if (!(error is COMException) && !(error is InvalidOperationException))
		{
			if (error is TargetInvocationException && error.InnerException != null)
			{
				return IsRecoverableError(error.InnerException);
			}
			return false;
		}
		return true;
	}

	private static void ReportUploadError(Exception error)
	{
		Exception ex = error.InnerException ?? error;
		Logger.LogWarning(string.Format(ResourceStrings.GetString(124594), error));
		MessageBox.Show(ResourceStrings.GetString(124751) + ex.Message, Messages.ServiceUrl, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
	}

	public static bool ConfirmAndEditMember(object sender, ItemEventArgs e)
	{
		if (EntryStore.Current.Children.Contains(e.Item))
		{
			string text = string.Format(ResourceStrings.GetString(124612), e.Item) + ResourceStrings.GetString(124440);
			return DialogResult.Yes == MessageBox.Show(text, ResourceStrings.GetString(124528), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
		}
		MemberForm memberForm = new MemberForm(e.Item);
		return DialogResult.OK == memberForm.ShowDialog();
	}

	public static void ConfirmRemoveItems()
	{
		string text = ResourceStrings.GetString(124290) + ((1 == SessionState.Items.Length) ? ResourceStrings.GetString(124366) + SessionState.Items[0].Name + ResourceStrings.GetString(124364) : string.Format(ResourceStrings.GetString(124383), SessionState.Items.Length));
		string caption = (SessionState.Items.Length == 1) ? ResourceStrings.GetString(124396) : ResourceStrings.GetString(124361);
		DialogResult dialogResult = MessageBox.Show(text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		if (DialogResult.Yes != dialogResult)
		{
			return;
		}
		SyncService.StartSync(SessionState.Path, SessionState.Items, null, false, false);
	}

	public static void ShowProfileSettings()
	{
		using (ObjectKeyDialog dialog = new ObjectKeyDialog(SessionState.Info, (string key, string value) => new StepExecutor(key, value)))
		{
			if (DialogResult.OK == dialog.ShowDialog())
			{
				Refresher.Refresh();
			}
		}
	}

	public static void ExportToFile(Cookie[] items)
	{
		SaveFileDialog saveFileDialog = new SaveFileDialog
		{
			Filter = ResourceStrings.GetString(124184)
		};
		if (DialogResult.OK != saveFileDialog.ShowDialog())
		{
			return;
		}
		try
		{
			switch (saveFileDialog.FilterIndex)
			{
			case 1:
				ExportCsv(items, saveFileDialog.FileName);
				break;
			case 2:
				ExportText(items, saveFileDialog.FileName);
				break;
			case 3:
			default:
				ExportXml(items, saveFileDialog.FileName);
				break;
			}
		}
		catch (IOException ex)
		{
			ReportExportError(saveFileDialog.FileName, ex);
		}
		catch (UnauthorizedAccessException ex2)
		{
			ReportExportError(saveFileDialog.FileName, ex2);
		}
	}

	internal static void ReportExportError(string fileName, Exception error)
	{
		Logger.LogWarning(string.Format(ResourceStrings.GetString(124281), fileName, error));
		MessageBox.Show(ResourceStrings.GetString(124037) + fileName + ResourceStrings.GetString(125931) + error.Message, Messages.ServiceUrl, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
	}

	private static void ExportXml(Cookie[] items, string fileName)
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append(ResourceStrings.GetString(125744));
		stringBuilder.Append(ResourceStrings.GetString(125716));
		foreach (Cookie item in items)
		{
			stringBuilder.Append(item.ToXml());
		}
		stringBuilder.Append(ResourceStrings.GetString(125785));
		File.WriteAllText(fileName, stringBuilder.ToString());
	}

	private static void ExportCsv(Cookie[] items, string fileName)
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.AppendLine(ResourceStrings.GetString(125801));
		foreach (Cookie item in items)
		{
			string text = item.Name ?? string.Empty;
			text = text.Replace(ResourceStrings.GetString(114792), ResourceStrings.GetString(116635));
			string text2 = ChannelKindCatalog.Current[item.SameSite].Replace(ResourceStrings.GetString(114792), ResourceStrings.GetString(116635));
			stringBuilder.AppendLine(string.Concat(new string[]
			{
				string.Format(ResourceStrings.GetString(116632), text, item.Expires, item.Path, item.Size),
				ResourceStrings.GetString(114792),
				text2,
				ResourceStrings.GetString(116661),
				(item.Attributes == null) ? null : item.Attributes.Name
			}));
		}
		File.WriteAllText(fileName, stringBuilder.ToString());
	}

	private static void ExportText(Cookie[] items, string fileName)
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.AppendLine(ResourceStrings.GetString(116557));
		foreach (Cookie item in items)
		{
			string text = item.Name ?? string.Empty;
			string text2 = text.Replace(ResourceStrings.GetString(116420), ResourceStrings.GetString(116424)).Replace(ResourceStrings.GetString(116470), ResourceStrings.GetString(116424)).Replace(ResourceStrings.GetString(116468), ResourceStrings.GetString(116424));
			stringBuilder.AppendLine(string.Format(ResourceStrings.GetString(116477), new object[]
			{
				text2,
				item.Expires,
				item.Path,
				item.Size
			}) + ChannelKindCatalog.Current[item.SameSite] + ResourceStrings.GetString(116420) + ((item.Attributes == null) ? null : item.Attributes.Name));
		}
		File.WriteAllText(fileName, stringBuilder.ToString());
	}
}
