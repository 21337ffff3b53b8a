/*
 * Gathers the items in Folder by requesting batches until a reply is not truncated or the task is
 * stopped, then stores them all in Items.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Get list of objects in specified folder
/// </summary>
internal sealed class ItemLoaderTask :
    StatusTaskBase
{
    public PageItem[] Items
    {
        get;
        private set;
    }

    protected override string InitStatus()
    {
        return StringResources.bi(131490) + this.Folder;
    }

	public override void Do()
	{
		if (this.IsCanceled)
			return;
		this.AdvanceStatus();
		Status(StringResources.bi(131557), this.Folder);
		var objectResults = new List<PageItem>();
		// Starts with no continuation, so the first pass posts the plain message.
		var response = new PageBatch();
		do
		{
			if (string.IsNullOrEmpty(response.Continuation))
            { StatusMessage(StringResources.bi(131570)); }
			else
            { Status(StringResources.bi(131570), response.Continuation); }
			response = PageBatch.Parse(this.SendRequest(new int?(-1), null));
			objectResults.AddRange(response.Items);
			if (!response.IsTruncated)
				break;
		} while (!IsStopped);
		this.Items = objectResults.ToArray();

		CompleteStatus(string.Format(StringResources.bi(131337), this.Items.Length, this.Folder));
	}
}
