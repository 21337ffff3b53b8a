// The S3 account: keys, session token, endpoint and region lookup, signature version and addressing style; EntryStore keeps them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

internal abstract class ConfigItem3
{
    /// <summary>Raised when an account needs its settings completed by the user.</summary>
    public static event EventHandler<FlaggedTextEventArgs> Validating;

    /// <summary>Raised when an account's settings were changed.</summary>
    public static event EventHandler Changed;

    private const string ProtectedPrefix = "encrypted:";

    /// <summary>The account's unique name (the key EntryStore finds it by).</summary>
    public string Title;

    /// <summary>The account's display name.</summary>
    public string Label;

    public string Description;

    /// <summary>The folder of the account in the account manager.</summary>
    public string Notes;

    public string Id;

    /// <summary>Whether the account has an Id (the account password of the account editor's password panel).</summary>
    public bool HasId => !string.IsNullOrEmpty(this.Id);

    /// <summary>Access key id.</summary>
    public string Pattern;

    /// <summary>Secret access key.</summary>
    public string Filter;

    /// <summary>Session token of temporary credentials (x-amz-security-token).</summary>
    public string SecurityToken;

    /// <summary>Signature version: 2 or 4.</summary>
    public int MaxCount = 4;

    /// <summary>Addressing style: 0 = path-style, 1 = virtual-hosted style.</summary>
    public int MinCount = 1;

    /// <summary>Use HTTPS.</summary>
    public bool Active = true;

    /// <summary>Use the dual-stack endpoints.</summary>
    public bool isOptional;

    public bool isRepeatable;
    public bool isSortable;
    public bool Visible;
    public bool Enabled;
    public bool isDefault;
    public bool isReadOnly;
    public bool isNullable;

    /// <summary>Send the request path as it is in the SigV4 canonical request (no re-encoding).</summary>
    public bool IsSpecial;

    /// <summary>The path last opened with this account.</summary>
    public string LastPath;

    /// <summary>Bookmarked bucket name this account refers to (kept through import/export).</summary>
    public string TargetName;

    /// <summary>Certificate and proxy settings of this account.</summary>
    public RequestSettings Metadata = new RequestSettings();

    /// <summary>Buckets the user added to the account by name (shown even when the bucket list cannot be read).</summary>
    public NameValueEntry[] Children = new NameValueEntry[0];

    /// <summary>Adds a bucket by name to the account's buckets (Children) and saves the accounts.</summary>
    public void Open(NameValueEntry bucket)
    {
        NameValueEntry[] children = this.Children ?? new NameValueEntry[0];
        if (!children.Contains(bucket))
        {
            this.Children = children.Concat(new[] { bucket }).ToArray();
        }
        EntryStore.Save();
    }

    public readonly RegionSettings Settings;

    protected ConfigItem3()
    {
        this.Settings = new RegionSettings(this);
    }

    /// <summary>The account kind (cylelin.lib.AccountType).</summary>
    public abstract int Kind { get; }

    /// <summary>Endpoint of signature version 2 requests.</summary>
    public virtual string Unit => this.Lookup(this.PrimaryEntry?.Key);

    /// <summary>The global endpoint, used while a bucket's region is not known.</summary>
    public virtual string TypeName => this.Unit;

    /// <summary>Display name of the account kind.</summary>
    public virtual string ElementName => null;

    /// <summary>Description of the account kind.</summary>
    public virtual string Suffix => null;

    public virtual string ExternalKey => null;

    public virtual string SchemaName => null;

    public virtual bool IsComposite => false;

    public virtual bool IsExclusive => false;

    /// <summary>The regions of this account kind (Key = region code, Label = display name, Version = signature version).</summary>
    public virtual CompositeKey[] Entries => new CompositeKey[0];

    /// <summary>Whether the account kind has CloudFront distributions (links with a distribution host).</summary>
    public virtual bool SupportsDistributions => false;

    /// <summary>Whether the account has keys that can list the distributions (anonymous accounts cannot).</summary>
    public virtual bool HasDistributionAccess => !string.IsNullOrEmpty(this.Pattern) && !string.IsNullOrEmpty(this.Filter);

    /// <summary>Restore price per GB of an archive class (Category.Narrow: Deep Archive) and restore tier (the US East list price).</summary>
    public float GetStoragePrice(Category kind, int tier, string region) => RetrievalPrices.PerGigabyte(kind, tier);

    /// <summary>Restore price per 1,000 requests of an archive class and restore tier (the US East list price).</summary>
    public float GetRequestPrice(Category kind, int tier, string region) => RetrievalPrices.PerThousandRequests(kind, tier);

