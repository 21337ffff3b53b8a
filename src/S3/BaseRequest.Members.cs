// BaseRequest's members that its subclasses and WorkerPool use beside BaseRequest.cs.
internal abstract partial class BaseRequest
{
    /// <summary>The request keeps the object's ACL (read by LoadCookiesAlt, sent as x-amz-acl); on AccessDenied it is retried without it.</summary>
    public bool isDisabled;
}
