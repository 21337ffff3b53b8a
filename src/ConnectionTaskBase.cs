/// <summary>
/// Feeds request settings from the shared Spec: Server as resource path, Database as signature, and
/// a fixed resource string as token. Spec must be set before any of them is read.
/// </summary>
internal abstract class ConnectionTaskBase : ApiRequestBase2
{
    protected ConnectionSpec Spec = null;
    protected override string ResourcePath
    {
        get
        {
            return this.Spec.Server;
        }
    }

    protected override string ApiToken
    {
        get
        {
            return ResourceStrings.GetString(99079);
        }
    }

    protected override string ApiSignature
    {
        get
        {
            return this.Spec.Database;
        }
    }

    protected ConnectionTaskBase()
    {
    }
}