    /// <summary>Whether a bucket in the region needs a location constraint.</summary>
    public virtual bool DiffersFrom(string value) => true;

    /// <summary>The S3 endpoint host of a region.</summary>
    public abstract string Lookup(string value);

    /// <summary>The website endpoint host of a region.</summary>
    public virtual string Encode(string value) => this.Lookup(value);

    protected virtual void WriteFields(Dictionary<string, object> fields, bool mask)
    {
        fields.Add("AccessKeyId", this.MaskValue(this.Pattern, mask));
        fields.Add("SecretAccessKey", this.MaskValue(this.Filter, mask));
    }

    /// <summary>The endpoint of another AWS service (named like "s3-control") in a region.</summary>
    public virtual string GetEndpoint(string service, string region)
    {
        string host = this.Lookup(region);
        if (!string.IsNullOrEmpty(service) && host != null && host.StartsWith("s3.", StringComparison.Ordinal))
        {
            return service + host.Substring(2);
        }
        return host;
    }

    /// <summary>The ARN of a bucket in this account's partition.</summary>
    public virtual string WrapTag(string bucket)
    {
        return (2 == this.Kind ? "arn:aws-cn:s3:::" : "arn:aws:s3:::") + bucket;
    }

    /// <summary>Whether creating a bucket in the region needs a CreateBucketConfiguration body.</summary>
    public bool RequiresWrapping(string region)
    {
        return !string.IsNullOrEmpty(region) && this.DiffersFrom(region);
    }

    public CompositeKey PrimaryEntry => this.Entries.FirstOrDefault();

    public bool HasMultipleEntries => this.Entries.Length > 1;

    /// <summary>Display names of the regions.</summary>
    public string[] DisplayNames => this.Entries.Select(entry => entry.Label).ToArray();

    /// <summary>Region code of a region display name.</summary>
    public string FromDisplayName(string name)
    {
        CompositeKey entry = this.Entries.FirstOrDefault(e => e.Label == name);
        return entry == null ? name : entry.Key;
    }

    /// <summary>Region display name of a region code.</summary>
    public string ToDisplayName(string key)
    {
        CompositeKey entry = this.Entries.FirstOrDefault(e => e.Key == key);
        return entry == null ? key : entry.Label;
    }

    /// <summary>Signature version to use in a region.</summary>
    public int GetSignatureVersion(string region)
    {
        CompositeKey entry = this.Entries.FirstOrDefault(e => e.Key == region);
        return entry == null ? this.MaxCount : Math.Max(entry.Version, this.MaxCount);
    }

    /// <summary>The secrets are still encrypted and must be unlocked before a request is signed.</summary>
    public virtual bool IsUnset => this.lockedSecret != null || this.lockedToken != null;

    /// <summary>Unlocks encrypted secrets with the program password, asking the user for it unless quiet.</summary>
    public virtual bool Validate(bool quiet)
    {
        if (!this.IsUnset)
        {
            return true;
        }
        if (this.Unlock(EntryStore.Password))
        {
            return true;
        }
        EventHandler<FlaggedTextEventArgs> handler = Validating;
        while (!quiet && handler != null)
        {
            FlaggedTextEventArgs e = new FlaggedTextEventArgs();
            handler(this, e);
            if (e.IsFlagged)
            {
                return false;
            }
            if (this.Unlock(e.Value))
            {
                return true;
            }
            this.RaiseChanged();
        }
        return false;
    }

    protected string BuildPair(string format, string value)
    {
        return string.Format(format, value);
    }

    protected string JoinFormatted(string format, string value)
    {
        return string.Format(format, "dualstack." + value);
    }

    protected string MaskValue(string value, bool mask)
    {
        if (!mask || string.IsNullOrEmpty(value))
        {
            return value;
        }
        return value.Length <= 4 ? new string('*', value.Length) : value.Substring(0, 4) + new string('*', value.Length - 4);
    }

    public Dictionary<string, object> ToDictionary(bool mask)
    {
        Dictionary<string, object> fields = new Dictionary<string, object>
        {
            { "Kind", this.Kind },
            { "Name", this.Title },
            { "Label", this.Label },
            { "SignatureVersion", this.MaxCount },
            { "AddressingStyle", this.MinCount == 0 ? "path" : "virtual" },
            { "Https", this.Active },
            { "Endpoint", this.Unit }
        };
        this.WriteFields(fields, mask);
        if (!string.IsNullOrEmpty(this.SecurityToken))
        {
            fields.Add("SessionToken", this.MaskValue(this.SecurityToken, mask));
        }
        return fields;
    }

