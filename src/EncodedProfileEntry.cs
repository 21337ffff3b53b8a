using System;
using System.Text;

internal sealed class EncodedProfileEntry : StorageEntry
{
    public override int Kind { get { return 1; } }

    protected override string ReadPayload()
    {
        return Convert.ToBase64String(new UTF8Encoding().GetBytes(((NameValuePair)Profile).ToXml()));
    }

    protected override void WritePayload(string payload)
    {
        Profile = ProfileRecord2.FromXml(new UTF8Encoding().GetString(Convert.FromBase64String(payload)));
    }

    public override string Payload
    {
        get
        {
            return Profile.KeyValueText;
        }
    }

    public ProfileRecord2 Profile = new ProfileRecord2();
}
