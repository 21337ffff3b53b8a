// PostBytesOperation: creates a CloudFront distribution from the wizard's PackageItem (POST of its DistributionConfig, signed for the cloudfront service) and reads the new distribution.
using System;
using System.IO;
using System.Net;
using System.Text;

internal sealed class PostBytesOperation : BaseRequest
{
    private const string Service = "cloudfront";
    private const string SigningRegion = "us-east-1";
    private const string Host2 = "cloudfront.amazonaws.com";

    private readonly PackageItem item;

    /// <summary>The distribution CloudFront created.</summary>
    public ProjectFile Result { get; private set; }

    public PostBytesOperation(PackageItem item)
    {
        this.item = item;
    }

    protected override string BuildName()
    {
        return "Creating CloudFront distribution " + this.item.Identifier;
    }

    private Uri Endpoint
    {
        get { return new Uri(UriScheme + "://" + (this.session is ClientSession ? this.session.GetEndpoint(Service, null) : Host2) + "/2011-11-11/distribution"); }
    }

    protected override HttpWebRequest CreateRequest2(string method, string bodyHash = null, int? timeout = null, string prefix = null)
    {
        string hash = string.IsNullOrEmpty(bodyHash) ? BaseRequest.DefaultMethod : bodyHash;
        DateTime date = ServerClock.ApplyOffset(DateTime.Now);
        Uri uri = this.Endpoint;
        this.RemoveFormValue(ResourceStrings.GetString(139874));
        this.AddFormValue(ResourceStrings.GetString(139668), ServerClock.ToUtcTimestamp(date));
        this.PutFormValue(ResourceStrings.GetString(139756), CommonExtensions.GetHostAndPort(uri));
        this.PutFormValue(ResourceStrings.GetString(139681), Messages.DefaultText);
        this.PutFormValue(ResourceStrings.GetString(139673), hash);
        if (!string.IsNullOrEmpty(this.session.SecurityToken))
            this.AddFormValue(ResourceStrings.GetString(139545), this.session.SecurityToken);
        this.AddFormValue(ResourceStrings.GetString(139874), Signer.CreateAuthorization(this.session, SigningRegion, Service, method, uri, Headers, date, FormData, hash));
        this.RemoveFormValue(ResourceStrings.GetString(139756));
        this.RemoveFormValue(ResourceStrings.GetString(139681));
        HttpWebRequest request = this.BuildRequest(uri, method, true);
        if (timeout.HasValue)
            request.Timeout = timeout.Value;
        return request;
    }

    public override void Execute()
    {
        if (this.IsReady)
            return;
        this.LogDisplay();
        string answer = this.FetchPost(this.item.Serialize(), null);
        using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(answer)))
            this.Result = new ProjectFile(stream);
        this.LogAndSetInfo("Created CloudFront distribution " + this.Result.Value);
    }
}
