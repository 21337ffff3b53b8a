/// <summary>
/// Sends one request about Obj in Folder and reports status before and after it; the reply is not
/// read, so the task's only output is its status messages.
/// </summary>
internal sealed class FileCheckTask :
    StatusTaskBase
{
	public override void Do()
	{
		if (this.IsCanceled)
			return;
		this.AdvanceStatus();
		this.Status(StringResources.bi(133917), this.Folder);
		this.Status(StringResources.bi(134798), this.Obj);
		this.SendRequest(new int?(), null);
		this.CompleteStatus(StringResources.bi(133920) + this.Obj + StringResources.bi(133966) + this.Folder);
	}

    protected override string InitStatus()
    {
        return StringResources.bi(131435) + this.Obj + StringResources.bi(131442) + this.Folder;
    }
}
