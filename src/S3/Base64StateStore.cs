// The header rule: an HTTP header (RequestHeader) sent with the uploads to the matching buckets and keys.
using System;
using System.Text;

internal sealed class Base64StateStore : StorageEntry
{
    public RequestHeader State = new RequestHeader();

    public override int Kind => 0;

    protected override string ReadPayload()
    {
        return Convert.ToBase64String(new UTF8Encoding().GetBytes(this.State.ToXml()));
    }

    protected override void WritePayload(string payload)
    {
        System.Xml.XmlDocument document = new System.Xml.XmlDocument();
        document.LoadXml(new UTF8Encoding().GetString(Convert.FromBase64String(payload)));
        this.State = RequestHeader.FromXml(document.DocumentElement);
    }

    public override string Payload => this.State.Name + ": " + this.State.Value;

    protected override bool MatchesCore(StorageEntry other)
    {
        return base.MatchesCore(other) && this.State.Name == ((Base64StateStore)other).State.Name && this.State.Value == ((Base64StateStore)other).State.Value;
    }

    public override int GetHashCode()
    {
        return base.GetHashCode() * 16777619 ^ (this.State.Name ?? string.Empty).GetHashCode();
    }
}
