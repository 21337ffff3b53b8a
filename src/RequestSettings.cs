internal sealed class RequestSettings
{
	public int RetryCount;
	public ServerSettings2 ProxyConfig;

    private static readonly System.Net.Security.RemoteCertificateValidationCallback acceptAllCallback = delegate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors errors) { return true; };
    private static readonly System.Net.Security.RemoteCertificateValidationCallback checkPolicyCallback = delegate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors errors) { return errors == System.Net.Security.SslPolicyErrors.None; };

    public bool AcceptAllCertificates
	{
		get
		{
			int mode = RetryCount;
			if (mode == 1)
			{
				return false;
			}
			if (mode == 2)
			{
				return true;
			}
			return AppSettings.Instance.Encrypted.Enabled;
		}
	}

	public static void ApplyTo(System.Net.HttpWebRequest wr, RequestSettings proxy = null, bool useProxy = true)
	{
		bool ignore_ssl;
		if (proxy != null)
		{
			ignore_ssl = proxy.AcceptAllCertificates;
		}
		else
		{
			ignore_ssl = AppSettings.Instance.Encrypted.Enabled;
		}
        System.Net.Security.RemoteCertificateValidationCallback service_point2;
        if (!ignore_ssl)
		{
			service_point2 = checkPolicyCallback;
		}
		else
		{
			service_point2 = acceptAllCallback;
		}
		wr.ServerCertificateValidationCallback = service_point2;
		wr.Proxy = !useProxy ? null : ProxyFactory.CreateProxy(proxy?.ProxyConfig ?? AppSettings.Instance.PrimaryRootLocation);
	}

	public string Describe()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		string formatString = ResourceStrings.GetString(118671);
		string key = ResourceStrings.GetString(118712);
		int retryCount = this.RetryCount;
		sb.AppendFormat(formatString, key, retryCount);
		if (ProxyConfig != null)
		{
			sb.AppendFormat(ResourceStrings.GetString(118671), ResourceStrings.GetString(118572), ProxyConfig.ToBase64());
		}
		return sb.ToString();
	}

	public static RequestSettings FromXml(System.Xml.XmlNode xmlProxy)
	{
		RequestSettings result = new RequestSettings();
		if (xmlProxy == null)
		{
			return result;
		}
		System.Xml.XmlElement modeElement = xmlProxy[ResourceStrings.GetString(118614)];
		int mode;
		if (int.TryParse(modeElement?.InnerText, out mode) && mode >= 0 && mode <= 2)
		{
			result.RetryCount = mode;
		}
		if (xmlProxy[ResourceStrings.GetString(118592)] != null)
		{
			result.ProxyConfig = ServerSettings2.FromBase64(xmlProxy[ResourceStrings.GetString(118592)].InnerText);
		}
		return result;
    }
}

internal sealed class BinaryChoices : CaseInsensitiveMap<int> {
	public static BinaryChoices Instance
	{
		get
		{
			return instance.Value;
		}
	}

	private BinaryChoices() : base(new System.Collections.Generic.Dictionary<int, string>{[0] = ResourceStrings.GetString(118653), [1] = ResourceStrings.GetString(118624)},
	-1,
	null) {
	}

    private static readonly System.Lazy<BinaryChoices> instance = new System.Lazy<BinaryChoices>(() => new BinaryChoices());
}

internal abstract class DeferredItem : SourceBase
{
	private ConfigItem3 cachedTarget;

	private readonly object syncRoot = new object();

	protected ConfigItem3 Target
	{
		get
		{
			lock (syncRoot)
			{
				if (null == cachedTarget)
				{
					cachedTarget = EntryStore.FindEntry(TargetName);
					if (null != cachedTarget)
					{
						cachedTarget.Id = base.Id;
					}
				}
				return cachedTarget;
			}
		}
	}

	public override string ElementName
	{
		get
		{
			if (null == Target)
			{
				return base.ElementName;
			}
			return Target.ElementName;
		}
	}

	public override string Suffix
	{
		get
		{
			if (null == Target)
			{
				return base.Suffix;
			}
			return Target.Suffix;
		}
	}

	public override string ExternalKey
	{
		get
		{
			if (null == Target)
			{
				return base.ExternalKey;
			}
			return Target.ExternalKey;
		}
	}

	public override string SchemaName
	{
		get
		{
			if (null == Target)
			{
				return base.SchemaName;
			}
			return Target.SchemaName;
		}
	}

	public override bool IsComposite
	{
		get
		{
			if (null == Target)
			{
				return base.IsComposite;
			}
			return Target.IsComposite;
		}
	}

	public override bool IsExclusive
	{
		get
		{
			if (null == Target)
			{
				return base.IsExclusive;
			}
			return Target.IsExclusive;
		}
	}

	public override CompositeKey[] Entries
	{
		get
		{
			if (null == Target)
			{
				return base.Entries;
			}
			return Target.Entries;
		}
	}

	public string TargetName;

	public override bool DiffersFrom(string propertyName)
	{
		if (null == this.Target)
		{
			return base.DiffersFrom(propertyName);
		}
		return this.Target.DiffersFrom(propertyName);
	}

