// The options of a new bucket: object lock settings, ACLs enabled (header) and public access block (footer).
internal sealed class ViewOptions
{
    /// <summary>Object lock: enabled at creation, and the default retention to apply.</summary>
    public Throttle Data = new Throttle();

    /// <summary>Keep ACLs enabled (object ownership other than BucketOwnerEnforced).</summary>
    public bool ShowHeader;

    /// <summary>Keep the public access block of a new bucket.</summary>
    public bool ShowFooter = true;
}
