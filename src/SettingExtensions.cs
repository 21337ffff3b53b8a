/*
 * Converts Digest values to and from an XML string and a JSON object, and sets a digest's
 * algorithm from the length of its hex text.
 */
using System;
using System.Text;
using System.Xml;
using Newtonsoft.Json;

internal static class SettingExtensions
{
    /// <summary>
    /// Tries algorithm 99, then 4. When both accept the hex length, 4 wins because it is tested
    /// last; when neither does, Algorithm stays as it was.
    /// </summary>
    public static void Repair(this Digest digest)
    {
        if (Digest.FromHex(99, digest.Hex)
                .IsValidLength)
        {
            digest.Algorithm = 99;
        }

        if (Digest.FromHex(4, digest.Hex)
                .IsValidLength)
        {
            digest.Algorithm = 4;
        }
    }

    public static string ToXmlString(this Digest digest)
    {
        StringBuilder builder = new StringBuilder();
        builder.AppendFormat(ResourceStrings.GetString(106105), ResourceStrings.GetString(106083));
        builder.AppendFormat(ResourceStrings.GetString(106081), ResourceStrings.GetString(105874), digest.Algorithm);
        // Hex is XML-escaped before it is written, while the algorithm number needs no escaping.
        builder.AppendFormat(ResourceStrings.GetString(106081), ResourceStrings.GetString(105872), System.Security.SecurityElement.Escape(digest.Hex));
        builder.AppendFormat(ResourceStrings.GetString(105864), ResourceStrings.GetString(106083));
        return builder.ToString();
    }

    public static Digest FromXmlString(string xml)
    {
        XmlElement root = XmlLoader.CreateXmlDocument(xml)
            .Root;
        // A missing algorithm element gives -1 and a missing hex element gives an empty string;
        // both are still passed to Digest.FromHex.
        int algorithm = -1;
        if (root[ResourceStrings.GetString(105974)] != null)
        {
            algorithm = int.Parse(root[ResourceStrings.GetString(105974)]
                    .InnerText);
        }

        string hex = string.Empty;
        if (root[ResourceStrings.GetString(101888)] != null)
        {
            hex = root[ResourceStrings.GetString(101888)]
                    .InnerText;
        }

        return Digest.FromHex(algorithm,
            hex);
    }

    public static void WriteJson(JsonWriter writer, JsonSerializer serializer, Digest digest)
    {
        if (digest == null)
        {
            writer.WriteNull();
            return;
        }

        writer.WriteStartObject();
        writer.WritePropertyName(ResourceStrings.GetString(101900));
        serializer.Serialize(writer,
            digest.Algorithm);
        writer.WritePropertyName(ResourceStrings.GetString(101896));
        // Newtonsoft writes a byte array as a base64 string, so the JSON carries Bytes rather than
        // Hex.
        serializer.Serialize(writer,
            digest.Bytes);
        writer.WriteEndObject();
    }

    public static Digest FromJson(Newtonsoft.Json.Linq.JToken token)
    {
        if (token == null || token.Type == Newtonsoft.Json.Linq.JTokenType.Null)
        {
            return null;
        }

        // A token that is not a JSON object makes this cast throw InvalidCastException.
        Newtonsoft.Json.Linq.JObject json = (Newtonsoft.Json.Linq.JObject)token;
        Digest digest = new Digest();
        // Each field accepts two property names and prefers the first. If both are absent, the
        // null left by ?? makes the ToObject call throw.
        digest.Algorithm = (json[ResourceStrings.GetString(101942)] ?? json[ResourceStrings.GetString(101940)])
            .ToObject<int>();
        digest.Bytes = (json[ResourceStrings.GetString(101951)] ?? json[ResourceStrings.GetString(101871)])
            .ToObject<byte[]>();
        return digest;
    }
}
