/*
 * Wraps an integer mode value. Parse reads the value by looking up a named child element's text in
 * ModeLookup2, and ToLabel renders the value's name between two resource strings for upload.
 */
using System.Xml;

internal sealed class ModeSetting
{
    public int Value { get; private set; }

    public bool IsOn => 1 == Value;

    public ModeSetting()
    {
    }

    public ModeSetting(int value)
    {
        Value = value;
    }

    public string ToLabel()
    {
        return string.Concat(ResourceStrings.GetString(141228), ModeLookup2.Instance[Value], ResourceStrings.GetString(141096));
    }

    public static ModeSetting Parse(string xml)
    {
        XmlElement element = XmlLoader.CreateXmlDocument(xml).Root[ResourceStrings.GetString(141169)];
        if (element != null)
            return new ModeSetting(ModeLookup2.Instance[element.InnerText]);

        // A missing element yields -1 rather than the default 0, so IsOn stays false.
        return new ModeSetting(-1);
    }
}
