// Base of the rules kept by RuleStore: a bucket pattern and a key pattern, and a payload per rule kind (header, profile, condition, ...).
using System;
using System.Text;
using System.Xml;

internal abstract class StorageEntry
{
    public bool IsEnabled = true;

    /// <summary>Pattern of the bucket names the rule applies to.</summary>
    public WildcardPattern Primary = new WildcardPattern { Pattern = null };

    /// <summary>Pattern of the object keys the rule applies to.</summary>
    public WildcardPattern Secondary = new WildcardPattern { Pattern = null };

    /// <summary>The rule kind: 0 header, 1 profile, 2 response settings, 3 condition, 4 storage class, 5 saved state.</summary>
    public abstract int Kind { get; }

    /// <summary>The rule's data, encoded for the rules file.</summary>
    protected abstract string ReadPayload();

    /// <summary>Reads the rule's data from its encoded form.</summary>
    protected abstract void WritePayload(string payload);

    /// <summary>The rule's data as shown in the rule lists.</summary>
    public abstract string Payload { get; }

    public string Serialize()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<Rule>");
        sb.AppendFormat("<Kind>{0}</Kind>", this.Kind);
        sb.AppendFormat("<Enabled>{0}</Enabled>", this.IsEnabled ? "true" : "false");
        sb.AppendFormat("<Bucket>{0}</Bucket>", System.Security.SecurityElement.Escape(this.Primary.Pattern));
        sb.AppendFormat("<Key>{0}</Key>", System.Security.SecurityElement.Escape(this.Secondary.Pattern));
        sb.AppendFormat("<Data>{0}</Data>", System.Security.SecurityElement.Escape(this.ReadPayload()));
        sb.Append("</Rule>");
        return sb.ToString();
    }

    public static StorageEntry FromXml(XmlNode node)
    {
        int kind = int.Parse(node["Kind"].InnerText);
        string data = node["Data"]?.InnerText;
        StorageEntry entry;
        switch (kind)
        {
            case 0: entry = new Base64StateStore(); break;
            case 1: entry = new EncodedProfileEntry(); break;
            case 2: entry = new TextSetting(); break;
            case 3: entry = ConditionBase.FromEncoded(data); break;
            case 4: entry = new CategorySetting(); break;
            case 5: entry = new SavedState(); break;
            default: throw new FormatException("Unknown rule kind " + kind);
        }
        entry.IsEnabled = !string.Equals(node["Enabled"]?.InnerText, "false", StringComparison.OrdinalIgnoreCase);
        entry.Primary = new WildcardPattern { Pattern = node["Bucket"]?.InnerText };
        entry.Secondary = new WildcardPattern { Pattern = node["Key"]?.InnerText };
        entry.WritePayload(data);
        return entry;
    }

    /// <summary>A condition read from its encoded form (as ReadPayload wrote it).</summary>
    public static ConditionBase ParseText(string encoded)
    {
        ConditionBase condition = ConditionBase.FromEncoded(encoded);
        condition.WritePayload(encoded);
        return condition;
    }

    /// <summary>The condition in its encoded form.</summary>
    public string ToText()
    {
        return this.ReadPayload();
    }

    protected virtual bool MatchesCore(StorageEntry other)
    {
        return other != null
            && this.Kind == other.Kind
            && this.IsEnabled == other.IsEnabled
            && this.Primary.IsSameAs(other.Primary)
            && this.Secondary.IsSameAs(other.Secondary);
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        return obj != null && obj.GetType() == this.GetType() && this.MatchesCore((StorageEntry)obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            int hash = (int)2166136261u;
            hash = (hash * 16777619) ^ this.Kind.GetHashCode();
            hash = (hash * 16777619) ^ this.IsEnabled.GetHashCode();
            hash = (hash * 16777619) ^ this.Primary.GetHashCode();
            hash = (hash * 16777619) ^ this.Secondary.GetHashCode();
            return hash;
        }
    }

    public static bool operator ==(StorageEntry left, StorageEntry right)
    {
        if (ReferenceEquals(left, null))
        {
            return ReferenceEquals(right, null);
        }
        return left.Equals(right);
    }

    public static bool operator !=(StorageEntry left, StorageEntry right)
    {
        return !(left == right);
    }
}
