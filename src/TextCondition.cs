using System;
using System.Security;
using System.Text;
using System.Xml;

internal sealed class TextCondition : ConditionBase
{
    public int Mode;
    public string Text = string.Empty;
    public bool Negated = true;

    public override int KindIndex { get { return 1; } }

    protected override string ReadBody()
    {
        StringBuilder builder = new StringBuilder();
        builder.AppendFormat(ResourceStrings.GetString(193792), ResourceStrings.GetString(193796));
        builder.AppendFormat(ResourceStrings.GetString(194028), ResourceStrings.GetString(193802), Mode);
        builder.AppendFormat(ResourceStrings.GetString(194028), ResourceStrings.GetString(193821), SecurityElement.Escape(Text));
        builder.AppendFormat(ResourceStrings.GetString(194028), ResourceStrings.GetString(193794), Negated);
        builder.AppendFormat(ResourceStrings.GetString(193819), ResourceStrings.GetString(193796));
        return Convert.ToBase64String(new UTF8Encoding().GetBytes(builder.ToString()));
    }

    public override void WriteBody(string body)
    {
        if (string.IsNullOrEmpty(body))
            return;

        XmlElement root = XmlLoader.CreateXmlDocument(new UTF8Encoding().GetString(Convert.FromBase64String(body))).Root;
        if (root[ResourceStrings.GetString(193852)] != null)
            Mode = int.Parse(root[ResourceStrings.GetString(193852)].InnerText);
        if (root[ResourceStrings.GetString(193751)] != null)
            Text = root[ResourceStrings.GetString(193751)].InnerText;
        if (root[ResourceStrings.GetString(193739)] != null)
            Negated = bool.Parse(root[ResourceStrings.GetString(193739)].InnerText);
    }

    public override string Describe()
    {
        return (Mode == 0 ? ResourceStrings.GetString(193737) : Text)
            + ResourceStrings.GetString(193598)
            + (Negated ? ResourceStrings.GetString(193623) : ResourceStrings.GetString(193568));
    }

    public override string Payload
    {
        get
        {
            return base.Payload + ResourceStrings.GetString(193631) + KeyModes.Instance[Mode]
                + ResourceStrings.GetString(193613) + string.Format(ResourceStrings.GetString(195838), Negated);
        }
    }

    protected override bool MatchesCore(StorageEntry other)
    {
        return base.MatchesCore(other)
            && Mode == (other as TextCondition).Mode
            && Text == (other as TextCondition).Text
            && Negated == (other as TextCondition).Negated;
    }

    public override int GetHashCode()
    {
        return ((base.GetHashCode() * 16777619 ^ Mode.GetHashCode()) * 16777619
            ^ (Text == null ? 0 : Text.GetHashCode())) * 16777619
            ^ Negated.GetHashCode();
    }
}
