/// <summary>
/// Pairs an old name and key with new ones, and maps an item to a path under the new key.
/// </summary>
internal sealed class PathMapping
{
	public string OriginalName;
	public string NewName;
	public string OldKey;
	public string NewKey;

	public bool IsRecursive;

	public PathMapping(string originalName, string newName, string oldKey, string newKey, bool isRecursive)
	{
		OriginalName = originalName;
		this.NewName = newName;
		this.OldKey = oldKey;
		this.NewKey = newKey;
		this.IsRecursive = isRecursive;
	}

	public bool IsUnchanged
	{
		get
		{
			// True only when both names already match their keys.
			return OriginalName == this.OldKey && this.NewName == this.NewKey;
		}
	}

	public string ResolvePath(Cookie item)
	{
		// The item's path relative to NewName is appended directly to NewKey, with no separator
		// inserted.
		return this.NewKey + item.WithoutPrefix(this.NewName);
	}
}
