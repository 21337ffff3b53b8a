/*
 * Base for path filters: each subclass keeps an enabled flag, a kind code, an operator code and a
 * value string, and decides a path with Matches. FromXml reads those four attributes and builds
 * the subclass chosen by kind. ToSettingString writes them back, so each subclass's Value must
 * parse back through its own constructor.
 */
using System.Xml;

internal abstract class Condition
{
    public abstract int[] SupportedOperators
    {
        get;
    }

    public abstract string Value
    {
        get;
    }

    public abstract string DisplayValue
    {
        get;
    }

    public abstract bool Matches(string path);

    public int Kind
    {
        get
        {
            return this.KindCode;
        }
    }

    protected int KindCode;
    public int Operator
    {
        get
        {
            return this.OperatorCode;
        }
    }

    /// <summary>
    /// Starts at 2, but the only constructor overwrites it with the caller's code.
    /// </summary>
    protected int OperatorCode = 2;
    public bool IsEnabled = true;

    public Condition(bool isEnabled, int kindCode, int operatorCode)
    {
        this.IsEnabled = isEnabled;
        this.KindCode = kindCode;
        this.OperatorCode = operatorCode;
    }

    public string ToSettingString()
    {
        // Value is XML-escaped first, so characters such as < and & become entities before
        // formatting.
        return string.Format(ResourceStrings.GetString(106485),
            this.IsEnabled,
            this.KindCode,
            this.OperatorCode,
            System.Security.SecurityElement.Escape(this.Value));
    }

    public static Condition FromXml(XmlNode node)
    {
        // A missing attribute makes the indexer return null, so the InnerText read throws;
        // bool.Parse and int.Parse throw on malformed text.
        bool enabled = bool.Parse(node.Attributes[ResourceStrings.GetString(106300)].InnerText);
        int kind = int.Parse(node.Attributes[ResourceStrings.GetString(106282)].InnerText);
        int operatorCode = int.Parse(node.Attributes[ResourceStrings.GetString(106277)].InnerText);
        string value = node.Attributes[ResourceStrings.GetString(106321)].InnerText;
        switch (kind)
        {
            case 0:
                return new RegexCondition(enabled,
                    operatorCode,
                    value);
            case 1:
                return new NumericCondition(enabled,
                    operatorCode,
                    value);
            case 2:
                return new FileAttributeFilter(enabled,
                    operatorCode,
                    value);
            case 3:
                return new DateTimeCondition(enabled,
                    operatorCode,
                    value);
            case 4:
                return new DateTimeAltCondition(enabled,
                    operatorCode,
                    value);
            // Kinds outside 0 to 4 log a warning and return null, so callers must handle a null
            // condition.
            default:
                Logger.LogWarning(ResourceStrings.GetString(106318) + kind.ToString());
                break;
        }

        return null;
    }
}
