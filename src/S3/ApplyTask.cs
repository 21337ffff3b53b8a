// Base of the requests that apply a change to many objects at once (multi-object delete); such a request goes over HTTPS once Applied is set.
internal abstract class ApplyTask : BaseRequest
{
    /// <summary>The request carries a setting that must only travel over HTTPS.</summary>
    public bool Applied;

    /// <summary>Prepares the session; subclasses stop when the request is then terminal.</summary>
    public override void Execute()
    {
        bool ready = this.IsReady;
    }
}
