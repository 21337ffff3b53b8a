using System;
using System.Text;

sealed class ChangeNotice : BaseRequest
{
    readonly int ordinal;
    readonly Cookie cookie;
    readonly private int kindIndex;

    protected override string BuildName()
    {
        return string.Concat(ResourceStrings.GetString(151269), KindNames.Map[this.kindIndex].ToLower(), ResourceStrings.GetString(151045),
                   string.Format(ResourceStrings.GetString(151043), Identifier, Host, this.ordinal));
    }

    public int Ordinal
    {
        get { return ordinal; }
    }

    public Category Source
    {
        get { return this.cookie.SameSite; }
    }

    public int KindIndex
    {
        get { return this.kindIndex; }
    }

    private string RequestPath
    {
        get
        {
            StringBuilder strB = new StringBuilder();

            strB.Append(ResourceStrings.GetString(151030));
            strB.Append((Category.Strict == this.cookie.SameSite) ? "" :
                                                           string.Format(ResourceStrings.GetString(150803), this.ordinal));

            strB.Append(ResourceStrings.GetString(150786));
            strB.AppendFormat(ResourceStrings.GetString(150843), KindNames.Map[this.kindIndex]);
            strB.Append(ResourceStrings.GetString(150826));
            strB.Append(ResourceStrings.GetString(150850));

            return strB.ToString();
        }
    }

    public ChangeNotice(string name, Cookie cookie, int ordinal, int kindIndex)
    {
        this.ordinal = 1;
        this.kindIndex = 1;

        Identifier = name;
        Host = cookie.Name;
        Token = cookie.Value;

        this.ordinal = ordinal;
        this.cookie = cookie;
        this.kindIndex = kindIndex;

        ResetHeader(ResourceStrings.GetString(150905));
    }

    public override void Execute()
    {
        if (this.IsReady)
            return;

        LogDisplay();

        FetchPost(this.RequestPath, null);

        LogInfo(string.Concat(KindNames.Map[this.kindIndex], ResourceStrings.GetString(150895), Identifier, ResourceStrings.GetString(150663), Host));
    }
}
