// The web-link dialog's choices: host kind (LevelKind2) and link lifetime (ReadResult), with their display names.
using System.Collections.Generic;

// Which host the links of UrlBatchForm use.
internal enum LevelKind2
{
    // the account's endpoint (path or virtual-host style as the account is set)
    Default = 0,
    // the bucket name as the host (a bucket named like a domain, CNAME)
    BucketHost = 1,
    // a host name the user types
    CustomHost = 2,
    // a CloudFront distribution of the bucket
    Distribution = 3
}

// How long the links of UrlBatchForm stay valid.
internal enum ReadResult
{
    // no expiry: plain (unsigned) links
    Success = 0,
    // signed, valid for a number of minutes
    Partial = 1,
    // signed, valid until a date
    Pending = 2
}

internal sealed class KindLabelCatalog : CaseInsensitiveMap<LevelKind2>
{
    public static KindLabelCatalog Instance
    {
        get
        {
            return new KindLabelCatalog();
        }
    }

    private KindLabelCatalog() : base(new Dictionary<LevelKind2, string>()
    {
        { LevelKind2.Default, "Default endpoint" },
        { LevelKind2.BucketHost, "Bucket name as host name (CNAME)" },
        { LevelKind2.CustomHost, "Custom host name" },
        { LevelKind2.Distribution, "CloudFront distribution" }
    }, LevelKind2.Default, "Default endpoint")
    {
    }
}

internal sealed class StatusLabelCatalog : CaseInsensitiveMap<ReadResult>
{
    public static StatusLabelCatalog Instance
    {
        get
        {
            return new StatusLabelCatalog();
        }
    }

    private StatusLabelCatalog() : base(new Dictionary<ReadResult, string>()
    {
        { ReadResult.Success, "No expiration (public objects only)" },
        { ReadResult.Partial, "Expires in a number of minutes" },
        { ReadResult.Pending, "Expires at a date and time" }
    }, ReadResult.Success, "No expiration (public objects only)")
    {
    }
}