    public ConfigItem3 Clone()
    {
        return FromXml(this.ToXml(false));
    }

    public void RaiseChanged()
    {
        Changed?.Invoke(this, EventArgs.Empty);
    }

    public override string ToString()
    {
        return this.Label ?? this.Title ?? string.Empty;
    }

    /// <summary>The account as an &lt;Account&gt; element; secrets protected for the current user when asked.</summary>
    public string ToXml(bool protect = false)
    {
        StringBuilder sb = new StringBuilder();
        XmlWriterSettings settings = new XmlWriterSettings { OmitXmlDeclaration = true, ConformanceLevel = ConformanceLevel.Fragment };
        using (XmlWriter writer = XmlWriter.Create(sb, settings))
        {
            writer.WriteStartElement("Account");
            writer.WriteElementString("Kind", this.Kind.ToString());
            WriteText(writer, "Name", this.Title);
            WriteText(writer, "Label", this.Label);
            WriteText(writer, "Description", this.Description);
            WriteText(writer, "Folder", this.Notes);
            WriteText(writer, "Id", this.Id);
            WriteText(writer, "AccessKeyId", this.Pattern);
            WriteText(writer, "SecretAccessKey", this.lockedSecret != null ? ProtectedPrefix + this.lockedSecret : protect ? Protect(this.Filter) : this.Filter);
            WriteText(writer, "SessionToken", this.lockedToken != null ? ProtectedPrefix + this.lockedToken : protect ? Protect(this.SecurityToken) : this.SecurityToken);
            writer.WriteElementString("SignatureVersion", this.MaxCount.ToString());
            writer.WriteElementString("AddressingStyle", this.MinCount.ToString());
            writer.WriteElementString("UseHttps", this.Active ? "true" : "false");
            writer.WriteElementString("DualStack", this.isOptional ? "true" : "false");
            writer.WriteElementString("ReadOnly", this.isReadOnly ? "true" : "false");
            writer.WriteElementString("RawPath", this.IsSpecial ? "true" : "false");
            WriteText(writer, "TargetName", this.TargetName);
            WriteText(writer, "LastPath", this.LastPath);
            WriteText(writer, "DefaultRegion", this.Settings.StoredValue);
            writer.WriteElementString("CombineRegions", this.Settings.CombineEntries ? "true" : "false");
            writer.WriteStartElement("Buckets");
            foreach (NameValueEntry child in this.Children ?? new NameValueEntry[0])
            {
                writer.WriteRaw(child.ToMarkup());
            }
            writer.WriteEndElement();
            this.WriteXml(writer);
            writer.WriteStartElement("Connection");
            writer.WriteRaw(this.Metadata.Describe());
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
        return sb.ToString();
    }

    /// <summary>Writes the elements of an account kind.</summary>
    protected virtual void WriteXml(XmlWriter writer)
    {
    }

    /// <summary>Reads the elements of an account kind.</summary>
    protected virtual void ReadXml(XmlElement root)
    {
    }

    /// <summary>An account read from an &lt;Account&gt; element; null if it is not one.</summary>
    public static ConfigItem3 FromXml(string xml)
    {
        XmlDocument document = new XmlDocument();
        document.LoadXml(xml);
        XmlElement root = document.DocumentElement;
        if (root == null)
        {
            return null;
        }
        int kind;
        int.TryParse(root["Kind"]?.InnerText, out kind);
        ConfigItem3 item = Create(kind);
        if (item == null)
        {
            return null;
        }
        item.Title = root["Name"]?.InnerText;
        item.Label = root["Label"]?.InnerText;
        item.Description = root["Description"]?.InnerText;
        item.Notes = root["Folder"]?.InnerText;
        item.Id = root["Id"]?.InnerText;
        item.Pattern = root["AccessKeyId"]?.InnerText;
        item.ReadSecrets(root["SecretAccessKey"]?.InnerText, root["SessionToken"]?.InnerText);
        int number;
        if (int.TryParse(root["SignatureVersion"]?.InnerText, out number) && (number == 2 || number == 4))
        {
            item.MaxCount = number;
        }
        if (int.TryParse(root["AddressingStyle"]?.InnerText, out number) && (number == 0 || number == 1))
        {
            item.MinCount = number;
        }
        item.Active = ReadBool(root, "UseHttps", item.Active);
        item.isOptional = ReadBool(root, "DualStack", item.isOptional);
        item.isReadOnly = ReadBool(root, "ReadOnly", item.isReadOnly);
        item.IsSpecial = ReadBool(root, "RawPath", item.IsSpecial);
        item.TargetName = root["TargetName"]?.InnerText;
        item.LastPath = root["LastPath"]?.InnerText;
        item.Settings.DefaultValue = root["DefaultRegion"]?.InnerText;
        item.Settings.CombineEntries = ReadBool(root, "CombineRegions", item.Settings.CombineEntries);
        item.Metadata = RequestSettings.FromXml(root["Connection"]);
        if (root["Buckets"] != null)
        {
            item.Children = root["Buckets"].ChildNodes.OfType<XmlElement>().Select(node => NameValueEntry.FromXmlNode(node)).ToArray();
        }
        item.ReadXml(root);
        return item;
    }

    /// <summary>A new account of a kind (cylelin.lib.AccountType).</summary>
    public static ConfigItem3 Create(int kind)
    {
        switch (kind)
        {
            case 0: return new StandardRateSchedule();
            case 1: return new ClientSession();
            case 2: return new LimitedRateSchedule();
            case 3: return new DefaultHandler();
            case 33: return new FallbackHandler();
            case 7: return new DefaultPreset();
            case 46: return new EntryDetails();
            case 47: return new PrimaryOperation();
            case 48: return new SecondaryOperation();
            default: return null;
        }
    }

    protected static bool ReadBool(XmlElement root, string name, bool fallback)
    {
        bool value;
        return bool.TryParse(root[name]?.InnerText, out value) ? value : fallback;
    }

    protected static void WriteText(XmlWriter writer, string name, string value)
    {
        if (value != null)
        {
            writer.WriteElementString(name, value);
        }
    }

    /// <summary>A secret as saved: encrypted with the program password once the user gave it.</summary>
    private static string Protect(string value)
    {
        if (string.IsNullOrEmpty(value) || string.IsNullOrEmpty(EntryStore.Password))
        {
            return value;
        }
        return ProtectedPrefix + AesHmacCipher.Encrypt(value, EntryStore.Password);
    }

    private static string DecryptSecret(string value, string password)
    {
        try
        {
            return AesHmacCipher.Decrypt(value, password);
        }
        catch (System.Security.Cryptography.CryptographicException)
        {
            return null;
        }
        catch (FormatException)
        {
            return null;
        }
    }

    private static bool IsProtected(string value)
    {
        return value != null && value.StartsWith(ProtectedPrefix, StringComparison.Ordinal);
    }

    private string lockedSecret;
    private string lockedToken;

    /// <summary>Keeps encrypted secrets until the program password unlocks them.</summary>
    private void ReadSecrets(string secret, string token)
    {
        this.lockedSecret = IsProtected(secret) ? secret.Substring(ProtectedPrefix.Length) : null;
        this.lockedToken = IsProtected(token) ? token.Substring(ProtectedPrefix.Length) : null;
        this.Filter = this.lockedSecret == null ? secret : null;
        this.SecurityToken = this.lockedToken == null ? token : null;
        if (this.lockedSecret != null || this.lockedToken != null)
        {
            this.Unlock(EntryStore.Password);
        }
    }

    /// <summary>Decrypts the locked secrets with a password; false if it is not the right one.</summary>
    private bool Unlock(string password)
    {
        if (string.IsNullOrEmpty(password))
        {
            return false;
        }
        string secret = this.lockedSecret == null ? this.Filter : DecryptSecret(this.lockedSecret, password);
        string token = this.lockedToken == null ? this.SecurityToken : DecryptSecret(this.lockedToken, password);
        if ((this.lockedSecret != null && string.IsNullOrEmpty(secret)) || (this.lockedToken != null && string.IsNullOrEmpty(token)))
        {
            return false;
        }
        this.Filter = secret;
        this.SecurityToken = token;
        this.lockedSecret = null;
        this.lockedToken = null;
        EntryStore.Password = password;
        return true;
    }
}

/// <summary>Region settings of an account: the region used when a bucket reports none.</summary>
internal sealed class RegionSettings
{
    private readonly ConfigItem3 owner;
    private string defaultValue;

    /// <summary>List the buckets of all regions in one listing.</summary>
    public bool CombineEntries;

    public RegionSettings(ConfigItem3 owner)
    {
        this.owner = owner;
    }

    public string DefaultValue
    {
        get { return string.IsNullOrEmpty(this.defaultValue) ? this.owner.PrimaryEntry?.Key : this.defaultValue; }
        set { this.defaultValue = value; }
    }

    internal string StoredValue => this.defaultValue;
}
