// What an upload does to a file before sending it (compression level, encryption password, processing mode), as set by a rule of kind 2.
using System;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml;

/// <summary>Compression level of an upload: Invalid = the writer's default, 0 = store only, 1 (fastest) to 9 (best).</summary>
internal enum ResultCode
{
    Invalid = -1,
    Store = 0,
    Level1 = 1,
    Level2 = 2,
    Level3 = 3,
    Level4 = 4,
    Level5 = 5,
    Level6 = 6,
    Level7 = 7,
    Level8 = 8,
    Level9 = 9
}

internal sealed class ResponseState
{
    /// <summary>Compression level; above 0 the file is compressed before the upload.</summary>
    public ResultCode Level = ResultCode.Store;

    /// <summary>How the file is processed (0 = in a temporary copy, one at a time).</summary>
    public int Code;

    /// <summary>Password that encrypts the compressed file; empty = not encrypted.</summary>
    public string Message;

    /// <summary>The file is compressed before the upload.</summary>
    public bool IsError => (int)this.Level > 0;

    /// <summary>The file is encrypted with a password before the upload.</summary>
    public bool HasMessage => !string.IsNullOrEmpty(this.Message);

    public string Description
    {
        get
        {
            string text = this.IsError ? "Compression level " + (int)this.Level : "No compression";
            return this.HasMessage ? text + ", encrypted" : text;
        }
    }

    public string ToXml()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<Processing>");
        sb.AppendFormat("<Level>{0}</Level>", (int)this.Level);
        sb.AppendFormat("<Mode>{0}</Mode>", this.Code);
        if (this.HasMessage)
        {
            sb.AppendFormat("<Password>{0}</Password>", SecurityElement.Escape(this.Message));
        }
        sb.Append("</Processing>");
        return sb.ToString();
    }

    public static ResponseState FromXml(string xml)
    {
        XmlDocument document = new XmlDocument();
        document.LoadXml(xml);
        XmlElement root = document.DocumentElement;
        ResponseState state = new ResponseState();
        int number;
        if (int.TryParse(root["Level"]?.InnerText, out number) && number >= -1 && number <= 9)
        {
            state.Level = (ResultCode)number;
        }
        if (int.TryParse(root["Mode"]?.InnerText, out number))
        {
            state.Code = number;
        }
        state.Message = root["Password"]?.InnerText;
        return state;
    }

    /// <summary>The processing of the first enabled rule that matches the bucket and key; none when no rule matches.</summary>
    public static ResponseState Find(string bucket, string key)
    {
        TextSetting rule = RuleStore.FindRules(2, bucket, key).OfType<TextSetting>().FirstOrDefault();
        return rule == null ? new ResponseState() : rule.Data;
    }
}
