// Normalizes link and path text: an "s3:" start argument becomes its bucket/key path, an https:// link becomes http://.
using System;

internal static class TextNormalizer
{
    private const string S3Scheme = "s3:";

    public static string Normalize(string text)
    {
        if (string.IsNullOrEmpty(text))
            return string.Empty;
        string value = text.Trim();
        if (value.StartsWith(S3Scheme, StringComparison.OrdinalIgnoreCase))
            return Uri.UnescapeDataString(value.Substring(S3Scheme.Length)).TrimStart('/');
        if (value.StartsWith(Uri.UriSchemeHttps + Uri.SchemeDelimiter, StringComparison.OrdinalIgnoreCase))
            return Uri.UriSchemeHttp + Uri.SchemeDelimiter + value.Substring(Uri.UriSchemeHttps.Length + Uri.SchemeDelimiter.Length);
        return value;
    }

    // An absolute http(s) address.
    public static bool IsValid(string text)
    {
        return Uri.TryCreate(text, UriKind.Absolute, out Uri uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
    }
}
