// An XmlDocument read from text, a file or a stream (no DTD, no outside entities), with its root and its root's elements.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

internal sealed class XmlLoader : XmlDocument
{
    private XmlLoader()
    {
        this.XmlResolver = null;
    }

    private static readonly XmlReaderSettings ReaderSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };

    public static XmlLoader CreateXmlDocument(string xml)
    {
        using (var reader = new StringReader(xml ?? string.Empty))
            return Read(reader);
    }

    public static new XmlLoader Load(string path)
    {
        using (var reader = new StreamReader(path, true))
            return Read(reader);
    }

    public static XmlLoader b(Stream stream)
    {
        using (var reader = new StreamReader(stream, System.Text.Encoding.UTF8, true, 4096, true))
            return Read(reader);
    }

    private static XmlLoader Read(TextReader text)
    {
        var document = new XmlLoader();
        using (XmlReader reader = XmlReader.Create(text, ReaderSettings))
            document.Load(reader);
        return document;
    }

    public XmlElement Root => this.DocumentElement;

    // The elements directly under the root.
    public IEnumerable<XmlNode> Nodes => this.DocumentElement == null ? Enumerable.Empty<XmlNode>() : this.DocumentElement.ChildNodes.OfType<XmlElement>().Cast<XmlNode>().ToArray();
}
