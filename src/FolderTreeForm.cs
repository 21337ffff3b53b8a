/*
 * Lets the user pick a folder from a tree built out of path strings, and add new ones. The tree is
 * filled when the form is first shown: a root node is added, and AddChildNodes recursively splits
 * the paths into one node per distinct first segment. SelectedPath and RefreshDisplay turn a node
 * back into a path by dropping the leading root part of its FullPath. A key accepted in
 * RefreshDisplay is raised through PathChosen, stored in knownPaths and added under the selected
 * node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

internal sealed class FolderTreeForm : BrowserForm2
{
	public EventHandler<CaptionEventArgs> PathChosen;

	private HashSet<string> knownPaths;

	public string SelectedPath
	{
		get => this.GetRelativePath(this.folderTree.SelectedNode);
	}

	private string GetRelativePath(TreeNode node)
	{
		string result;
		// A FullPath no longer than the prefix plus one separator character is the root itself,
		// which maps to an empty path.
		if (node.FullPath.Length <= ResourceStrings.GetString(28860).Length + 1)
		{
			result = string.Empty;
		}
		else
		{
			result = node.FullPath.Remove(0, ResourceStrings.GetString(28860).Length + 1);
		}
		return result;
	}

	public FolderTreeForm(string[] paths)
	{
		// Duplicate input paths collapse here, so each appears once when the tree is built.
		this.knownPaths = new HashSet<string>(paths);
		base.Shown += new EventHandler(this.OnFormShown);
	}

	private void PopulateTree()
	{
		RootNode root = new RootNode(ResourceStrings.GetString(28777), false);
		this.folderTree.Nodes.Add(root);
		this.folderTree.SelectedNode = root;
		this.AddChildNodes(root, this.knownPaths.ToArray());
		this.folderTree.Nodes[0].ExpandAll();
		this.folderTree.Focus();
	}

	private void AddChildNodes(TreeNode parent, string[] paths)
	{
		// The set keeps one first segment per group; with two paths sharing a first segment, one
		// node is added and both remainders recurse beneath it.
		HashSet<string> hashSet = new HashSet<string>(from path in paths
		where !string.IsNullOrEmpty(path)
		select UrlHelper.GetFirstSegment(path, ResourceStrings.GetString(28753)));
		using (HashSet<string>.Enumerator enumerator = hashSet.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				string prefix = enumerator.Current;
				RootNode node = new RootNode(prefix, false);
				parent.Nodes.Add(node);
				// Remainders that become empty are dropped, which ends the recursion at the last
				// segment of each path.
				string[] childPaths = (from path in paths
				where (path ?? string.Empty).StartsWith(prefix)
				select path.Remove(0, prefix.Length) into path
				where !string.IsNullOrEmpty(path)
				select path).ToArray<string>();
				this.AddChildNodes(node, childPaths);
			}
		}
	}

	/// <summary>
	/// Does nothing, because PopulateTree already builds and expands the whole tree.
	/// </summary>
	protected override void ExpandNode(TreeNode node)
	{
	}

	protected override void RefreshDisplay()
	{
		string currentPath = this.GetRelativePath(this.folderTree.SelectedNode);
		NameValueEntry entry = new NameValueEntry(null, currentPath);
		using (ObjectKeyDialog dialog = new ObjectKeyDialog(entry, (string first, string second) => new FolderNodeItem()))
		{
			if (DialogResult.OK == dialog.ShowDialog())
			{
				EventHandler<CaptionEventArgs> eventHandler = this.PathChosen;
				if (eventHandler != null)
				{
					eventHandler(this, new CaptionEventArgs
					{
						Caption = dialog.ObjectKey
					});
				}
				this.knownPaths.Add(dialog.ObjectKey);
				// Only the part of the key past the current path is added, so the key is expected
				// to begin with that path; Remove throws if the key is shorter than it.
				this.AddChildNodes(this.folderTree.SelectedNode, new string[]
				{
					dialog.ObjectKey.Remove(0, currentPath.Length)
				});
				this.folderTree.Focus();
				// Runs after the nodes are added, so when the remainder was non-empty the newly
				// appended child is the one selected.
				this.folderTree.SelectedNode = this.folderTree.SelectedNode.LastNode;
			}
		}
	}

	protected override void RefreshAllForms()
	{
		this.okButton.Enabled = true;
	}

	private void OnFormShown(object sender, EventArgs e)
	{
		this.PopulateTree();
		// Enabled only after PopulateTree, so the tree exists and the root is selected before a
		// folder can be added.
		this.newFolderButton.Enabled = true;
	}
}
