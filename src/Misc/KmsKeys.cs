// The AWS KMS requests of the SSE-KMS key panel (OptionsPanel): the default aws/s3 key, the keys of each region with their metadata (ProfileRecord), and HandlerRegistry, the keys read per account.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>Base of the KMS requests: a JSON POST to kms.{region}.amazonaws.com (an S3-compatible account's own endpoint) with an X-Amz-Target action, signed for the kms service.</summary>
internal abstract class SignedRequestBase : BaseRequest
{
    private readonly string action;

    /// <summary>The region the request goes to.</summary>
    public string Region { get; protected set; }

    /// <summary>The key of the account in HandlerRegistry.</summary>
    public string SessionId
    {
        get { return this.session == null ? string.Empty : this.session.Title; }
    }

    protected SignedRequestBase(string action, string region)
    {
        this.action = action;
        this.Region = region;
    }

    private Uri Endpoint
    {
        get { return new Uri(UriScheme + "://" + (this.session is ClientSession ? this.session.GetEndpoint("kms", this.Region) : "kms." + this.Region + ".amazonaws.com" + (2 == this.session.Kind ? ".cn" : string.Empty)) + "/"); }
    }

    protected override HttpWebRequest CreateRequest2(string method, string bodyHash = null, int? timeout = null, string prefix = null)
    {
        string hash = string.IsNullOrEmpty(bodyHash) ? BaseRequest.DefaultMethod : bodyHash;
        DateTime date = ServerClock.ApplyOffset(DateTime.Now);
        Uri uri = this.Endpoint;
        this.RemoveFormValue(ResourceStrings.GetString(139874));
        this.AddFormValue(ResourceStrings.GetString(139668), ServerClock.ToUtcTimestamp(date));
        this.PutFormValue(ResourceStrings.GetString(139756), CommonExtensions.GetHostAndPort(uri));
        this.PutFormValue(ResourceStrings.GetString(139681), Messages.DefaultText);
        this.PutFormValue(ResourceStrings.GetString(139673), hash);
        this.PutFormValue("X-Amz-Target", "TrentService." + this.action);
        this.PutFormValue(ResourceStrings.GetString(257393), "application/x-amz-json-1.1");
        if (!string.IsNullOrEmpty(this.session.SecurityToken))
            this.AddFormValue(ResourceStrings.GetString(139545), this.session.SecurityToken);
        this.AddFormValue(ResourceStrings.GetString(139874), Signer.CreateAuthorization(this.session, this.Region, "kms", method, uri, Headers, date, FormData, hash));
        this.RemoveFormValue(ResourceStrings.GetString(139756));
        this.RemoveFormValue(ResourceStrings.GetString(139681));
        HttpWebRequest request = this.BuildRequest(uri, method, true);
        if (timeout.HasValue)
            request.Timeout = timeout.Value;
        return request;
    }

    /// <summary>Sends the action with a JSON body and returns the JSON answer.</summary>
    protected JObject Call(object body)
    {
        string answer = this.FetchPost(JsonConvert.SerializeObject(body), null);
        return string.IsNullOrEmpty(answer) ? new JObject() : JObject.Parse(answer);
    }
}

/// <summary>The state of a KMS key (KeyState).</summary>
internal enum StatusKind
{
    Unknown,
    Creating,
    Enabled,
    Disabled,
    PendingDeletion,
    PendingImport,
    PendingReplicaDeletion,
    Unavailable,
    Updating
}

/// <summary>An encryption algorithm a KMS key supports.</summary>
internal enum TagKind
{
    Unknown,
    SymmetricDefault,
    RsaesOaepSha1,
    RsaesOaepSha256,
    Sm2Pke
}

/// <summary>Who manages a KMS key (KeyManager).</summary>
internal enum ModeKind
{
    Aws,
    Customer
}

/// <summary>The kind of a KMS key (KeySpec); only SymmetricDefault keys encrypt S3 objects.</summary>
internal enum KeySpecKind
{
    SymmetricDefault = 0,
    Other = 1
}

/// <summary>The metadata of one KMS key (DescribeKey).</summary>
internal sealed class ProfileRecord
{
    /// <summary>The key's ARN.</summary>
    public string externalId = string.Empty;
    /// <summary>The key's id.</summary>
    public string KeyId = string.Empty;
    public StatusKind Status;
    /// <summary>The encryption algorithms of the key.</summary>
    public TagKind[] Tags = new TagKind[0];
    public KeySpecKind SortOrder;
    public ModeKind Mode;

    public static ProfileRecord FromJson(JToken metadata)
    {
        ProfileRecord record = new ProfileRecord();
        if (metadata == null)
            return record;
        record.externalId = (string)metadata["Arn"] ?? string.Empty;
        record.KeyId = (string)metadata["KeyId"] ?? string.Empty;
        StatusKind status;
        record.Status = Enum.TryParse((string)metadata["KeyState"], out status) ? status : StatusKind.Unknown;
        JArray algorithms = metadata["EncryptionAlgorithms"] as JArray;
        if (algorithms != null)
            record.Tags = algorithms.Select(name => ToAlgorithm((string)name)).ToArray();
        string spec = (string)metadata["KeySpec"] ?? (string)metadata["CustomerMasterKeySpec"];
        record.SortOrder = spec == null || spec == "SYMMETRIC_DEFAULT" ? KeySpecKind.SymmetricDefault : KeySpecKind.Other;
        record.Mode = "CUSTOMER" == (string)metadata["KeyManager"] ? ModeKind.Customer : ModeKind.Aws;
        return record;
    }

