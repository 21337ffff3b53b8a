/*
 * Holds request fields that Render turns into a RestoreRequest XML string and Parse reads back
 * from XML. Render writes each of Title, Summary, Text and Raw only when it is non-empty, so an
 * instance built by either public constructor emits just its own group. Parse fills a fresh
 * instance from whichever child elements exist and leaves the rest null or zero.
 */
using System.Text;

internal sealed class Criteria
{
    public string Title;
    public string Summary;
    public string Text;
    public int Option;
    public string Raw;

    public bool HasText => !string.IsNullOrEmpty(Text);

    /// <summary>
    /// Only Parse uses this constructor, and it then sets the fields one by one from the XML.
    /// </summary>
    private Criteria()
    {
    }

    public Criteria(string title, string summary)
    {
        Title = title;
        Summary = summary;
    }

    public Criteria(string text, int option)
    {
        Text = text;
        Option = option;
    }

    public string Render()
    {
        var sb = new StringBuilder();

        sb.Append("<RestoreRequest>");

        if (!string.IsNullOrEmpty(Title))
        {
            sb.Append("<VersionId>");
            sb.AppendFormat("<![CDATA[{0}]]>", Title);
            sb.Append("</VersionId>");
        }

        if (!string.IsNullOrEmpty(Summary))
        {
            sb.Append("<GlacierJobParameters>");
            sb.AppendFormat("<Tier>{0}</Tier>", Summary);
            sb.Append("</GlacierJobParameters>");
        }

        if (!string.IsNullOrEmpty(Text))
        {
            sb.Append(ResourceStrings.GetString(159054));
            sb.AppendFormat("<Days>{0}</Days>", Text);

            // Option appends the literal %0A once for 1 and twice for 2. Any other value,
            // including the default 0, adds nothing.
            if (1 == Option)
                sb.AppendFormat("%0A");

            if (2 == Option)
                sb.AppendFormat("%0A%0A");

            sb.Append(ResourceStrings.GetString(154124));
        }

        // Raw is appended verbatim, with no escaping or wrapping.
        if (!string.IsNullOrEmpty(Raw))
            sb.Append(Raw);

        sb.Append("</RestoreRequest>");

        return sb.ToString();
    }

    public static Criteria Parse(string xml)
    {
        var request = new Criteria();

        var parent = XmlLoader.CreateXmlDocument(xml).Root;

        if (parent["VersionId"] != null)
            request.Title = parent["VersionId"][ResourceStrings.GetString(147703)].InnerText;

        if (parent["GlacierJobParameters"] != null)
            request.Summary = parent["GlacierJobParameters"]["Tier"].InnerText;

        if (parent["Days"] != null)
        {
            request.Text = parent["Days"][ResourceStrings.GetString(151382)].InnerText;
            // Option stays 0 unless this child exists and its text matches one of two resource
            // strings, which map to 1 and 2.
            if (parent["Days"][ResourceStrings.GetString(151185)] != null)
            {
                string option = parent["Days"][ResourceStrings.GetString(151185)].InnerText;
                if (ResourceStrings.GetString(142910) == option)
                    request.Option = 1;
                if (ResourceStrings.GetString(142926) == option)
                    request.Option = 2;
            }
        }

        // OuterXml keeps the element's own tags, so Render appends it back as a whole element.
        if (parent[ResourceStrings.GetString(142920)] != null)
            request.Raw = parent[ResourceStrings.GetString(142920)].OuterXml;

        return request;
    }
}
