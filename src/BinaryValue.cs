/*
 * A condition value whose payload is either ASCII text or raw bytes, chosen by EncodingMode.
 * ReadBody and WriteBody round-trip it through XML that is UTF-8 encoded and then Base64 encoded.
 * The Bytes property resolves whichever representation is active, and Base64, Digest, matching and
 * hashing all read through it.
 */
using System;
using System.Linq;
using System.Text;

internal sealed class BinaryValue : ConditionBase
{
    /// <summary>
    /// A value of 1 makes Bytes return RawValue. Any other value, including the default 0, makes
    /// Bytes the ASCII encoding of TextValue.
    /// </summary>
    public int EncodingMode;

    public override int KindIndex => 2;

    private byte[] Bytes
    {
        get
        {
            if (1 != EncodingMode)
            {
                return Encoding.ASCII.GetBytes(TextValue);
            }
            return RawValue;
        }
    }

    public string Base64 => Convert.ToBase64String(Bytes);

    /// <summary>
    /// Hashes the resolved bytes with Digest.Compute and returns that result's Base64 form.
    /// </summary>
    public string Digest => global::Digest.Compute(99, Bytes).Base64;

    protected override string ReadBody()
    {
        var builder = new StringBuilder();
        builder.AppendFormat(ResourceStrings.GetString(195685), ResourceStrings.GetString(189338));
        builder.AppendFormat(ResourceStrings.GetString(189336), ResourceStrings.GetString(189321), EncodingMode);
        builder.AppendFormat(ResourceStrings.GetString(189336), ResourceStrings.GetString(189367), Base64);
        builder.AppendFormat(ResourceStrings.GetString(189365), ResourceStrings.GetString(189338));
        // The XML text is turned into UTF-8 bytes and then into Base64, so WriteBody has to undo
        // those two steps in reverse order.
        return Convert.ToBase64String(new UTF8Encoding().GetBytes(builder.ToString()));
    }

    public override void WriteBody(string body)
    {
        // A null or empty body leaves every field as it was.
        if (string.IsNullOrEmpty(body))
        {
            return;
        }
        var root = XmlLoader.CreateXmlDocument(new UTF8Encoding().GetString(Convert.FromBase64String(body))).Root;
        if (root[ResourceStrings.GetString(189375)] != null)
        {
            // The mode is read before the payload so that the payload is decoded into the field
            // matching that mode.
            EncodingMode = int.Parse(root[ResourceStrings.GetString(189375)].InnerText);
        }
        if (root[ResourceStrings.GetString(189427)] != null)
        {
            string encoded = root[ResourceStrings.GetString(189427)].InnerText;
            if (1 != EncodingMode)
            {
                TextValue = Encoding.ASCII.GetString(Convert.FromBase64String(encoded));
            }
            else
            {
                RawValue = Convert.FromBase64String(encoded);
            }
        }
        // If the decoded payload resolves to no bytes, a fallback element supplies TextValue
        // directly as plain text.
        if (CommonExtensions.IsNullOrEmpty(Bytes))
        {
            if (root[ResourceStrings.GetString(189286)] != null)
            {
                TextValue = root[ResourceStrings.GetString(189286)].InnerText;
            }
        }
    }

    public override string Describe()
    {
        return ResourceStrings.GetString(189486);
    }

    protected override bool MatchesCore(StorageEntry other)
    {
        return base.MatchesCore(other)
            && EncodingMode == (other as BinaryValue).EncodingMode
            && Bytes.SequenceEqual((other as BinaryValue).Bytes);
    }

    public override int GetHashCode()
    {
        // Mixes the base hash, the mode and a rolling hash of the bytes. For example, bytes {1, 2}
        // give (17*31+1)*31+2 = 16370 as the byte part.
        return (base.GetHashCode() * 16777619 ^ EncodingMode.GetHashCode()) * 16777619 ^ Bytes.Aggregate(17, (h, b) => h * 31 + b);
    }

    public string TextValue = string.Empty;
    public byte[] RawValue = new byte[0];
}
