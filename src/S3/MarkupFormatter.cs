// The XML bodies of S3 requests built from one value (CreateBucketConfiguration with the bucket's region).
using System.Security;

internal static class MarkupFormatter
{
    /// <summary>The CreateBucketConfiguration body that creates a bucket in a region.</summary>
    public static string Wrap(string region)
    {
        return "<CreateBucketConfiguration xmlns=\"http://s3.amazonaws.com/doc/2006-03-01/\"><LocationConstraint>"
            + SecurityElement.Escape(region)
            + "</LocationConstraint></CreateBucketConfiguration>";
    }
}
