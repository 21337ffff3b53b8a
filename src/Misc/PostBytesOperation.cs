// PostBytesOperation: creates a CloudFront distribution from the wizard's PackageItem (POST of its DistributionConfig, signed for the cloudfront service) and reads the new distribution.
using System;
using System.IO;
using System.Text;

internal sealed class PostBytesOperation : CloudFrontRequest
{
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

    protected override string Resource => "distribution";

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
