using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

public class RequestSigner
{
    public static string Sign(string httpMethod, string resource, DateTime time)
    {
        HMAC hmac = HMAC.Create();
        hmac.Key = Encoding.ASCII.GetBytes(EntryStore.Current.Filter);
        double seconds = ToEpochSeconds(time);
        string timestamp = seconds.ToString();
        string stringToSign = string.Concat(ResourceStrings.GetString(135371), timestamp, ResourceStrings.GetString(137874), httpMethod, ResourceStrings.GetString(137903), resource);
        string signature = Convert.ToBase64String(hmac.ComputeHash(Encoding.ASCII.GetBytes(stringToSign)));
        return string.Format(ResourceStrings.GetString(131857), EntryStore.Current.Pattern, timestamp, Uri.EscapeDataString(signature));
    }

    public static string BuildSignedUrl(string region, string bucketName, string objectKey, int expiresSeconds, string location)
    {
        ConfigItem3 item = EntryStore.Current;
        DateTime now = DateTime.Now;
        string payload = ResourceStrings.GetString(131932);
        bool pathStyle = !location.StartsWith(string.Concat(bucketName, ResourceStrings.GetString(131958)));
        string host = pathStyle ? item.Lookup(region) : string.Concat(bucketName, ResourceStrings.GetString(131958), item.Lookup(region));
        SortedDictionary<string, string> headers = new SortedDictionary<string, string>
        {
            { ResourceStrings.GetString(131956), host }
        };
        SortedDictionary<string, string> query = new SortedDictionary<string, string>
        {
            { ResourceStrings.GetString(131967), ResourceStrings.GetString(131951) },
            { ResourceStrings.GetString(131742), string.Format(ResourceStrings.GetString(131725), item.Pattern, ServerClock.ToUtcDisplay(now), region) },
            { ResourceStrings.GetString(131753), ServerClock.ToUtcTimestamp(now) },
            { ResourceStrings.GetString(131806), expiresSeconds.ToString() },
            { ResourceStrings.GetString(131785), ResourceStrings.GetString(131956) }
        };
        if (!string.IsNullOrEmpty(item.SecurityToken))
            query.Add(ResourceStrings.GetString(131813), Uri.EscapeDataString(item.SecurityToken));
        string path = pathStyle ? string.Concat(bucketName, ResourceStrings.GetString(131609), objectKey) : objectKey;
        Uri uri = new Uri(string.Concat(Uri.UriSchemeHttps, Uri.SchemeDelimiter, host, ResourceStrings.GetString(131609), path));
        string signature = Signer.BuildCanonicalRequest(item, region, ResourceStrings.GetString(131682), ResourceStrings.GetString(131695), uri, query, now, headers, payload);
        query.Add(ResourceStrings.GetString(131691), signature);
        return string.Concat(ResourceStrings.GetString(131483), string.Join(ResourceStrings.GetString(131504), query.Select(pair => pair.Key + ResourceStrings.GetString(155908) + pair.Value)));
    }

    private static double ToEpochSeconds(DateTime time)
    {
        return (long)(time.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds;
    }
}
