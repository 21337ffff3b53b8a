/*
 * Turns a listing of remote items into local transfer jobs under a destination folder. Folders
 * become paged walks whose pages feed back into per-item syncing, and files become download jobs.
 * One resolver is created per call and shared by every job and walk started from it. Each job
 * retains that resolver, and its release, like a walk's completion, triggers a list refresh. Every
 * local path passes a containment check before use.
 */
using System;
using System.Linq;

internal static class JobDispatcher
{
	private static DelegatingResolver CreateDefaultResolver()
	{
		// Persistent is set before the resolver is handed to any job that retains it.
		DelegatingResolver resolver = new RuleChecker { Persistent = true };
		resolver.Released = (sender, args) => ItemListController.Refresh();
		return resolver;
	}

	public static void ProcessItems(NameValueEntry owner, Cookie[] items, string basePath, RuleSet3 filter = null, ConfigItem3 context = null)
	{
		DelegatingResolver options = CreateDefaultResolver();

		// Folders are walked without the filter here; SyncEach applies it to their contents page
		// by page.
		CommonExtensions.ForEach(items.Where(item => item.IsFolder),
			new Action<Cookie>(item => EnqueueRequest(owner, item.Name, basePath, options, filter, context)));

		CommonExtensions.ForEach(items.Where(item => !item.IsFolder && (filter == null || filter.Matches(item, null))),
			new Action<Cookie>(item =>
			{
				string path;
				if (TryGetLocalPath(basePath, item.WithoutPrefix(owner.Value), out path))
				{
					CreateJob(owner.Key, item, path, options, context);
				}
			}));

		// The refresh runs after jobs are only dispatched, not after they finish.
		ItemListController.Refresh();
	}

	public static void EnqueueRequest(NameValueEntry owner, string path, string destination, DelegatingResolver options = null, RuleSet3 filter = null, ConfigItem3 context = null)
	{
		// When no resolver is passed, each top-level request gets its own, so its jobs are counted
		// separately.
		DelegatingResolver resolver = options ?? CreateDefaultResolver();

		PageWalker walker = new PageWalker(owner.Key, path)
		{
			session = context,
			Connection = resolver,
			PageFetched = (sender, args) => SyncEach(owner, args.Second.Items, destination, resolver, ((BaseRequest)sender).session, filter)
		};
		walker.Completed = (sender, args) => ItemListController.Refresh();

		HookRegistry.HookFour.Dispatch(walker);
	}

	public static void SyncEach(NameValueEntry owner, Cookie[] items, string destination, DelegatingResolver options, ConfigItem3 context = null, RuleSet3 filter = null)
	{
		foreach (Cookie item in items)
		{
			if (filter != null && !filter.Matches(item, null))
			{
				continue;
			}

			string path;
			if (!TryGetLocalPath(destination, item.WithoutPrefix(owner.Value), out path))
			{
				continue;
			}

			if (item.IsFolder)
			{
				try
				{
					LongPathFile.CanCreateDirectory(path);
				}
				catch (Exception ex)
				{
					Logger.LogWarning(string.Format(ResourceStrings.GetString(177862), path, ex));
				}
			}
			else
			{
				CreateJob(owner.Key, item, path, options, context);
			}
		}
	}

	public static BaseRequest CreateJob(string name, Cookie item, string path, RefCounter counter = null, ConfigItem3 context = null, DateTime? lastModified = null, EventHandler onCompleted = null)
	{
		// With checks enabled and a 100-byte limit, a 150-byte item goes to SegmentedDownload and
		// a 100-byte item to SessionTask.
		bool segmented = AppSettings.Instance.VerifyChecksums.Enabled && item.Size > AppSettings.Instance.MaxFileBytes.LongValue;

		if (counter != null)
		{
			// Every job retains the shared counter before it is dispatched.
			counter.Retain();
		}

		ResumableDownload download;

		if (!segmented)
		{
			download = new SessionTask(name, item, path, null);
			download.Completed = onCompleted ?? new EventHandler(OnJobCompleted);
		}
		else
		{
			download = new SegmentedDownload(name, item, path, 0L, null);
			((SegmentedDownload)download).Completed2 = onCompleted ?? new EventHandler(OnJobCompleted);
		}

		download.session = context;
		download.Connection = counter;
		download.LastModified = lastModified;

		HookRegistry.HookThree.Dispatch(download);

		return download;
	}

	private static bool TryGetLocalPath(string destination, string relative, out string path)
	{
		path = null;
		// A relative path such as "a/../b" is rejected here before any combining, even if it would
		// resolve inside the destination.
		if (relative != null && relative.Split(new[] { '/', '\\' }).Any(segment => segment.Trim() == ".."))
		{
			Logger.LogWarning("Skipping item outside the destination folder: " + relative);
			return false;
		}

		string combined = LongPathFile.Combine(destination, relative);
		string root = (destination ?? string.Empty).TrimEnd('\\', '/');
		// With destination "C:\Out", a combined "C:\Outside\x" passes StartsWith but is rejected
		// because 'i' is not a separator; an empty destination skips this check.
		if (root.Length > 0 && (!combined.StartsWith(root, StringComparison.OrdinalIgnoreCase)
			|| (combined.Length > root.Length && combined[root.Length] != '\\' && combined[root.Length] != '/')))
		{
			Logger.LogWarning("Skipping item outside the destination folder: " + relative);
			return false;
		}

		path = combined;
		return true;
	}

	private static void OnJobCompleted(object sender, EventArgs e)
	{
		// Only failed requests go on to Refresher.b; successful ones need nothing further.
		if (((BaseRequest)sender).IsFailed)
		{
			Refresher.b((BaseRequest)sender);
		}
	}
}
