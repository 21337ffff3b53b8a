// An HTTP header the user sets on objects (Cache-Control, Content-Type, x-amz-meta-*, ...), as sent with S3 requests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

public sealed class RequestHeader : NameValuePair
{
    /// <summary>The header names offered when the user types a header name.</summary>
    public static readonly string[] AllowedNames = new string[]
    {
        "Cache-Control", "Content-Disposition", "Content-Encoding", "Content-Language", "Content-Type", "Expires",
        "x-amz-meta-", "x-amz-storage-class", "x-amz-server-side-encryption", "x-amz-server-side-encryption-aws-kms-key-id",
        "x-amz-website-redirect-location", "x-amz-acl", "x-amz-tagging", "x-amz-object-lock-mode",
        "x-amz-object-lock-retain-until-date", "x-amz-object-lock-legal-hold"
    };

    /// <summary>Usual values of some headers, offered when the user types a value.</summary>
    public static readonly Dictionary<string, string[]> DefaultRules = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
    {
        { "Cache-Control", new[] { "no-cache", "no-store", "max-age=3600", "max-age=86400", "public, max-age=31536000", "private" } },
        { "Content-Disposition", new[] { "inline", "attachment" } },
        { "Content-Encoding", new[] { "gzip", "deflate", "br", "identity" } },
        { "Content-Type", new[] { "application/octet-stream", "text/plain", "text/html", "text/css", "application/json", "application/xml", "image/jpeg", "image/png" } },
        { "x-amz-storage-class", new[] { "STANDARD", "REDUCED_REDUNDANCY", "STANDARD_IA", "ONEZONE_IA", "INTELLIGENT_TIERING", "GLACIER", "DEEP_ARCHIVE" } },
        { "x-amz-server-side-encryption", new[] { "AES256", "aws:kms" } },
        { "x-amz-acl", new[] { "private", "public-read", "public-read-write", "authenticated-read", "bucket-owner-read", "bucket-owner-full-control" } },
        { "x-amz-object-lock-mode", new[] { "GOVERNANCE", "COMPLIANCE" } },
        { "x-amz-object-lock-legal-hold", new[] { "ON", "OFF" } }
    };

    public RequestHeader()
    {
    }

    public RequestHeader(string name, string value)
    {
        this.Name = name;
        this.Value = value;
    }

    protected override string SerializationRootNode => "Header";

    protected override string SerializationKeyNode => "Name";

    protected override string SerializationValueNode => "Value";

    /// <summary>Headers that HttpWebRequest sets itself and that cannot be added as request headers (Content-Type excepted: the request sets it).</summary>
    public static bool IsRestrictedHeader(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return true;
        }
        if (string.Equals(name, "Content-Type", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }
        return System.Net.WebHeaderCollection.IsRestricted(name);
    }

    public static RequestHeader FromXml(XmlNode node)
    {
        return new RequestHeader(node["Name"]?.InnerText?.Trim(), node["Value"]?.InnerText?.Trim());
    }
}
