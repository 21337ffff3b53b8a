// Base of the account kinds whose region and endpoint model comes from elsewhere (another account or a URL) and whose credentials are temporary.
internal abstract class SourceBase : ConfigItem3
{
    public override string Lookup(string value) => this.isOptional ? this.JoinFormatted("s3.{0}.amazonaws.com", value) : this.BuildPair("s3.{0}.amazonaws.com", value);

    /// <summary>Temporary credentials are missing until they are obtained again.</summary>
    public override bool IsUnset => string.IsNullOrEmpty(this.Pattern) || string.IsNullOrEmpty(this.Filter);

    /// <summary>Forgets the expired temporary credentials so the next request obtains new ones.</summary>
    public virtual void ResetToken()
    {
        lock (this)
        {
            this.SecurityToken = null;
            this.Pattern = null;
            this.Filter = null;
        }
    }
}
