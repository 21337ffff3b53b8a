/*
 * Turns an HTTP request into a canonical text form and signs it with chained HMAC-SHA256 to build
 * an authorization header. BuildCanonicalRequest writes the verb, path, sorted query, canonical
 * headers, signed-header list and payload hash. It hashes that text into a string to sign,
 * together with a timestamp and credential scope. It signs the result with a key from
 * GetSignatureKey. CreateAuthorization places the hex signature, the client's Pattern and the
 * scope parts into one header string. The same Date feeds timestamp, scope, key and header, so
 * they always agree on the day.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web;

internal static class Signer
{
	/// <summary>
	/// Encoding.ASCII replaces any non-ASCII character with '?', so text hashed through Sha256 must
	/// be ASCII to sign as intended.
	/// </summary>
	private static readonly Encoding ENC_ASCII = Encoding.ASCII;

	private static byte[] Sha256(string data, byte[] key)
	{
		using (HMACSHA256 mac = new HMACSHA256(key))
		{
			return mac.ComputeHash(ENC_ASCII.GetBytes(data));
		}
	}

	/// <summary>
	/// Pairs are joined in the dictionary's sorted key order, and keys and values are appended
	/// exactly as given, so any escaping must already be done by the caller.
	/// </summary>
	private static string CanonicalQueryString(SortedDictionary<string, string> Parameters)
	{
		return string.Join(
			ResourceStrings.GetString(176276),
			Parameters.Select(p => p.Key + ResourceStrings.GetString(178194) + p.Value)
		);
	}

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

	private static string CanonicalHeaders(SortedDictionary<string, string> Headers)
	{
		return string.Join(
			"",
			NormalizeHeaders(Headers)
				.Select(p => p.Key + ResourceStrings.GetString(180135) + p.Value + ResourceStrings.GetString(172091))
		);
	}

	/// <summary>
	/// Uses the same lowercased, ordinally sorted names as CanonicalHeaders, so the signed-header
	/// list and the header block name headers in one order.
	/// </summary>
	private static string SignedHeaders(SortedDictionary<string, string> Headers)
	{
		return string.Join(ResourceStrings.GetString(176274), NormalizeHeaders(Headers).Keys);
	}

	private static string CredentialScope(DateTime Date, string Region, string Service)
	{
		return ServerClock.ToUtcDisplay(Date)
			+ ResourceStrings.GetString(176272) + Region
			+ ResourceStrings.GetString(176272) + Service
			+ ResourceStrings.GetString(178697);
	}

	private static string AuthorizationHeader(
		DateTime Date,
		string Signature,
		string AccessKey,
		string Region,
		string Service,
		SortedDictionary<string, string> Headers
	)
	{
		string dateStamp = ServerClock.ToUtcDisplay(Date);

		StringBuilder authorizationHeader = new StringBuilder();
		authorizationHeader.Append(ResourceStrings.GetString(178627));
		authorizationHeader.Append(string.Concat(new string[] {
			ResourceStrings.GetString(178446), AccessKey,
			ResourceStrings.GetString(178482), dateStamp,
			ResourceStrings.GetString(178482), Region,
			ResourceStrings.GetString(178482), Service,
			ResourceStrings.GetString(178480)
		}));
		authorizationHeader.Append(ResourceStrings.GetString(178673) + SignedHeaders(Headers) + ResourceStrings.GetString(178658));
		authorizationHeader.Append(ResourceStrings.GetString(178640) + Signature + ResourceStrings.GetString(178629));

		return authorizationHeader.ToString();
	}

	public static string CreateAuthorization(
		ConfigItem3 Client,
		string Region,
		string Service,
		string Verb,
		Uri RequestUri,
		SortedDictionary<string, string> Parameters,
		DateTime Date,
		SortedDictionary<string, string> Headers,
		string PayloadHash
	)
	{
		// BuildCanonicalRequest returns the final hex signature, which AuthorizationHeader then
		// combines with Client.Pattern as the access key.
		string signature = BuildCanonicalRequest(Client, Region, Service, Verb, RequestUri, Parameters, Date, Headers, PayloadHash);
		return AuthorizationHeader(Date, signature, Client.Pattern, Region, Service, Headers);
	}

	public static string BuildCanonicalRequest(
		ConfigItem3 Client,
		string Region,
		string Service,
		string Verb,
		Uri RequestUri,
		SortedDictionary<string, string> Parameters,
		DateTime Date,
		SortedDictionary<string, string> Headers,
		string PayloadHash
	)
	{
		StringBuilder canonicalRequest = new StringBuilder();
		canonicalRequest.Append(Verb + ResourceStrings.GetString(178473));

		// A null URI signs a fixed path, and a special client signs AbsolutePath unchanged;
		// otherwise the path is URL-decoded and then re-encoded by UrlHelper.UrlEncodeSegment.
		string path = RequestUri == null
			? ResourceStrings.GetString(178513)
			: Client.IsSpecial
				? RequestUri.AbsolutePath
				: UrlHelper.UrlEncodeSegment(HttpUtility.UrlDecode(RequestUri.AbsolutePath), false);

		canonicalRequest.Append(path + ResourceStrings.GetString(178473));
		canonicalRequest.Append(CanonicalQueryString(Parameters) + ResourceStrings.GetString(178473));
		canonicalRequest.Append(CanonicalHeaders(Headers) + ResourceStrings.GetString(178473));
		canonicalRequest.Append(SignedHeaders(Headers) + ResourceStrings.GetString(178473));
		canonicalRequest.Append(PayloadHash);

		StringBuilder stringToSign = new StringBuilder();
		stringToSign.Append(ResourceStrings.GetString(178498));
		stringToSign.Append(ServerClock.ToUtcTimestamp(Date) + ResourceStrings.GetString(178473));
		stringToSign.Append(CredentialScope(Date, Region, Service) + ResourceStrings.GetString(178473));
		// The string to sign ends with the hex digest of the whole canonical request, so any
		// change to its text, order or separators changes the signature.
		stringToSign.Append(Digest.FromText(4, canonicalRequest.ToString()).Hex);

		byte[] sigKey = GetSignatureKey(Date, Client.Filter, Region, Service);
		return HexConverter.ToHexString(Sha256(stringToSign.ToString(), sigKey));
	}

	/// <summary>
	/// Each HMAC step's output keys the next: a fixed prefix plus the secret keys the date, that
	/// result keys the region, then the service, then a fixed final string, giving the 32-byte
	/// signing key.
	/// </summary>
	private static byte[] GetSignatureKey(DateTime date, string key, string regionName, string serviceName)
	{
		byte[] kSecret = Encoding.ASCII.GetBytes(ResourceStrings.GetString(178329) + key);
		byte[] kDate = Sha256(ServerClock.ToUtcDisplay(date), kSecret);
		byte[] kRegion = Sha256(regionName, kDate);
		byte[] kService = Sha256(serviceName, kRegion);
		return Sha256(ResourceStrings.GetString(178362), kService);
	}
}