	public override string Lookup(string propertyName)
	{
		if (null == Target)
		{
			return base.Lookup(propertyName);
		}
		return Target.Lookup(propertyName);
	}

	public override string Encode(string propertyName)
	{
		if (null == Target)
		{
			return base.Encode(propertyName);
		}
		return Target.Encode(propertyName);
	}
}

internal abstract class UrlItem : SourceBase {
	protected static bool IsSupportedPrefix(string url)
	{
		if (url == null)
		{
			return false;
		}
		return url.StartsWith(ResourceStrings.GetString(118704), System.StringComparison.InvariantCultureIgnoreCase);
	}

	protected static ConfigItem3 CreateResolver(string url, bool useFallback)
	{
		if (!IsSupportedPrefix(url))
		{
			return null;
		}
		if (!useFallback)
		{
			return new DefaultHandler();
		}
		return new FallbackHandler();
	}

	protected virtual ConfigItem3 Delegate
	{
		get
		{
			return null;
		}
	}

	public override string ElementName
	{
		get
		{
			if (null == Delegate)
			{
				return base.ElementName;
			}
			return Delegate.ElementName;
		}
	}

	public override string Suffix
	{
		get
		{
			if (null == Delegate)
			{
				return base.Suffix;
			}
			return Delegate.Suffix;
		}
	}

	public override string ExternalKey
	{
		get
		{
			if (null == Delegate)
			{
				return base.ExternalKey;
			}
			return Delegate.ExternalKey;
		}
	}

	public override string SchemaName
	{
		get
		{
			if (null == Delegate)
			{
				return base.SchemaName;
			}
			return Delegate.SchemaName;
		}
	}

	public override bool IsComposite
	{
		get
		{
			if (null == Delegate)
			{
				return base.IsComposite;
			}
			return Delegate.IsComposite;
		}
	}

	public override bool IsExclusive
	{
		get
		{
			if (null == Delegate)
			{
				return base.IsExclusive;
			}
			return Delegate.IsExclusive;
		}
	}

	public override CompositeKey[] Entries
	{
		get
		{
			if (null == Delegate)
			{
				return base.Entries;
			}
			return Delegate.Entries;
		}
	}

	public override bool DiffersFrom(string propertyName)
	{
		if (null == Delegate)
		{
			return base.DiffersFrom(propertyName);
		}
		return Delegate.DiffersFrom(propertyName);
	}

	public override string Lookup(string propertyName)
	{
		ConfigItem3 item = Delegate;
		if (null == item)
		{
			return base.Lookup(propertyName);
		}
		item.isOptional = isOptional;
		return item.Lookup(propertyName);
	}

	public override string Encode(string propertyName)
	{
		if (null == Delegate)
		{
			return base.Encode(propertyName);
		}
		return Delegate.Encode(propertyName);
	}
}

internal class CompositeKey {
	public int Version = 4;
	public string Key;
	public System.Collections.Generic.Dictionary<Category, System.Collections.Generic.Dictionary<int, float>> Weights = new System.Collections.Generic.Dictionary<Category, System.Collections.Generic.Dictionary<int, float>>();
	public string Label;

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
        bool result;
        if ((object)this == obj)
		{
			result = true;
		}
		else
		{
			result = ((obj.GetType() == GetType()) ? MembersEqual(obj as CompositeKey) : false);
        }
		return result;
	}

	public bool IsEqualTo(CompositeKey other)
	{
		if ((other as object) == null)
		{
			return false;
		}
		if ((object)this == (object)other)
		{
			return true;
		}
		return MembersEqual(other);
	}

	private bool MembersEqual(CompositeKey other)
	{
		if (Version == other.Version && string.Equals(Key, other.Key) && string.Equals(Label, other.Label))
		{
			return Weights.Count == other.Weights.Count && System.Linq.Enumerable.All(Weights, w => other.Weights.TryGetValue(w.Key, out var rates) && rates.Count == w.Value.Count && !System.Linq.Enumerable.Any(System.Linq.Enumerable.Except(rates, w.Value)));
		}
		return false;
	}

	public override int GetHashCode()
	{
		unchecked
		{
			int hash = (int)2166136261u;
			hash = (hash * 16777619) ^ Version.GetHashCode();
			hash = (hash * 16777619) ^ ((Key == null) ? 0 : Key.GetHashCode());
			hash = (hash * 16777619) ^ ((Label == null) ? 0 : Label.GetHashCode());
			hash = (hash * 16777619) ^ ((Weights == null) ? 0 : Weights.Count.GetHashCode());
			return hash;
		}
	}

	public static bool operator ==(CompositeKey _set1, CompositeKey _set2)
	{
		int operator2 = ((object)_set1 == null) ? 1 : 0;
		if (operator2 == 0)
		{
			return _set1.IsEqualTo(_set2);
		}
		return (object)_set2 == null;
	}

	public static bool operator !=(CompositeKey _set1, CompositeKey _set2)
	{
		return !(_set1 == _set2);
	}
}