    private static TagKind ToAlgorithm(string name)
    {
        switch (name)
        {
            case "SYMMETRIC_DEFAULT": return TagKind.SymmetricDefault;
            case "RSAES_OAEP_SHA_1": return TagKind.RsaesOaepSha1;
            case "RSAES_OAEP_SHA_256": return TagKind.RsaesOaepSha256;
            case "SM2PKE": return TagKind.Sm2Pke;
            default: return TagKind.Unknown;
        }
    }
}

/// <summary>Reads the AWS managed S3 key (alias/aws/s3) of the account in its default region.</summary>
internal sealed class aem : SignedRequestBase
{
    public ProfileRecord Record { get; private set; } = new ProfileRecord();

    public aem() : base("DescribeKey", null)
    {
    }

    protected override string BuildName()
    {
        return "Reading the AWS managed key aws/s3";
    }

    public override void Execute()
    {
        if (this.IsReady)
            return;
        this.LogDisplay();
        this.Region = this.session.Settings.DefaultValue;
        this.Record = ProfileRecord.FromJson(this.Call(new { KeyId = "alias/aws/s3" })["KeyMetadata"]);
        this.LogAndSetInfo("AWS managed key aws/s3: " + this.Record.externalId);
    }
}

/// <summary>One key of a ListKeys answer.</summary>
internal sealed class KeySummary
{
    /// <summary>The key's id.</summary>
    public string Label;
}

/// <summary>Lists the KMS keys of one region, page by page.</summary>
internal sealed class PagedListFetcher : SignedRequestBase
{
    /// <summary>The keys found.</summary>
    public new KeySummary[] Region { get; private set; } = new KeySummary[0];

    public PagedListFetcher(string region) : base("ListKeys", region)
    {
    }

    protected override string BuildName()
    {
        return "Listing the KMS keys in " + ((SignedRequestBase)this).Region;
    }

    public override void Execute()
    {
        if (this.IsReady)
            return;
        this.LogDisplay();
        List<KeySummary> keys = new List<KeySummary>();
        string marker = null;
        do
        {
            JObject answer = marker == null ? this.Call(new { Limit = 1000 }) : this.Call(new { Limit = 1000, Marker = marker });
            JArray list = answer["Keys"] as JArray;
            if (list != null)
                keys.AddRange(list.Select(key => new KeySummary { Label = (string)key["KeyId"] }));
            marker = true == (bool?)answer["Truncated"] ? (string)answer["NextMarker"] : null;
        } while (marker != null && !this.IsTerminal);
        this.Region = keys.ToArray();
        this.LogAndSetInfo(string.Format("{0} KMS key(s) in {1}", keys.Count, ((SignedRequestBase)this).Region));
    }
}

/// <summary>Reads the metadata of one KMS key.</summary>
internal sealed class ProfileFetcher : SignedRequestBase
{
    private readonly string keyId;

    /// <summary>The key's metadata.</summary>
    public new ProfileRecord Region { get; private set; } = new ProfileRecord();

    public ProfileFetcher(string keyId, string region) : base("DescribeKey", region)
    {
        this.keyId = keyId;
    }

    protected override string BuildName()
    {
        return "Reading KMS key " + this.keyId;
    }

    public override void Execute()
    {
        if (this.IsReady)
            return;
        this.LogDisplay();
        this.Region = ProfileRecord.FromJson(this.Call(new { KeyId = this.keyId })["KeyMetadata"]);
        this.LogAndSetInfo("KMS key " + this.Region.externalId + ": " + this.Region.Status);
    }
}

/// <summary>The KMS keys read per account (by the account's key), so the panel lists them without asking again.</summary>
internal static class HandlerRegistry
{
    private static readonly Dictionary<string, List<ProfileRecord>> records = new Dictionary<string, List<ProfileRecord>>(StringComparer.Ordinal);

    public static bool IsRegistered(string accountKey)
    {
        lock (records)
            return records.ContainsKey(accountKey ?? string.Empty);
    }

    public static void Register(string accountKey, ProfileRecord record)
    {
        lock (records)
        {
            List<ProfileRecord> list;
            if (!records.TryGetValue(accountKey ?? string.Empty, out list))
                records[accountKey ?? string.Empty] = list = new List<ProfileRecord>();
            list.RemoveAll(known => known.externalId == record.externalId);
            list.Add(record);
        }
    }

    public static ProfileRecord[] GetHandlers(string accountKey)
    {
        lock (records)
        {
            List<ProfileRecord> list;
            return records.TryGetValue(accountKey ?? string.Empty, out list) ? list.ToArray() : new ProfileRecord[0];
        }
    }
}
