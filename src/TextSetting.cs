/*
 * Saves a ResponseState as a storage entry of kind 2, storing its XML as UTF-8 Base64 text and
 * showing its Description as the payload.
 */
using System;
using System.Text;

internal sealed class TextSetting : StorageEntry
{
    public ResponseState Data = new ResponseState();

    public override int Kind
    {
        get { return 2; }
    }

    protected override string ReadPayload()
    {
        return Convert.ToBase64String(new UTF8Encoding().GetBytes(Data.ToXml()));
    }

    protected override void WritePayload(string value)
    {
        // Invalid Base64 throws FormatException from Convert.FromBase64String before any XML is
        // read.
        Data = ResponseState.FromXml(new UTF8Encoding().GetString(Convert.FromBase64String(value)));
    }

    public override string Payload
    {
        get { return Data.Description; }
    }
}
