/*
 * Keeps one node of a tree stored in EntryCollection lists: the node holds its column values,
 * links to its previous and next siblings, and a child collection created on first use, and it
 * reads its parent through the collection that owns it. It counts the rows it fills when shown,
 * which is itself plus its visible descendants when expanded. Every change to that count goes to
 * the owning collection and up through each ancestor. Attach, Insert and Detach splice the node
 * into a sibling chain and report the rows gained or lost, and the collection holding the root is
 * told before and after each expand or collapse.
 */
using System.Runtime.CompilerServices;
using System.Text;

public class TreeNode3
{
	private EntryCollection owner;

	private TreeNode3 previousSibling;

	private TreeNode3 nextSibling;

	private EntryCollection nodes;

	private bool visible;

	private bool expanded;

	/// <summary>
	/// Both indexes start at -1, and Detach puts rowIndex back to -1.
	/// </summary>
	private int sortIndex = -1;

	private int rowIndex = -1;

	private object tag;

	private object[] values;

	/// <summary>
	/// Sum of the children's VisibleCount values, kept up to date by OnChildVisibleCountChanged.
	/// </summary>
	private int childVisibleCount;

	public virtual EntryCollection Owner => owner;

	public virtual EntryCollection Nodes
	{
		get
		{
			if (nodes == null)
			{
				nodes = new EntryCollection(this);
			}
			return nodes;
		}
	}

	public TreeNode3 Parent
	{
		get
		{
			if (this.owner != null)
			{
				return this.owner.gh_;
			}
			return null;
		}
	}

	public TreeNode3 PreviousSibling => this.previousSibling;

	public TreeNode3 NextSibling => this.nextSibling;

	public bool IsVisible
	{
		get
		{
			if (this.nodes != null && !this.nodes.a())
			{
				return true;
			}
			return this.visible;
		}
		set
		{
			this.visible = value;
		}
	}

	public int SortIndex
	{
		get
		{
			return this.sortIndex;
		}
		set
		{
			this.sortIndex = value;
		}
	}

	public bool IsExpanded
	{
		get
		{
			return this.expanded && this.IsVisible;
		}
		set
		{
			if (this.expanded == value)
			{
				return;
			}
			EntryCollection rootOwner = this.GetRootOwner();

			if (rootOwner != null)
			{
				rootOwner.NodetifyBeforeExpand(this, value);
			}

			// The count is read before the flag flips, because collapsing must report the full old
			// count. Example: expanded with childVisibleCount 4, collapsing reports 5 to 1.
			var oldCount = VisibleCount;

			this.expanded = value;

			if (this.expanded)
			{
				this.NotifyVisibleCountChanged(1, VisibleCount);
			}
			else
			{
				this.NotifyVisibleCountChanged(oldCount, 1);
			}

			if (rootOwner != null)
			{
				rootOwner.NodetifyAfterExpand(this, value);
			}
		}
	}

	public object Tag
	{
		get
		{
			return this.tag;
		}
		set
		{
			this.tag = value;
		}
	}

	[IndexerName("s")]
	public object this[string fieldname]
	{
		get
		{
			return this[Owner.FieldIndex(fieldname)];
		}
		set
		{
			this[Owner.FieldIndex(fieldname)] = value;
		}
	}

	[IndexerName("s")]
	public object this[int index]
	{
		get
		{
			if (index < 0)
			{
				return null;
			}
			if (index >= this.values.Length)
			{
				return null;
			}
			return this.values[index];
		}
		set
		{
			// Grows the array only for indexes 0 to 99 that are past its end, to length index+1.
			// Example: with a length of 1, setting index 3 makes a new length-4 array and copies
			// element 0 into it.
			if (index >= 0 && index < 100 && (this.values == null || index >= this.values.Length))
			{
				object[] array = new object[index + 1];
				if (this.values != null)
				{
					this.values.CopyTo(array, 0);
				}
				this.values = array;
			}
			this.OnSetValue(index);
			this.values[index] = value;
		}
	}

	public int VisibleCount
	{
		get
		{
			// Example: an expanded node with two collapsed children has childVisibleCount 2, so it
			// fills 3 rows.
			if (this.expanded)
			{
				return this.childVisibleCount + 1;
			}
			return 1;
		}
	}

	public int RowNumber => RowIndex;

	internal int RowIndex
	{
		get
		{
			if (this.owner == null)
			{
				return -1;
			}
			// The owner's j(false) call runs before the cached rowIndex is read.
			this.owner.j(false);
			return this.rowIndex;
		}
		set
		{
			this.rowIndex = value;
		}
	}

	public TreeNode3()
	{
		this.values = new object[1];
	}

	public TreeNode3(string text)
	{
		this.values = new object[1]
		{
			text
		};
	}

	public TreeNode3(object[] values)
	{
		this.SetValues(values);
	}

