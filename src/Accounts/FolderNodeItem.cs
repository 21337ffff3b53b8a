// FolderNodeItem: the "create folder" step of a folder that exists only in a local list (account manager folders): nothing to send.
internal sealed class FolderNodeItem : BaseRequest
{
    public FolderNodeItem()
    {
        requiresSession = false;
    }

    public override void Execute()
    {
    }

    protected override string BuildName()
    {
        return "Create folder";
    }
}
