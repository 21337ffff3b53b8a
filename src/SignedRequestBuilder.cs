/*
 * Computes an HMAC-SHA1 request signature and returns it inside an authorization string.
 * BuildAuthorization collects selected lowercased headers. It builds a resource path from an
 * optional bucket taken from a ClientSession's Unit, the given bucket name, the URL-encoded path
 * and any listed sub-resource parameters. It then signs the assembled text with the client's
 * Filter as the key. Nothing is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

internal static class SignedRequestBuilder
{
	/// <summary>
	/// Returns a copy with every header name lowercased in the invariant culture and sorted
	/// ordinally; if two names differ only by case, ToDictionary throws ArgumentException.
	/// </summary>
	private static SortedDictionary<string, string> NormalizeHeaders(SortedDictionary<string, string> Headers)
	{
		return new SortedDictionary<string, string>(
			Headers
				.ToDictionary(
					p => p.Key.ToLowerInvariant(),
					p => p.Value
				),
			StringComparer.Ordinal
		);
	}

	public static string BuildAuthorization(
		ConfigItem3 Client,
		string BucketName,
		string AbsolutePath,
		string Verb,
		SortedDictionary<string, string> Headers,
		SortedDictionary<string, string> Parameters
	)
	{
		var normalizedHeaders = NormalizeHeaders(Headers);

		// Only normalized headers whose name starts with the fixed prefix are kept, each rendered
		// as name, separator, value and terminator in ordinal name order, concatenated with no
		// delimiter.
		var canonicalHeaders = string.Join(
			"",
			normalizedHeaders
				.Where(p => p.Key.StartsWith(ResourceStrings.GetString(180227)))
				.Select(p => p.Key + ResourceStrings.GetString(176488) + p.Value + ResourceStrings.GetString(176278))
		);

		StringBuilder resource = new StringBuilder();

		if (Client is ClientSession)
		{
			string unit = ((ClientSession)Client).Unit;
			string bucket = null;
			// The bucket is the text after the first separator in Unit; a separator at position
			// zero, or none at all, leaves it null so nothing is appended.
			int separator = unit.IndexOf(ResourceStrings.GetString(186254));
			if (separator > 0)
				bucket = unit.Substring(separator + 1);

			if (!string.IsNullOrEmpty(bucket))
				resource.AppendFormat(ResourceStrings.GetString(186281), bucket);
		}

		if (!string.IsNullOrEmpty(BucketName))
			resource.AppendFormat(ResourceStrings.GetString(186281), BucketName);

		resource.AppendFormat(ResourceStrings.GetString(186281), UrlHelper.UrlEncode(AbsolutePath));

		string[] subResources = new string[] {
			ResourceStrings.GetString(186321), ResourceStrings.GetString(186360), ResourceStrings.GetString(186351),
			ResourceStrings.GetString(186135), ResourceStrings.GetString(186138), ResourceStrings.GetString(186127),
			ResourceStrings.GetString(186120), ResourceStrings.GetString(186171), ResourceStrings.GetString(186156),
			ResourceStrings.GetString(186196), ResourceStrings.GetString(186203), ResourceStrings.GetString(186179),
			ResourceStrings.GetString(186185), ResourceStrings.GetString(186238), ResourceStrings.GetString(186213),
			ResourceStrings.GetString(186221), ResourceStrings.GetString(186006), ResourceStrings.GetString(186012),
			ResourceStrings.GetString(185988), ResourceStrings.GetString(185999), ResourceStrings.GetString(186039),
			ResourceStrings.GetString(186043), ResourceStrings.GetString(186016), ResourceStrings.GetString(186068),
			ResourceStrings.GetString(186074), ResourceStrings.GetString(186063), ResourceStrings.GetString(186100),
			ResourceStrings.GetString(186080), ResourceStrings.GetString(187584)
		};

		StringBuilder buf = new StringBuilder();
		// Parameters are walked in the dictionary's sorted order and only names in the
		// sub-resource list are kept; the first kept name is introduced with '?' and later ones
		// with '&', and a value follows only when it is non-empty.
		foreach (var parameterName in Parameters.Keys)
		{
			if (!subResources.Contains(parameterName))
				continue;

			buf.AppendFormat(ResourceStrings.GetString(187429), buf.Length > 0 ? '&' : '?', parameterName);
			if (!string.IsNullOrEmpty(Parameters[parameterName]))
				buf.AppendFormat(ResourceStrings.GetString(181205), Parameters[parameterName]);
		}

		resource.Append(buf);

		string contentType = null;
		// These lookups use the caller's Headers rather than the lowercased copy, so the key must
		// match as that dictionary compares it; a missing header formats as an empty slot in the
		// signed text.
		if (Headers.ContainsKey(ResourceStrings.GetString(181211)))
			contentType = Headers[ResourceStrings.GetString(181211)];

		string contentMd5 = null;
		if (Headers.ContainsKey(ResourceStrings.GetString(180704)))
			contentMd5 = Headers[ResourceStrings.GetString(180704)];

		StringBuilder stringToSign = new StringBuilder();
		stringToSign.AppendFormat(ResourceStrings.GetString(180500), Verb);
		stringToSign.AppendFormat(ResourceStrings.GetString(180500), contentMd5);
		stringToSign.AppendFormat(ResourceStrings.GetString(180500), contentType);
		stringToSign.Append(ResourceStrings.GetString(180511));
		// Trim strips leading and trailing newlines from the concatenated header block before the
		// resource is appended after it.
		stringToSign.AppendFormat(ResourceStrings.GetString(180500), canonicalHeaders.ToString().Trim('\n'));
		stringToSign.Append(resource);

		Encoding encoding = new UTF8Encoding();
		// The UTF-8 bytes of Client.Filter are the HMAC key; the base64 signature is returned
		// after a fixed prefix, Client.Pattern and a separator.
		using (HMACSHA1 mac = new HMACSHA1(encoding.GetBytes(Client.Filter)))
		{
			string signature = Convert.ToBase64String(mac.ComputeHash(encoding.GetBytes(stringToSign.ToString().ToCharArray())));
			return string.Concat(ResourceStrings.GetString(180509), Client.Pattern, ResourceStrings.GetString(180504), signature);
		}
	}
}
