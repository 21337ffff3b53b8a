/*
 * Models configuration data that is read from XML and written back as XML. ConfigItem, Profile,
 * Section and RuleSet load nodes through XmlLoader and hand nested elements to the Rule, Shortcut
 * and RuleSet2 parsers, then rebuild markup by joining ResourceStrings templates. Rule.TryCreate
 * picks a Rule subclass by matching the element name against a fixed list of prototypes. Each
 * subclass supplies its own element and attribute names and its own way of reading and writing a
 * body. After parsing, RuleSet splits off the flagged ActiveRules from sections that hold both
 * flagged and unflagged ones, and ConfigItem and Shortcut define value equality.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

/// <summary>
/// Singleton that maps the integer codes 0 through 5 to strings from ResourceStrings, built on
/// CaseInsensitiveMap.
/// </summary>
internal sealed class LabelTable : CaseInsensitiveMap<int>
{
    public static LabelTable Instance
    {
        get
        {
            return instance.Value;
        }
    }
    /// <summary>
    /// Lazy&lt;T&gt; in its default mode runs the factory once, on the first read of Instance, even
    /// when threads race to read it.
    /// </summary>
    private static readonly Lazy<LabelTable> instance = new Lazy<LabelTable>(() => new LabelTable());
    private LabelTable() : base(
        new Dictionary<int, string>()
        {
            [0] = ResourceStrings.GetString(190410),
            [1] = ResourceStrings.GetString(190435),
            [2] = ResourceStrings.GetString(190227),
            [3] = ResourceStrings.GetString(185073),
            [4] = ResourceStrings.GetString(185080),
            [5] = ResourceStrings.GetString(184835)
        },
        6,
        null
    )
    { }
}

internal sealed class ConfigItem
{
    /// <summary>
    /// Every new instance draws a fresh id when it is constructed, including the ones FromXml
    /// creates and may then rename from a matching child element.
    /// </summary>
    public string Name = IdGenerator.Instance.NextId();

    /// <summary>
    /// Has no backing field of its own: it converts through TextBooleanMapping in both directions,
    /// so setting Enabled overwrites Value and reading it depends on Value's text.
    /// </summary>
    public bool Enabled
    {
        set
        {
            Value = TextBooleanMapping.Instance[value];
        }
        get
        {
            return TextBooleanMapping.Instance[Value];
        }
    }

    public string Value = string.Empty;

    public RuleSet2 Origin = new RuleSet2();

    public Shortcut[] Items = new Shortcut[0];

    public string SourceXml = string.Empty;

    public string ToXml()
    {
        StringBuilder builder = new StringBuilder();
        builder.Append(ResourceStrings.GetString(184882));
        // Only Name passes through SecurityElement.Escape, so characters such as < and & in it
        // become XML entities.
        builder.AppendFormat(ResourceStrings.GetString(184941), System.Security.SecurityElement.Escape(Name));
        builder.Append(Origin.ToDisplayString());
        builder.AppendFormat(ResourceStrings.GetString(184715), Value);

        // A null separator makes Join a plain concatenation, and an empty Items array adds
        // nothing.
        builder.Append(string.Join(null, Items.Select(item => item.ToLabel())));

        builder.Append(ResourceStrings.GetString(186252));

        return builder.ToString();
    }

    public static ConfigItem FromXml(XmlNode node)
    {
        // SourceXml keeps the input node's markup exactly as it was read.
        ConfigItem result = new ConfigItem { SourceXml = node.OuterXml };

        List<Shortcut> items = new List<Shortcut>();
        // Children that match none of the names are skipped. A repeated name, origin or value
        // element overwrites the earlier one, while each item element adds another Shortcut in
        // document order.
        foreach (XmlNode child in node.ChildNodes)
        {
            if (ResourceStrings.GetString(186324) == child.Name)
            {
                result.Name = child.InnerText;
            }
            else if (ResourceStrings.GetString(186358) == child.Name)
            {
                result.Origin = RuleSet2.Parse(child);
            }
            else if (ResourceStrings.GetString(186367) == child.Name)
            {
                result.Value = child.InnerText;
            }
            else if (ResourceStrings.GetString(186649) == child.Name)
            {
                items.Add(Shortcut.FromXml(child));
            }
        }
        result.Items = items.ToArray();

        return result;
    }

    /// <summary>
    /// Any exception from loading or parsing is caught, so the method returns false and leaves
    /// result null.
    /// </summary>
    public static bool TryParse(string text, out ConfigItem result)
    {
        result = null;

        try
        {
            result = ConfigItem.FromXml(XmlLoader.CreateXmlDocument(text).Root);
        }
        catch
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Builds a one-line text from the name, Origin.Describe(), every item's summary joined by a
    /// separator, and Value, in that order.
    /// </summary>
    public string ToSignature()
    {
        return ResourceStrings.GetString(186719)
            + Name
            + ResourceStrings.GetString(186406)
            + Origin.Describe()
            + ResourceStrings.GetString(186403)
            + string.Join(ResourceStrings.GetString(186406), Items.Select(item => item.ToSummary()))
            + ResourceStrings.GetString(186455)
            + Value + ResourceStrings.GetString(186460);
    }

    public override bool Equals(object other)
    {
        if (null == other)
            return false;

        if (ReferenceEquals(this, other))
            return true;

        // Requires the exact runtime type, so no other type can compare equal.
        if (other.GetType() != GetType())
            return false;

        return EqualsCore(other as ConfigItem);
    }

    public bool IsEqualTo(ConfigItem other)
    {
        // The cast to object matters: comparing a ConfigItem to null directly would call the
        // overloaded ==, which calls IsEqualTo again and recurses without end.
        if (null == (object)other)
            return false;

        if (ReferenceEquals(this, other))
            return true;

        return EqualsCore(other);
    }

    protected bool EqualsCore(ConfigItem other)
    {
        // Items are compared without regard to order. For example [A, B] matches [B, A] because
        // both counts are 2 and each item is found through Shortcut.Equals.
        return Name == other.Name
            && Value == other.Value
            && Origin == other.Origin
            && Items.Count() == other.Items.Count()
            && Items.All(item => other.Items.Contains(item));
    }

    public override int GetHashCode()
    {
        // Starts from the FNV-style offset basis and prime, then mixes in each field with XOR and
        // a multiply.
        int hash = unchecked((int)2166136261 * 16777619);

        hash = (hash ^ (Name == null ? 0 : Name.GetHashCode())) * 16777619;
        hash = (hash ^ (Value == null ? 0 : Value.GetHashCode())) * 16777619;
        hash = (hash ^ ((object)Origin == null ? 0 : Origin.GetHashCode())) * 16777619;
        // Item hashes are summed, so their order does not change the result, which keeps the hash
        // consistent with the order-free item check in EqualsCore.
        hash = hash ^ (Items == null ? 0 : Items.Aggregate(0, (sum, item) => unchecked(sum + item.GetHashCode())));

        return hash;
    }

    public static bool operator ==(ConfigItem _i1, ConfigItem _i2)
    {
        // When the left side is null, the two are equal only if the right side is also null.
        if (null != (object)_i1)
            return _i1.IsEqualTo(_i2);

        return null == (object)_i2;
    }

    public static bool operator !=(ConfigItem _i1, ConfigItem _i2)
    {
        return !(_i1 == _i2);
    }
}

internal sealed class Profile
{
    public bool IsActive = false;

    /// <summary>
    /// Uses separate if checks rather than else-if. Nothing is caught here: bool.Parse throws on
    /// any text other than true or false (case does not matter), and that exception reaches the
    /// caller.
    /// </summary>
    public static Profile Parse(string text)
    {
        Profile result = new Profile();

        List<ConfigItem> entries = new List<ConfigItem>();
        foreach (XmlNode node in XmlLoader.CreateXmlDocument(text).Root.ChildNodes)
        {
            if (ResourceStrings.GetString(191477) == node.Name)
            {
                result.IsActive = bool.Parse(node.InnerText);
            }
            if (ResourceStrings.GetString(191467) == node.Name)
            {
                result.Label = node.InnerText;
            }
            if (ResourceStrings.GetString(191257) == node.Name)
            {
                result.Description = node.InnerText;
            }
            if (ResourceStrings.GetString(191283) == node.Name)
            {
                entries.Add(ConfigItem.FromXml(node));
            }
        }
        // Entries keep the document order of the matching child elements.
        result.Entries = entries.ToArray();

        return result;
    }

    public string Label = string.Empty;
    public string Description = string.Empty;
    public ConfigItem[] Entries = new ConfigItem[0];
}

internal abstract class Rule
{
    protected abstract string ElementName { get; }
    protected abstract string AttributeName { get; }

    /// <summary>
    /// An Offset of -1 and a Date of MinValue together mean no value is set, which is what HasValue
    /// tests.
    /// </summary>
    public long Offset = -1;
    public DateTime Date = DateTime.MinValue;

    public bool HasValue
    {
        get
        {
            return (-1 != Offset || DateTime.MinValue != Date);
        }
    }

    public string ValueText
    {
        get
        {
            // Any negative Offset shows the date. For example, Offset 30 formats as 30, while
            // Offset -1 with a set Date shows the date's short form.
            if (0 > Offset)
                return ResourceStrings.GetString(191320) + Date.ToShortDateString();
            else
                return string.Format(ResourceStrings.GetString(190897), Offset);
        }
    }

    public string ToXml()
    {
        StringBuilder builder = new StringBuilder();

        builder.Append(ResourceStrings.GetString(190884) + this.ElementName + ResourceStrings.GetString(190935));

        // The attribute is written only for non-negative offsets and set dates, so when ReadFrom
        // reads the result back it finds nothing and keeps the defaults.
        if (0 <= Offset)
            builder.AppendFormat(ResourceStrings.GetString(190933), this.AttributeName, Offset);

        if (DateTime.MinValue < Date)
            builder.AppendFormat(ResourceStrings.GetString(190933), DateElementName, Date.ToString(ResourceStrings.GetString(190925)));

        builder.Append(this.BodyXml());
        builder.Append(ResourceStrings.GetString(190947) + this.ElementName + ResourceStrings.GetString(190935));

        return builder.ToString();
    }

    /// <summary>
    /// The prototypes only provide element names for matching. The first one whose name matches
    /// wins.
    /// </summary>
    private static readonly Rule[] Prototypes = new Rule[] { new ExactRule(), new PrefixRule(), new ActiveRule(), new PassiveRule(), new PlainRule() };

    public static bool TryCreate(XmlNode node, out Rule rule)
    {
        rule = null;

        foreach (Rule prototype in Prototypes)
        {
            if (prototype.ElementName == node.Name)
            {
                // A fresh instance keeps parsed values off the shared prototypes. Activator needs
                // each subclass to have a parameterless constructor.
                rule = (Rule)Activator.CreateInstance(prototype.GetType());
                rule.ReadFrom(node);

                return true;
            }
        }

        return false;
    }

    private void ReadFrom(XmlNode node)
    {
        // The XmlNode indexer returns the first child element with that name, or null. long.Parse
        // throws on text that is not a number.
        if (null != node[this.AttributeName])
            Offset = long.Parse(node[this.AttributeName].InnerText);

        if (null != node[DateElementName])
            Date = DateTime.Parse(node[DateElementName].InnerText, System.Globalization.CultureInfo.InvariantCulture);

        ReadBody(node);
    }

    protected abstract string BodyXml();
    protected abstract void ReadBody(XmlNode node);
    public abstract string Describe();

    private static readonly string DateElementName = ResourceStrings.GetString(190761);
}

internal abstract class CodedRule : Rule
{
    public Category Kind = Category.None;

    protected override string BodyXml()
    {
        return string.Format(ResourceStrings.GetString(190819), ResourceStrings.GetString(190595), System.Security.SecurityElement.Escape(ChannelKindCatalog.ToSerialized(Kind)));
    }

    protected override void ReadBody(XmlNode node)
    {
        // If the element is missing, the indexer returns null and reading InnerText throws.
        // RuleSet.TryLoad turns that failure into false.
        Kind = ChannelKindCatalog.Current[node[ResourceStrings.GetString(190646)].InnerText];
    }

    public override string Describe()
    {
        return string.Format(ResourceStrings.GetString(190649), ChannelKindCatalog.Current[Kind], ValueText);
    }
}

internal sealed class ExactRule : CodedRule
{
    protected override string ElementName { get { return ResourceStrings.GetString(190698); } }
    protected override string AttributeName { get { return ResourceStrings.GetString(190553); } }
}

internal sealed class PrefixRule : CodedRule
{
    protected override string ElementName { get { return ResourceStrings.GetString(192434); } }
    protected override string AttributeName { get { return ResourceStrings.GetString(192116); } }
}

internal abstract class FlaggedRule : Rule
{
    public bool IsFlagged = false;

    protected override string BodyXml()
    {
        // An unflagged rule writes no body, and on reading ReadBody then keeps the default of
        // false.
        if (!IsFlagged)
            return string.Empty;

        return string.Format(ResourceStrings.GetString(192101), ResourceStrings.GetString(191893));
    }

    protected override void ReadBody(XmlNode node)
    {
        // The flag element is optional, and bool.Parse throws when it holds anything other than
        // true or false.
        if (null != node[ResourceStrings.GetString(184779)])
            IsFlagged = bool.Parse(node[ResourceStrings.GetString(184779)].InnerText);
    }

    public override string Describe()
    {
        // An unflagged rule wraps ValueText in resource text, while a flagged rule returns fixed
        // text and ignores Offset and Date.
        if (!IsFlagged)
            return ResourceStrings.GetString(184600) + ValueText + ResourceStrings.GetString(180486);

        return ResourceStrings.GetString(180484);
    }
}

internal sealed class ActiveRule : FlaggedRule
{
    protected override string ElementName { get { return ResourceStrings.GetString(191219); } }
    protected override string AttributeName { get { return ResourceStrings.GetString(191019); } }
}

internal sealed class PassiveRule : FlaggedRule
{
    protected override string ElementName { get { return ResourceStrings.GetString(191062); } }
    protected override string AttributeName { get { return ResourceStrings.GetString(191095); } }
}

internal sealed class PlainRule : Rule
{
    protected override string ElementName { get { return ResourceStrings.GetString(191096); } }
    protected override string AttributeName { get { return ResourceStrings.GetString(190873); } }

    protected override string BodyXml()
    {
        return string.Empty;
    }

    protected override void ReadBody(XmlNode node)
    {
    }

    public override string Describe()
    {
        // Formats only Offset and ignores Date, so an unset rule shows -1.
        return string.Format(ResourceStrings.GetString(190944), Offset);
    }
}

internal sealed class Section
{
    public string Kind;

    /// <summary>
    /// Both accessors copy: changing the returned array does not touch the section, and later
    /// changes to the assigned array are not seen.
    /// </summary>
    public Rule[] Children
    {
        get
        {
            return children.ToArray();
        }
        set
        {
            children = new List<Rule>(value);
        }
    }

    public void AddChild(Rule rule)
    {
        children.Add(rule);
    }

    public void AddChildren(Rule[] rules)
    {
        children.AddRange(rules);
    }

    public bool IsPrimary
    {
        get
        {
            return ResourceStrings.GetString(190753) == Kind;
        }

        set
        {
            Kind = value ? ResourceStrings.GetString(184842) : ResourceStrings.GetString(190804);
        }
    }

    /// <summary>
    /// Each new section starts with a new Guid, which an id element replaces in Parse.
    /// </summary>
    public string Id = Guid.NewGuid().ToString();

    public RuleSet2 Metadata = new RuleSet2();

    private List<Rule> children = new List<Rule>();

    public string SourceXml = string.Empty;

    public static Section Parse(XmlNode node)
    {
        Section result = new Section { SourceXml = node.OuterXml };

        foreach (XmlNode child in node.ChildNodes)
        {
            if (ResourceStrings.GetString(184928) == child.Name)
            {
                result.Id = child.InnerText;
            }
            else if (ResourceStrings.GetString(184720) == child.Name)
            {
                // The title is set on the current Metadata object. A later metadata element
                // replaces that whole object, so the title stays on the one that was discarded.
                result.Metadata.Title = child.InnerText;
            }
            else if (ResourceStrings.GetString(184729) == child.Name)
            {
                result.Metadata = RuleSet2.Parse(child);
            }
            else if (ResourceStrings.GetString(184706) == child.Name)
            {
                result.Kind = child.InnerText;
            }
            else
            {
                Rule rule;
                // Elements that match no rule prototype are dropped silently.
                if (Rule.TryCreate(child, out rule))
                {
                    result.children.Add(rule);
                }
            }
        }

        return result;
    }

    public string Serialize()
    {
        StringBuilder builder = new StringBuilder();
        builder.Append(ResourceStrings.GetString(184742));
        builder.AppendFormat(ResourceStrings.GetString(184792), Id);
        builder.Append(Metadata.ToDisplayString());
        builder.AppendFormat(ResourceStrings.GetString(187565), Kind);
        builder.Append(string.Join(null, children.Select(rule => rule.ToXml())));
        builder.Append(ResourceStrings.GetString(187608));

        return builder.ToString();
    }
}

internal sealed class RuleSet
{
    private Section[] groups;

    public Section[] Groups
    {
        get
        {
            return groups;
        }

        private set
        {
            groups = value;
        }
    }

    /// <summary>
    /// Changes the sections passed in. For example, a section with [ActiveRule(unflagged),
    /// ActiveRule(flagged), PlainRule] keeps [ActiveRule(unflagged), PlainRule], and a new section
    /// holding one flagged ActiveRule is added.
    /// </summary>
    public RuleSet(Section[] sections)
    {
        List<Section> extra = new List<Section>();
        foreach (Section section in sections)
        {
            // A section is split only when it holds both kinds. Sections with only flagged or only
            // unflagged ActiveRules stay as they are.
            if (section.Children.OfType<ActiveRule>().Any(rule => !rule.IsFlagged) && section.Children.OfType<ActiveRule>().Any(rule => rule.IsFlagged))
            {
                section.Children = section.Children.Where(rule => !(rule is ActiveRule) || !((ActiveRule)rule).IsFlagged).ToArray();
                // The new section shares the same Metadata reference and gets a new Id. Its
                // ActiveRule keeps the default Offset and Date, so its HasValue is false.
                extra.Add(new Section
                {
                    Metadata = section.Metadata,
                    Kind = section.Kind,
                    Children = new Rule[] { new ActiveRule { IsFlagged = true } }
                });
            }
        }

        // The split-off sections come after all the original sections, in the order the originals
        // had.
        Groups = sections.Concat(extra).ToArray();
    }

    public static bool TryLoad(string text, out RuleSet result)
    {
        result = null;

        try
        {
            result = RuleSet.Load(text);
        }
        catch
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Only root children whose name matches the section element are parsed. Exceptions from
    /// Section.Parse reach the caller.
    /// </summary>
    public static RuleSet Load(string text)
    {
        return new RuleSet(
            XmlLoader.CreateXmlDocument(text).Root.ChildNodes.Cast<XmlNode>().Where(node => ResourceStrings.GetString(181200) == node.Name).Select(node => Section.Parse(node)).ToArray()
        );
    }

    /// <summary>
    /// Joins the opening text, each group's Serialize output in order, and the closing text.
    /// </summary>
    public string ToText()
    {
        string text = ResourceStrings.GetString(187646);
        foreach (Section section in Groups)
            text += section.Serialize();

        text += ResourceStrings.GetString(187460);
        return text;
    }
}

internal sealed class Shortcut
{
    public ushort Amount;

    public string ToLabel()
    {
        // ErrorNames turns the integer Kind into its name here, and FromXml maps the name back to
        // an integer.
        return string.Format(ResourceStrings.GetString(181237), ErrorNames.Instance[Kind], Amount);
    }

    public static Shortcut FromXml(XmlNode node)
    {
        return new Shortcut
        {
            Kind = ErrorNames.Instance[node[ResourceStrings.GetString(182922)].InnerText],
            Amount = ushort.Parse(node[ResourceStrings.GetString(182975)].InnerText)
        };
    }

    public string ToSummary()
    {
        return string.Format(ResourceStrings.GetString(182870), ErrorNames.Instance[Kind], Amount);
    }

    public override bool Equals(object other)
    {
        if (null == other)
            return false;

        if (ReferenceEquals(this, other))
            return true;

        if (other.GetType() != GetType())
            return false;

        return EqualsCore(other as Shortcut);
    }

    protected bool EqualsCore(Shortcut other)
    {
        return Kind == other.Kind && Amount == other.Amount;
    }

    public override int GetHashCode()
    {
        // Multiplication binds tighter than XOR, so Amount's hash is XORed in after the multiply.
        // Both fields that Equals compares take part in the hash.
        return (unchecked((int)2166136261 * 16777619) ^ Kind.GetHashCode()) * 16777619 ^ Amount.GetHashCode();
    }

    public int Kind = 2;

    public static Dictionary<int, ushort> Steps = new Dictionary<int, ushort>() { [0] = 90, [1] = 180 };

    public static ushort Limit = 730;
}
