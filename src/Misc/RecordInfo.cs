// RecordInfo: name and location of one item in a details answer (DetailLoaderTask), read by RecordFactory.
using System.Xml;

internal class RecordInfo
{
    public string Name = string.Empty;
    public string Location = string.Empty;

    /// <summary>Fills Name and Location from the first element of the answer that has a Name.</summary>
    protected void Read(string xml)
    {
        XmlElement root = XmlLoader.CreateXmlDocument(xml).DocumentElement;
        if (root == null)
            return;
        XmlElement item = root["Name"] != null ? root : root.SelectSingleNode("//*[*[local-name()='Name']]") as XmlElement;
        if (item != null)
            Name = item["Name"].InnerText;
        XmlNode location = (item ?? root).SelectSingleNode("*[local-name()='Location' or local-name()='LocationConstraint' or local-name()='Region']")
            ?? root.SelectSingleNode("//*[local-name()='Location' or local-name()='LocationConstraint' or local-name()='Region']");
        if (location != null)
            Location = location.InnerText;
    }
}

/// <summary>Reads a details answer into a RecordInfo.</summary>
internal sealed class RecordFactory
{
    public RecordInfo Record { get; private set; }

    public static RecordFactory Parse(string xml)
    {
        return new RecordFactory { Record = ParsedRecord.From(xml) };
    }

    private sealed class ParsedRecord : RecordInfo
    {
        public static ParsedRecord From(string xml)
        {
            ParsedRecord record = new ParsedRecord();
            record.Read(xml);
            return record;
        }
    }
}
