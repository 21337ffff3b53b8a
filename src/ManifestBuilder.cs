/*
 * Turns trees of TreeNode2 nodes into lists of BaseRequest work items and into an EntryTree
 * summary. CollectEntries walks added or changed nodes and, depending on the mode, calls one of
 * three request factories. Each factory moves the node path from under basePath to under the
 * target node's path. AddGroupedEntries handles marked nodes, either as directory creations or as
 * per-key ItemTask and StringCatalog requests filtered by enabled rules. BuildTree sorts a left
 * and a right tree into the EntryTree lists, sharing one set of seen paths between them, and can
 * add orphans from a baseline tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal static class ManifestBuilder
{
	/// <summary>
	/// Mode 0 builds remote requests, 1 local requests and 2 copy requests; any other mode adds
	/// nothing but still walks the tree. A child is descended into only when it reports
	/// HasChangedDescendants, whether or not the child itself produced a request.
	/// </summary>
	public static void CollectEntries(TreeNode2 source, TreeNode2 target, string basePath, int mode, ref List<BaseRequest> requests)
	{
		TreeNode2[] children = source.Children;
		for (int index = 0; index < children.Length; index++)
		{
			TreeNode2 child = children[index];
			if (child.IsAdded || child.IsChanged)
			{
				if (mode == 0)
				{
					requests.Add(ManifestBuilder.CreateRemoteRequest(child, target, basePath));
				}
				if (1 == mode)
				{
					requests.Add(ManifestBuilder.CreateLocalRequest(child, target, basePath));
				}
				if (2 == mode)
				{
					requests.Add(ManifestBuilder.CreateCopyRequest(child, target, basePath));
				}
			}
			if (child.HasChangedDescendants)
			{
				ManifestBuilder.CollectEntries(child, target, basePath, mode, ref requests);
			}
		}
	}

	private static BaseRequest CreateRemoteRequest(TreeNode2 node, TreeNode2 target, string basePath)
	{
		// A changed file with a counterpart is read from the counterpart's location instead of
		// from a path rebased under target.
		if (node.IsChanged)
		{
			if (!node.IsFolder)
			{
				if (node.Counterpart != null)
				{
					NameValueEntry counterpart = new NameValueEntry(node.Counterpart.FullPath);
					return new DownloadTask(counterpart.Key, counterpart.RawValue, node.FullPath)
					{
						IsDirty = true
					};
				}
			}
		}
		// Example on Windows: basePath "C:\a" and FullPath "C:\a\b\c.txt" give "\b\c.txt" after
		// Remove and "b\c.txt" after TrimStart; each remaining separator is then replaced by the
		// resource string.
		string relativePath = node.FullPath;
		if (!string.IsNullOrEmpty(basePath))
		{
			relativePath = relativePath.Remove(0, basePath.Length);
			relativePath = relativePath.TrimStart(new char[]
			{
				System.IO.Path.DirectorySeparatorChar
			});
			relativePath = relativePath.Replace(System.IO.Path.DirectorySeparatorChar.ToString(), ResourceStrings.GetString(167401));
		}
		NameValueEntry destination = new NameValueEntry(target.FullPath);
		// The rebased path is appended to the Value of the target's entry; folders become a
		// StepExecutor and files become a DownloadTask marked dirty.
		string targetPath = destination.Value + relativePath;
		if (!node.IsFolder)
		{
			return new DownloadTask(destination.Key, targetPath, node.FullPath)
			{
				IsDirty = true
			};
		}
		return new StepExecutor(destination.Key, targetPath);
	}

	private static BaseRequest CreateLocalRequest(TreeNode2 node, TreeNode2 target, string basePath)
	{
		string relativePath = node.FullPath;
		if (!string.IsNullOrEmpty(basePath))
		{
			// The extra 1 also drops the separator that follows basePath, so FullPath must be at
			// least one character longer than basePath or Remove throws.
			relativePath = relativePath.Remove(0, basePath.Length + 1);
			relativePath = relativePath.Replace(ResourceStrings.GetString(167261), System.IO.Path.DirectorySeparatorChar.ToString());
		}
		string localPath = LongPathFile.Combine(target.FullPath, relativePath);
		// Folders become a DeleteDirectoryTask on the combined local path; files become a
		// SessionTask that carries the node's Size and LastModified.
		if (node.IsFolder)
		{
			return new DeleteDirectoryTask(localPath);
		}
		NameValueEntry entry = new NameValueEntry(node.FullPath);
		Cookie cookie = new Cookie(entry.RawValue)
		{
			Size = (node as DirectoryNode).Size
		};
		return new SessionTask(entry.Key, cookie, localPath, null)
		{
			LastModified = node.LastModified
		};
	}

	private static BaseRequest CreateCopyRequest(TreeNode2 node, TreeNode2 target, string basePath)
	{
		NameValueEntry source = new NameValueEntry(node.FullPath);
		// Uses the same rebasing as the local case, but the result is appended to target.FullPath
		// after a trailing slash is ensured.
		string targetPath = UrlHelper.EnsureTrailingSlash(target.FullPath) + (string.IsNullOrEmpty(basePath) ? node.FullPath : node.FullPath.Remove(0, basePath.Length + 1));
		NameValueEntry destination = new NameValueEntry(targetPath);
		if (node.IsFolder)
		{
			return new StepExecutor(destination.Key, destination.RawValue);
		}
		return new PlainTransferJob(source.Key, new Cookie(source.RawValue), destination.Key, destination.RawValue);
	}

	public static void AddGroupedEntries(TreeNode2 root, int mode, List<BaseRequest> requests, ConfigItem3 config)
	{
		// Mode 1 adds a CreateDirectoryTask for each node that GetDescendants yields without
		// recursing into marked folders, then returns.
		if (1 == mode)
		{
			using (IEnumerator<TreeNode2> enumerator = ManifestBuilder.GetDescendants(root, false).GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					TreeNode2 current = enumerator.Current;
					requests.Add(new CreateDirectoryTask(current.FullPath));
				}
				return;
			}
		}
		if (mode != 0 && 2 != mode)
		{
			return;
		}
		// Marked nodes, including those under marked folders, become NameValueEntry objects
		// (folders with a trailing slash) grouped by Key, so each request below belongs to one
		// key.
		foreach (IGrouping<string, NameValueEntry> entries in from node in ManifestBuilder.GetDescendants(root, true)
		select new NameValueEntry((!node.IsFolder) ? node.FullPath : UrlHelper.EnsureTrailingSlash(node.FullPath)) into entry
		group entry by entry.Key)
		{
			// Rules are reloaded for every group; a Base64StateStore rule is kept only if it is
			// enabled, its Primary matches the group key and its State passes both resource-string
			// comparisons.
			Base64StateStore[] rules = RuleStore.LoadRules().OfType<Base64StateStore>().Where(delegate(Base64StateStore rule)
			{
				if (rule.IsEnabled && rule.Primary.Matches(entries.Key) && rule.State.Name == ResourceStrings.GetString(228303))
				{
					return ((NameValuePair)rule.State).Value == ResourceStrings.GetString(228331);
				}
				return false;
			}).ToArray<Base64StateStore>();
			List<Cookie> list = new List<Cookie>();
			bool matchesEmpty = rules.Any((Base64StateStore rule) => rule.Secondary.Matches(string.Empty));
			// Ordinal Distinct means duplicate raw values in a group give one request, while names
			// that differ only in case stay separate.
			foreach (string name in (from entry in entries
			select entry.RawValue).Distinct(StringComparer.Ordinal))
			{
				Cookie cookie = new Cookie(name);
				// A name is batched only when config.isNullable is true, ContainsInvalidChars
				// returns false for it, and Secondary matching gives the same answer for the name
				// as for the empty string. For example, with no kept rules both sides are false,
				// so such names are batched; any other name gets its own ItemTask.
				if (!config.isNullable || XmlStringExtensions.ContainsInvalidChars(name) || rules.Any((Base64StateStore rule) => rule.Secondary.Matches(name)) != matchesEmpty)
				{
					requests.Add(new ItemTask(entries.Key, cookie)
					{
						session = config
					});
				}
				else
				{
					list.Add(cookie);
				}
			}
			// Each batch that Batch yields for size 1000 becomes one StringCatalog for the key.
			using (IEnumerator<IEnumerable<Cookie>> enumerator3 = CommonExtensions.Batch<Cookie>(list, 1000).GetEnumerator())
			{
				while (enumerator3.MoveNext())
				{
					IEnumerable<Cookie> batch = enumerator3.Current;
					requests.Add(new StringCatalog(entries.Key, batch.ToArray<Cookie>())
					{
						session = config
					});
				}
			}
		}
	}

	/// <summary>
	/// Yields marked children in tree order and always descends into unmarked ones; a marked folder
	/// is descended into only when recurse is true.
	/// </summary>
	private static IEnumerable<TreeNode2> GetDescendants(TreeNode2 node, bool recurse)
	{
		foreach (TreeNode2 child in node.Children)
		{
			if (child.IsMarked)
			{
				yield return child;
				if (child.IsFolder && !recurse)
				{
					continue;
				}
			}
			foreach (TreeNode2 descendant in ManifestBuilder.GetDescendants(child, recurse))
			{
				yield return descendant;
			}
		}
	}

	/// <summary>
	/// Orphans in the left tree are flagged only when there is no baseline; otherwise
	/// CollectFlagged takes them from the baseline. Because seenPaths ignores case and is shared, a
	/// tracked path found in both trees enters UniqueEntries only from the left.
	/// </summary>
	public static EntryTree BuildTree(TreeNode2 left, TreeNode2 right, TreeNode2 baseline = null, bool verbose = false)
	{
		EntryTree tree = new EntryTree();
		HashSet<string> seenPaths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		ManifestBuilder.Classify(left, string.Empty, true, baseline == null, tree, seenPaths, verbose);
		ManifestBuilder.Classify(right, string.Empty, false, false, tree, seenPaths, verbose);
		if (baseline != null)
		{
			ManifestBuilder.CollectFlagged(baseline, ref tree.FlaggedEntries, verbose);
		}
		return tree;
	}

	private static void Classify(TreeNode2 node, string parentPath, bool isSource, bool checkOrphans, EntryTree tree, HashSet<string> seenPaths, bool verbose)
	{
		if (node == null)
		{
			return;
		}
		TreeNode2[] children = node.Children;
		for (int index = 0; index < children.Length; index++)
		{
			TreeNode2 child = children[index];
			// The path is relative to the classified root and is the key for seenPaths; FullPath
			// is only used for logging.
			string path = string.IsNullOrEmpty(parentPath) ? child.Name : (UrlHelper.EnsureSuffix(parentPath, ResourceStrings.GetString(227282)) + child.Name);
			bool flag = false;
			// Each source node goes into AllEntries and into at most one of the added, changed or
			// flagged lists, in that order of priority; a node on the other side is recorded only
			// when marked.
			if (isSource)
			{
				tree.AllEntries.Add(child);
				if (child.IsAdded)
				{
					tree.AddedEntries.Add(child);
					flag = true;
				}
				else if (child.IsChanged)
				{
					tree.ChangedEntries.Add(child);
					flag = true;
				}
				else if (checkOrphans && child.IsOrphaned)
				{
					tree.FlaggedEntries.Add(child);
					flag = true;
				}
			}
			else if (child.IsMarked)
			{
				tree.MarkedEntries.Add(child);
				flag = true;
			}
			// A node can enter UniqueEntries as well as a list above; flag only decides whether a
			// verbose log line is written.
			if (child.IsTracked && seenPaths.Add(path))
			{
				tree.UniqueEntries.Add(child);
				flag = true;
			}
			if (verbose && flag)
			{
				Logger.LogInfo(KindNames2.Names[child.Kind] + ResourceStrings.GetString(227085) + child.FullPath);
			}
			if (child.IsFolder)
			{
				ManifestBuilder.Classify(child, path, isSource, checkOrphans, tree, seenPaths, verbose);
			}
		}
	}

	/// <summary>
	/// Recurses through every folder of the baseline and adds each orphaned node, at any depth, to
	/// the flag set passed by ref.
	/// </summary>
	private static void CollectFlagged(TreeNode2 node, ref FlagSet flagged, bool verbose)
	{
		TreeNode2[] children = node.Children;
		for (int index = 0; index < children.Length; index++)
		{
			TreeNode2 child = children[index];
			if (child.IsOrphaned)
			{
				flagged.Add(child);
				if (verbose)
				{
					Logger.LogInfo(KindNames2.Names[child.Kind] + ResourceStrings.GetString(227198) + child.FullPath);
				}
			}
			if (child.IsFolder)
			{
				ManifestBuilder.CollectFlagged(child, ref flagged, verbose);
			}
		}
	}
}
