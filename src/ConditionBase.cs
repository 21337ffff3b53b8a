using System;
using System.Security;
using System.Text;
using System.Xml;

internal abstract class ConditionBase : StorageEntry
{
    public abstract int KindIndex { get; }

    protected abstract string ReadBody();

    public abstract void WriteBody(string body);

    public abstract string Describe();

    public override int Kind { get { return 3; } }

    public static ConditionBase FromEncoded(string encoded)
    {
        return CreateByKind(ReadKindIndex(encoded));
    }

    public static ConditionBase CreateByKind(int kindIndex)
    {
        switch (kindIndex)
        {
            case 0:
                return new EmptyCondition();
            case 1:
                return new TextCondition();
            case 2:
                return new BinaryValue();
            default:
                throw new NotImplementedException(string.Concat(ResourceStrings.GetString(194223),
                    string.Format(ResourceStrings.GetString(193947), kindIndex, StatusTexts.Instance[kindIndex])));
        }
    }

    protected override string ReadPayload()
    {
        StringBuilder builder = new StringBuilder();
        builder.Append(ResourceStrings.GetString(193968));
        builder.AppendFormat(ResourceStrings.GetString(193955), ResourceStrings.GetString(194004), KindIndex);
        builder.AppendFormat(ResourceStrings.GetString(193955), ResourceStrings.GetString(194013), SecurityElement.Escape(Body));
        builder.Append(ResourceStrings.GetString(194002));
        return Convert.ToBase64String(new UTF8Encoding().GetBytes(builder.ToString()));
    }

    protected override void WritePayload(string payload)
    {
        Body = ReadRoot(payload)[ResourceStrings.GetString(194011)].InnerText;
    }

    private static XmlElement ReadRoot(string encoded)
    {
        return XmlLoader.CreateXmlDocument(new UTF8Encoding().GetString(Convert.FromBase64String(encoded))).Root;
    }

    private static int ReadKindIndex(string encoded)
    {
        return int.Parse(ReadRoot(encoded)[ResourceStrings.GetString(193990)].InnerText);
    }

    private string Body
    {
        get { return ReadBody(); }
        set { WriteBody(value); }
    }

    public override string Payload
    {
        get
        {
            return ResourceStrings.GetString(193988) + StatusTexts.Instance.GetText(KindIndex) + ResourceStrings.GetString(193997);
        }
    }

    protected override bool MatchesCore(StorageEntry other)
    {
        return base.MatchesCore(other) && KindIndex == (other as ConditionBase).KindIndex;
    }

    public override int GetHashCode()
    {
        return base.GetHashCode() * 16777619 ^ KindIndex.GetHashCode();
    }
}
