/*
 * Builds the rule menu and tree-navigation helpers for a browser tab. The tree helpers walk
 * `fileList` depth-first and match rows by a normalized file path that `GetFilePath` derives from
 * each row's item. `BuildMenu` fills a submenu with entries that each carry a prefilled
 * `EditorState`, based on the clicked item's path, extension, size and date. Clicking an entry
 * opens `ListEditorForm` through `EditEntry`. If the dialog returns OK, the edited state is
 * appended to `Request.Items` and `EntryChanged` is raised.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

internal sealed partial class BrowserTabPage : TabPage
{
	/// <summary>
	/// Tries `request.Key` first, then each entry of `Names` in order, and stops at the first path
	/// that resolves to a row. The selection is cleared even when nothing matches, so a failed
	/// lookup leaves no row selected.
	/// </summary>
	private void SelectNode(SelectionRequest request)
	{
		RowItem row = this.FindNode(request.Key);
		foreach (string text in request.Names)
		{
			if (row != null)
			{
				break;
			}
			row = this.FindNode(text);
		}
		this.fileList.SelectedNodes.Clear();
		if (row != null)
		{
			// Ancestors are expanded before focusing, so the row becomes reachable on screen.
			row.ExpandAncestors();
			this.fileList.FocusedNode = row;
			this.fileList.SelectedNodes.Add(row);
		}
	}
	/// <summary>
	/// Adds the path of every expanded row to `names`, skipping rows whose path is empty. It
	/// recurses only into visible nodes, so expanded rows under hidden parents are not collected.
	/// </summary>
	private void CollectNames(EntryCollection nodes, HashSet<string> names)
	{
		foreach (TreeNode3 node in nodes)
		{
			RowItem row;
			row = (node as RowItem);
			if (row != null)
			{
				if (row.IsExpanded)
				{
					string text = this.GetFilePath(row.Item);
					if (!string.IsNullOrEmpty(text))
					{
						names.Add(text);
					}
				}
			}
			if (node.IsVisible)
			{
				this.CollectNames(node.Nodes, names);
			}
		}
	}
	/// <summary>
	/// Expands every row whose path is in `names`, so a set built by `CollectNames` re-expands the
	/// same rows. A null or empty set returns at once and changes nothing.
	/// </summary>
	private void HideUnlisted(EntryCollection nodes, HashSet<string> names)
	{
		if (names == null || names.Count == 0)
		{
			return;
		}
		foreach (TreeNode3 node in nodes)
		{
			RowItem row;
			row = (node as RowItem);
			if (row != null)
			{
				string text = this.GetFilePath(row.Item);
				if (!string.IsNullOrEmpty(text) && names.Contains(text))
				{
					row.IsExpanded = true;
				}
			}
			// Visibility is tested after the row may have been expanded, so children of a row just
			// opened here can be reached on the same pass.
			if (node.IsVisible)
			{
				this.HideUnlisted(node.Nodes, names);
			}
		}
	}
	private RowItem FindNode(string path)
	{
		return this.FindNodeIn(this.fileList.Nodes, path);
	}
	/// <summary>
	/// Depth-first search that compares paths case-insensitively and returns the first match. Like
	/// the other walkers, it descends only into visible nodes.
	/// </summary>
	private RowItem FindNodeIn(EntryCollection nodes, string path)
	{
		if (string.IsNullOrEmpty(path))
		{
			return null;
		}
		foreach (TreeNode3 node in nodes)
		{
			RowItem row;
			row = (node as RowItem);
			if (row != null)
			{
				string text = this.GetFilePath(row.Item);
				if (!string.IsNullOrEmpty(text) && StringExtensions.EqualsIgnoreCase(text, path))
				{
					return row;
				}
			}
			if (node.IsVisible)
			{
				RowItem found = this.FindNodeIn(node.Nodes, path);
				if (found != null)
				{
					return found;
				}
			}
		}
		return null;
	}
	/// <summary>
	/// Takes the first non-empty candidate from `EnumerateCandidates` and normalizes it. The result
	/// is null when every candidate is empty or there are none.
	/// </summary>
	private string GetFilePath(TreeNode2 item)
	{
		string text = this.EnumerateCandidates(item).FirstOrDefault((string p) => !string.IsNullOrEmpty(p));
		if (string.IsNullOrEmpty(text))
		{
			return null;
		}
		return BrowserTabPage.NormalizePath(text);
	}
	/// <summary>
	/// Returns the first checked button in this fixed order, or null if none is checked. The order
	/// decides the result only if more than one is checked.
	/// </summary>
	private ToolButton GetCheckedRadio()
	{
		if (this.allFilterButton.Checked)
		{
			return this.allFilterButton;
		}
		if (this.copyButton.Checked)
		{
			return this.copyButton;
		}
		if (this.moveButton.Checked)
		{
			return this.moveButton;
		}
		if (this.cutButton.Checked)
		{
			return this.cutButton;
		}
		if (this.dateColumn.Checked)
		{
			return this.dateColumn;
		}
		if (this.helpButton.Checked)
		{
			return this.helpButton;
		}
		return null;
	}
	/// <summary>
	/// Maps each button returned by `GetCheckedRadio` to its rule node. Any other button maps to
	/// null.
	/// </summary>
	private TreeNode2 GetNodeForRadio(ToolButton button)
	{
		if (button == this.allFilterButton)
		{
			return this.SizeRules;
		}
		if (button == this.copyButton)
		{
			return this.PathRules;
		}
		if (button == this.moveButton)
		{
			return this.TypeRules;
		}
		if (button == this.cutButton)
		{
			return this.leftRoot;
		}
		if (button == this.dateColumn)
		{
			return this.DateRules;
		}
		if (button == this.helpButton)
		{
			return this.FlagRules;
		}
		return null;
	}
	/// <summary>
	/// Returns the first non-empty candidate that is rooted and exists as a file or a directory.
	/// </summary>
	private string FindExistingPath2(TreeNode2 item)
	{
		if (item == null)
		{
			return null;
		}
		using (IEnumerator<string> enumerator = this.EnumeratePaths(item).GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				string text = enumerator.Current;
				if (!string.IsNullOrEmpty(text))
				{
					// An exception from the path or file-system checks is swallowed, and the loop
					// moves on to the next candidate.
					try
					{
						if (System.IO.Path.IsPathRooted(text) && (File.Exists(text) || Directory.Exists(text)))
						{
							return text;
						}
					}
					catch
					{
					}
				}
			}
		}
		return null;
	}
	/// <summary>
	/// Existing entries are cleared first, so repeated calls rebuild the submenu instead of adding
	/// to it.
	/// </summary>
	private void BuildMenu(ToolStripMenuItem menu, TreeNode2 item)
	{
		string extension;
		menu.DropDownItems.Clear();
		TreeNode2 parent = this.ResolveParentNode(item);
		string path = this.DescribeDifference(item, parent);
		string name = PathHelper.Resolve(item, (parent != null) ? parent.BasePath : null).FullPath;
		// For a folder, the described path itself is the folder. For a file, its parent folder is
		// used, which may be null.
		string folder = item.IsFolder ? path : this.GetParentFolder(path);
		if (!item.IsFolder)
		{
			this.AddMenuItem(menu, ResourceStrings.GetString(37483), this.CreateFolderItem(ResourceStrings.GetString(37265) + name, path));
			extension = System.IO.Path.GetExtension(name);
			if (!string.IsNullOrEmpty(extension))
			{
				this.AddMenuItem(menu, ResourceStrings.GetString(37261) + extension + ResourceStrings.GetString(37319), this.CreateExplorerItem(ResourceStrings.GetString(37261) + extension + ResourceStrings.GetString(37375), ResourceStrings.GetString(37368) + extension));
				this.AddMenuItem(menu, ResourceStrings.GetString(37261) + extension + ResourceStrings.GetString(37350), this.CreateFolderItem(ResourceStrings.GetString(37261) + extension + ResourceStrings.GetString(37136), this.BuildPath(folder, ResourceStrings.GetString(37368) + extension)));
			}
			if (!string.IsNullOrEmpty(name))
			{
				this.AddMenuItem(menu, ResourceStrings.GetString(37214) + name + ResourceStrings.GetString(37237), this.CreateExplorerItem(ResourceStrings.GetString(37235) + name, name));
			}
			// Size entries appear only for a positive size. The two entries differ only in the
			// comparison value, 0 or 1, passed to `CreateSizeItem`.
			if (item.Size > 0L)
			{
				this.AddMenuItem(menu, ResourceStrings.GetString(37222) + ByteSizeFormatter.FormatBytesWithCount(item.Size), this.CreateSizeItem(ResourceStrings.GetString(37011) + ByteSizeFormatter.FormatBytesWithCount(item.Size), 0, item.Size));
				this.AddMenuItem(menu, ResourceStrings.GetString(36992) + ByteSizeFormatter.FormatBytesWithCount(item.Size), this.CreateSizeItem(ResourceStrings.GetString(39132) + ByteSizeFormatter.FormatBytesWithCount(item.Size), 1, item.Size));
			}
		}
		if (!string.IsNullOrEmpty(folder))
		{
			menu.DropDownItems.Add(new ToolStripSeparator());
			this.AddMenuItem(menu, item.IsFolder ? ResourceStrings.GetString(38961) : ResourceStrings.GetString(38961), this.CreateFileItem(ResourceStrings.GetString(38979) + folder, folder));
			this.AddMenuItem(menu, ResourceStrings.GetString(39032), this.CreateCopyItem(folder));
		}
		// `DateTime.MinValue` serves as "no date", so date entries are left out for items that
		// have none.
		if (item.LastModified > DateTime.MinValue)
		{
			menu.DropDownItems.Add(new ToolStripSeparator());
			this.AddMenuItem(menu, ResourceStrings.GetString(35316) + item.LastModified.ToShortDateString(), this.CreateDateItem(ResourceStrings.GetString(35309) + item.LastModified.ToShortDateString(), 1, item.LastModified));
			this.AddMenuItem(menu, ResourceStrings.GetString(35078) + item.LastModified.ToShortDateString(), this.CreateDateItem(ResourceStrings.GetString(84692) + item.LastModified.ToShortDateString(), 0, item.LastModified));
		}
		// The final entry is always present and opens the editor with no filters.
		menu.DropDownItems.Add(new ToolStripSeparator());
		this.AddMenuItem(menu, ResourceStrings.GetString(84278), new EditorState
		{
			Title = ResourceStrings.GetString(84266),
			Mode = 0,
			Filters = new FilterState[0]
		});
	}
	/// <summary>
	/// Each menu entry captures its own `state`, so a click edits exactly the state built for that
	/// entry.
	/// </summary>
	private void AddMenuItem(ToolStripMenuItem menu, string text, EditorState state)
	{
		menu.DropDownItems.Add(new AppMenuItem
		{
			Text = text,
			ClickHandler = delegate(object sender, EventArgs e)
			{
				this.EditEntry(state);
			}
		});
	}
	/// <summary>
	/// An item with the flag takes `FlagRules` even if it also has a type. Null and plain items
	/// both fall back to `leftRoot`.
	/// </summary>
	private TreeNode2 ResolveParentNode(TreeNode2 item)
	{
		if (item == null)
		{
			return this.leftRoot;
		}
		if (item.HasFlag)
		{
			return this.FlagRules;
		}
		if (item.HasType)
		{
			return this.TypeRules;
		}
		return this.leftRoot;
	}
	private EditorState CreateFileItem(string title, string value)
	{
		return new EditorState
		{
			Title = title,
			Filters = new FilterState[]
			{
				new FilterState(0, 2, value)
			},
			Mode = 0
		};
	}
	private EditorState CreateFolderItem(string title, string value)
	{
		return new EditorState
		{
			Title = title,
			Filters = new FilterState[]
			{
				new FilterState(3, 2, 0.ToString()),
				new FilterState(0, 2, value)
			},
			Mode = 0
		};
	}
	private EditorState CreateExplorerItem(string title, string value)
	{
		return new EditorState
		{
			Title = title,
			Filters = new FilterState[]
			{
				new FilterState(3, 2, 0.ToString()),
				new FilterState(4, 2, value)
			},
			Mode = 0
		};
	}
	private EditorState CreateCopyItem(string folder)
	{
		return new EditorState
		{
			Title = ResourceStrings.GetString(78788) + folder + ResourceStrings.GetString(78545),
			Mode = 1,
			Filters = new FilterState[]
			{
				new FilterState(0, 2, folder),
				new FilterState(0, 2, UrlHelper.EnsureSuffix(folder, ResourceStrings.GetString(85261)) + ResourceStrings.GetString(78802))
			}
		};
	}
	private EditorState CreateSizeItem(string title, int comparison, long size)
	{
		return new EditorState
		{
			Title = title,
			Filters = new FilterState[]
			{
				new FilterState(1, comparison, size.ToString())
			},
			Mode = 0
		};
	}
	/// <summary>
	/// The date is stored as the string form of `ToBinary()`, which `DateTime.FromBinary` can turn
	/// back into a `DateTime`.
	/// </summary>
	private EditorState CreateDateItem(string title, int comparison, DateTime date)
	{
		return new EditorState
		{
			Title = title,
			Filters = new FilterState[]
			{
				new FilterState(2, comparison, date.ToBinary().ToString())
			},
			Mode = 0
		};
	}
	/// <summary>
	/// Cuts the normalized path at the last occurrence of the first character of resource string
	/// 78537. For example, if that character last appears at index 5, the first five characters are
	/// returned. If it appears only at index 0, or not at all, the result is null.
	/// </summary>
	private string GetParentFolder(string path)
	{
		if (string.IsNullOrEmpty(path))
		{
			return null;
		}
		string text = PathHelper.Normalize(path);
		int index = text.LastIndexOf(ResourceStrings.GetString(78537)[0]);
		if (index > 0)
		{
			return text.Substring(0, index);
		}
		return null;
	}
	/// <summary>
	/// `EnsureSuffix` adds the separator from resource string 78395 to `folder` before the name is
	/// appended. An empty folder yields the name alone.
	/// </summary>
	private string BuildPath(string folder, string name)
	{
		if (!string.IsNullOrEmpty(folder))
		{
			return UrlHelper.EnsureSuffix(folder, ResourceStrings.GetString(78395)) + name;
		}
		return name;
	}
	private void EditEntry(EditorState state)
	{
		using (ListEditorForm form = new ListEditorForm(state))
		{
			// Only an OK result changes anything. On cancel, `Request` is left as it was.
			if (DialogResult.OK == form.ShowDialog())
			{
				// A null `Items` is treated as empty, and the result is a new array with
				// `form.State` appended at the end.
				this.Request.Items = (this.Request.Items ?? new EditorState[0]).Concat(new EditorState[]
				{
					form.State
				}).ToArray<EditorState>();
				if (this.EntryChanged != null)
				{
					this.EntryChanged(this.Request);
				}
				this.SetStatus(ResourceStrings.GetString(78419));
			}
		}
	}
}
