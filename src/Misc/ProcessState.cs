// ProcessState: the versioning state of a bucket (status 0 Enabled, 1 Suspended, 2 never set; MFA delete), read from and written as S3 VersioningConfiguration XML.
using System.Text;
using System.Xml;

internal sealed class ProcessState
{
    /// <summary>The versioning status: 0 Enabled, 1 Suspended, 2 never set (named by StatusLabels2).</summary>
    public int StatusCode = 2;

    /// <summary>MFA delete is on.</summary>
    public bool Enabled;

    public ProcessState()
    {
    }

    public ProcessState(int statusCode, bool enabled)
    {
        this.StatusCode = statusCode;
        this.Enabled = enabled;
    }

    /// <summary>Versioning is on, as object lock needs it: nothing to change.</summary>
    public bool IsDefault
    {
        get { return this.StatusCode == 0; }
    }

    public static ProcessState Parse(string xml)
    {
        XmlElement root = XmlLoader.CreateXmlDocument(xml).DocumentElement;
        ProcessState state = new ProcessState();
        if (root == null)
        {
            return state;
        }
        XmlElement status = root[ResourceStrings.GetString(147915)];
        state.StatusCode = StatusLabels2.Instance[status == null ? null : status.InnerText];
        XmlElement mfaDelete = root["MfaDelete"];
        state.Enabled = mfaDelete != null && mfaDelete.InnerText == ResourceStrings.GetString(148079);
        return state;
    }

    public string ToXml()
    {
        StringBuilder builder = new StringBuilder();
        builder.Append("<VersioningConfiguration xmlns=\"http://s3.amazonaws.com/doc/2006-03-01/\">");
        builder.Append(ResourceStrings.GetString(139456) + StatusLabels2.Instance[this.StatusCode] + ResourceStrings.GetString(139511));
        if (this.Enabled)
        {
            builder.Append("<MfaDelete>" + ResourceStrings.GetString(148079) + "</MfaDelete>");
        }
        builder.Append("</VersioningConfiguration>");
        return builder.ToString();
    }

    public override string ToString()
    {
        return StatusLabels2.Instance[this.StatusCode];
    }
}
