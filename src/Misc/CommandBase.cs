// CommandBase: a BaseRequest for work that needs no storage account (update check, log upload, batch actions, local caches): it runs without a session.
internal abstract class CommandBase : BaseRequest
{
    protected CommandBase()
    {
        requiresSession = false;
    }
}
