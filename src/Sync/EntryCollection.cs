// EntryCollection: the child rows of a grid row (or the top rows of a GridView), kept as a linked list with visible-row counts.
using System.Collections;
using System.Collections.Generic;

public class EntryCollection : IEnumerable<TreeNode3>
{
    private readonly TreeNode3 ownerNode;
    private readonly GridView grid;
    private TreeNode3 first;
    private TreeNode3 last;
    private int count;
    private int visibleCount;
    private bool indicesValid;

    public EntryCollection(TreeNode3 owner)
    {
        this.ownerNode = owner;
    }

    public EntryCollection(GridView grid)
    {
        this.grid = grid;
    }

    /// <summary>The row that holds these rows (null for the top rows).</summary>
    public TreeNode3 gh_
    {
        get { return ownerNode; }
    }

    /// <summary>The grid of the rows.</summary>
    public GridView Grid
    {
        get
        {
            if (grid != null)
            {
                return grid;
            }
            EntryCollection rootOwner = ownerNode?.GetRootOwner();
            return rootOwner?.grid;
        }
    }

    public int Count
    {
        get { return count; }
    }

    /// <summary>Number of rows shown: the rows and the shown rows below the expanded ones.</summary>
    public int VisibleCount
    {
        get { return visibleCount; }
    }

    public TreeNode3 FirstNode
    {
        get { return first; }
    }

    public TreeNode3 LastNode
    {
        get { return last; }
    }

    /// <summary>The collection holds no rows.</summary>
    public bool a()
    {
        return count == 0;
    }

    public void Add(TreeNode3 node)
    {
        node.Insert(last, this);
        if (first == null)
        {
            first = node;
        }
        last = node;
        count++;
        indicesValid = false;
        Grid?.OnRowsChanged();
    }

    public void AddRange(IEnumerable<TreeNode3> nodes)
    {
        foreach (TreeNode3 node in nodes)
        {
            Add(node);
        }
    }

    public void Remove(TreeNode3 node)
    {
        if (node.Owner != this)
        {
            return;
        }
        if (first == node)
        {
            first = node.NextSibling;
        }
        if (last == node)
        {
            last = node.PreviousSibling;
        }
        node.Detach();
        count--;
        indicesValid = false;
        Grid?.OnRowsChanged();
    }

    public void Clear()
    {
        TreeNode3 node = first;
        while (node != null)
        {
            TreeNode3 next = node.NextSibling;
            node.Detach();
            node = next;
        }
        first = last = null;
        count = 0;
        visibleCount = 0;
        indicesValid = false;
        Grid?.OnRowsChanged();
    }

    /// <summary>Puts the rows in the order of comparison.</summary>
    public void Sort(System.Comparison<TreeNode3> comparison, bool recurse)
    {
        List<TreeNode3> nodes = new List<TreeNode3>(this);
        nodes.Sort(comparison);
        TreeNode3 previous = null;
        for (int i = 0; i < nodes.Count; i++)
        {
            nodes[i].SetSiblings(previous, i + 1 < nodes.Count ? nodes[i + 1] : null);
            previous = nodes[i];
        }
        first = nodes.Count > 0 ? nodes[0] : null;
        last = previous;
        indicesValid = false;
        if (recurse)
        {
            foreach (TreeNode3 node in nodes)
            {
                if (!node.Nodes.a())
                {
                    node.Nodes.Sort(comparison, true);
                }
            }
        }
    }

    /// <summary>The column index of a field name, for the row indexer.</summary>
    public int FieldIndex(string fieldname)
    {
        ColumnItem column = Grid?.Columns[fieldname];
        return column == null ? -1 : column.DisplayRow;
    }

    /// <summary>Numbers the rows again when they changed (or always when force is set).</summary>
    public void j(bool force)
    {
        if (indicesValid && !force)
        {
            return;
        }
        int index = 0;
        for (TreeNode3 node = first; node != null; node = node.NextSibling)
        {
            node.RowIndex = index++;
        }
        indicesValid = true;
    }

    /// <summary>The number of shown rows of one row changed from oldCount to newCount.</summary>
    public void n(int oldCount, int newCount)
    {
        visibleCount += newCount - oldCount;
        if (ownerNode == null)
        {
            Grid?.OnRowsChanged();
        }
    }

    public void NodetifyBeforeExpand(TreeNode3 node, bool expanding)
    {
    }

    public void NodetifyAfterExpand(TreeNode3 node, bool expanded)
    {
        Grid?.OnRowsChanged();
    }

    public IEnumerator<TreeNode3> GetEnumerator()
    {
        for (TreeNode3 node = first; node != null; node = node.NextSibling)
        {
            yield return node;
        }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    /// <summary>The rows in display order: each row, then its children (only those of expanded rows when visibleOnly).</summary>
    public static IEnumerable<TreeNode3> Enumerate(EntryCollection nodes, bool visibleOnly)
    {
        foreach (TreeNode3 node in nodes)
        {
            yield return node;
            if (node.Nodes.a() || (visibleOnly && !node.IsExpanded))
            {
                continue;
            }
            foreach (TreeNode3 child in Enumerate(node.Nodes, visibleOnly))
            {
                yield return child;
            }
        }
    }

    /// <summary>The shown row after (direction 1) or before (direction -1) node, or null.</summary>
    public static TreeNode3 GetSibling(TreeNode3 node, int direction)
    {
        if (node == null)
        {
            return null;
        }
        if (direction > 0)
        {
            if (node.IsExpanded && !node.Nodes.a())
            {
                return node.Nodes.FirstNode;
            }
            for (TreeNode3 current = node; current != null; current = current.Parent)
            {
                if (current.NextSibling != null)
                {
                    return current.NextSibling;
                }
            }
            return null;
        }
        TreeNode3 previous = node.PreviousSibling;
        if (previous == null)
        {
            return node.Parent;
        }
        while (previous.IsExpanded && !previous.Nodes.a())
        {
            previous = previous.Nodes.LastNode;
        }
        return previous;
    }
}
