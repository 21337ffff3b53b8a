/*
 * Models a throttle setting and converts it from and to the XML text used by the throttle tasks,
 * plus three lazily built lookup maps between small integers and resource strings. Parse reads the
 * enabled flag and an optional nested rule, Describe builds the text that ApplyThrottleTask sends
 * and includes the rule only when IsLimited holds, and Summary and ActiveSummary give a one-line
 * form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

internal sealed class Throttle
{
    public bool IsEnabled;
    public int UnitKind;
    public int RequestLimit;
    public int BurstLimit;

    /// <summary>
    /// True only when a unit is set and at least one limit is positive: UnitKind 1 with
    /// RequestLimit 0 and BurstLimit 5 gives Max 5, so true, while UnitKind 0 is false whatever the
    /// limits are.
    /// </summary>
    public bool IsLimited
    {
        get
        {
            bool flag = this.UnitKind != 0;
            return flag && Math.Max(this.RequestLimit, this.BurstLimit) > 0;
        }
    }
    public string Describe()
    {
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        stringBuilder.Append(ResourceStrings.GetString(161046));
        stringBuilder.Append(ResourceStrings.GetString(161184));
        stringBuilder.Append(ResourceStrings.GetString(161087));
        if (this.IsLimited)
        {
            stringBuilder.Append(ResourceStrings.GetString(161088));
            stringBuilder.Append(string.Concat(ResourceStrings.GetString(161124), UnitLookup.Instance[this.UnitKind], ResourceStrings.GetString(161133)));
            // Each limit is written only when positive, so RequestLimit 0 with BurstLimit 5 writes
            // only the burst fragment.
            if (this.RequestLimit > 0)
            {
                stringBuilder.Append(string.Format(ResourceStrings.GetString(160917), this.RequestLimit));
            }
            if (this.BurstLimit > 0)
            {
                stringBuilder.Append(string.Format(ResourceStrings.GetString(160900), this.BurstLimit));
            }
            stringBuilder.Append(ResourceStrings.GetString(160939));
        }
        stringBuilder.Append(ResourceStrings.GetString(160960));
        return stringBuilder.ToString();
    }
    public static Throttle Parse(string text)
    {
        XmlElement doc = XmlLoader.CreateXmlDocument(text).Root;
        
        Throttle x = new Throttle();
        x.IsEnabled = TextBooleanMapping.Instance[doc[ResourceStrings.GetString(160997)]?.InnerText];
        // A missing outer or inner element gives null through the ?. chain, which leaves UnitKind
        // and both limits at 0, so IsLimited is false.
        XmlNode rule = doc[ResourceStrings.GetString(160787)]?[ResourceStrings.GetString(160798)];
        if (rule != null)
        {
            x.UnitKind = UnitLookup.Instance[rule[ResourceStrings.GetString(160887)]?.InnerText];
            // TryParse sets the field to 0 when the text is missing or not a number, and its
            // result is ignored.
            int.TryParse(rule[ResourceStrings.GetString(162411)]?.InnerText, out x.RequestLimit);
            int.TryParse(rule[ResourceStrings.GetString(162232)]?.InnerText, out x.BurstLimit);
        }
        return x;
    }
    public string ActiveSummary { 
        get { 
            // A disabled throttle gives null rather than a summary.
            if (!IsEnabled) return null;
            return Summary; 
        } 
    }
    public string Summary { 
        get { 
            if (IsLimited)
            {
                // Shows one limit only, the burst limit when positive and otherwise the request
                // limit: RequestLimit 10 with BurstLimit 3 shows 3.
                return
                        ResourceStrings.GetString(152510)
                        + UnitLookup.Instance[UnitKind]
                        + ResourceStrings.GetString(151744)
                        + (BurstLimit > 0 ? string.Format(ResourceStrings.GetString(151582), BurstLimit) : string.Format(ResourceStrings.GetString(151801), RequestLimit));
            } else {
                return ResourceStrings.GetString(158785);
            }
        } 
    }
}

internal sealed class UnitLookup : CaseInsensitiveMap<int>
{
    /// <summary>
    /// The constructor is private, so Instance is the only way to reach the map.
    /// </summary>
    public static UnitLookup Instance
    {
        get { return instance.Value; }
    }

    private UnitLookup() : base(new Dictionary<int, string>
    {
        { 1, ResourceStrings.GetString(161898) },
        { 2, ResourceStrings.GetString(155935) }
    }, 0, null)
    {
    }

    /// <summary>
    /// Lazy&lt;T&gt; in its default mode builds the map once, even when the first accesses are
    /// concurrent.
    /// </summary>
    private static readonly Lazy<UnitLookup> instance = new Lazy<UnitLookup>(() => new UnitLookup());
}

internal sealed class StatusLookup2 : CaseInsensitiveMap<int>
{
    public static StatusLookup2 Instance
    {
        get { return instance.Value; }
    }

    /// <summary>
    /// Same pattern as UnitLookup, mapping 0, 1 and 2 to resource strings.
    /// </summary>
    private StatusLookup2() : base(new Dictionary<int, string>
    {
        { 0, ResourceStrings.GetString(163647) },
        { 1, ResourceStrings.GetString(163617) },
        { 2, ResourceStrings.GetString(163665) }
    }, 0, null)
    {
    }

    private static readonly Lazy<StatusLookup2> instance = new Lazy<StatusLookup2>(() => new StatusLookup2());
}

internal sealed class KindLookup : CaseInsensitiveMap<int>
{
    public static KindLookup Instance
    {
        get { return instance.Value; }
    }

    private KindLookup() : base(new Dictionary<int, string>
    {
        { 0, ResourceStrings.GetString(163691) },
        { 1, ResourceStrings.GetString(163418) },
        { 2, ResourceStrings.GetString(163194) }
    }, 0, null)
    {
    }

    private static readonly Lazy<KindLookup> instance = new Lazy<KindLookup>(() => new KindLookup());
}