	public void Collapse()
	{
		IsExpanded = false;
	}

	public void Expand()
	{
		IsExpanded = true;
	}

	public void ExpandAll()
	{
		IsExpanded = true;
		if (IsVisible)
		{
			// Recursion goes only through visible nodes, and reading Nodes creates an empty child
			// collection on each node it visits.
			foreach (TreeNode3 node in Nodes)
			{
				node.ExpandAll();
			}
		}
	}

	public void SetValues(object[] values)
	{
		// Copies the array, so later changes the caller makes to it do not reach this node.
		this.values = new object[values.Length];
		values.CopyTo(this.values, 0);
	}

	public virtual int GetSortGroup()
	{
		return 0;
	}

	public virtual object GetSortValue(int column)
	{
		return this[column];
	}

	public void ExpandAncestors()
	{
		TreeNode3 node = this.Parent;
		while (node != null)
		{
			node.IsExpanded = true;
			node = node.Parent;
		}
	}

	public bool AreAncestorsExpanded()
	{
		TreeNode3 node = this.Parent;
		while (node != null)
		{
			if (!node.IsExpanded)
			{
				return false;
			}
			// An ancestor that no collection holds stops the walk and counts as not expanded.
			if (node.Owner == null)
			{
				return false;
			}
			node = node.Parent;
		}
		return true;
	}

	public TreeNode3 GetRoot()
	{
		TreeNode3 result = this;
		while (result.Parent != null)
		{
			result = result.Parent;
		}
		return result;
	}

	public EntryCollection GetRootOwner()
	{
		return GetRoot().Owner;
	}

	public string GetPath()
	{
		StringBuilder stringBuilder = new StringBuilder(32);
		// Walks from this node up to the top and prepends each level. Example: row 2 under a
		// top-level row 0 gives "0", then the ResourceStrings text, then "2".
		for (TreeNode3 node = this; node != null; node = node.Parent)
		{
			node.Owner.j(false);
			if (node.Parent != null)
			{
				stringBuilder.Insert(0, ResourceStrings.GetString(43570) + node.RowIndex.ToString());
			}
			else
			{
				stringBuilder.Insert(0, node.RowIndex.ToString());
			}
		}
		return stringBuilder.ToString();
	}

	internal void Attach(TreeNode3 before, EntryCollection owner)
	{
		this.owner = owner;
		TreeNode3 previous = null;
		if (before != null)
		{
			previous = before.PreviousSibling;
			before.previousSibling = this;
		}
		if (previous != null)
		{
			previous.nextSibling = this;
		}
		// Places this node just before `before`. With a null `before`, the node has no siblings on
		// either side.
		nextSibling = before;
		previousSibling = previous;
		// A newly linked node adds all its rows, so 0 is reported as the old count.
		NotifyVisibleCountChanged(0, VisibleCount);
	}

	internal void Insert(TreeNode3 after, EntryCollection owner)
	{
		this.owner = owner;
		TreeNode3 next = null;
		if (after != null)
		{
			next = after.NextSibling;
			after.nextSibling = this;
			previousSibling = after;
		}
		if (next != null)
		{
			next.previousSibling = this;
		}
		nextSibling = next;
		NotifyVisibleCountChanged(0, VisibleCount);
	}

	internal void SetSiblings(TreeNode3 previous, TreeNode3 next)
	{
		previousSibling = previous;
		nextSibling = next;
	}

	internal void Detach()
	{
		TreeNode3 previous = PreviousSibling;
		TreeNode3 next = NextSibling;
		if (previous != null)
		{
			previous.nextSibling = next;
		}
		if (next != null)
		{
			next.previousSibling = previous;
		}
		nextSibling = null;
		// Reported while owner is still set, since Parent and the collection notification both
		// depend on it, and cleared only afterwards.
		NotifyVisibleCountChanged(VisibleCount, 0);
		owner = null;
		previousSibling = null;
		rowIndex = -1;
	}

	internal static void SetVisible(TreeNode3 node, bool visible)
	{
		if (node != null)
		{
			node.visible = visible;
		}
	}

	private void OnChildVisibleCountChanged(int oldCount, int newCount)
	{
		int num = VisibleCount;
		// Applies the child's change to this node, then reports this node's own old and new counts
		// upward. Example: expanded with childVisibleCount 2, a child going from 1 to 3 moves this
		// node from 3 to 5. When collapsed, this node reports 1 to 1.
		childVisibleCount += newCount - oldCount;
		NotifyVisibleCountChanged(num, VisibleCount);
	}

	private void NotifyVisibleCountChanged(int oldCount, int newCount)
	{
		if (Owner != null)
		{
			Owner.n(oldCount, newCount);
		}
		if (Parent != null)
		{
			Parent.OnChildVisibleCountChanged(oldCount, newCount);
		}
	}

	private void OnSetValue(int index)
	{
	}
}
