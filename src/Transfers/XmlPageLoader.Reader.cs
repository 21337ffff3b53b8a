// XmlPageLoader's part that opens the saved queue: the queue file, or its backup when only that is left.
using System.IO;
using System.Xml;

internal sealed partial class XmlPageLoader
{
    /// <summary>A reader of the saved queue, checked first; null when no queue was saved.</summary>
    private XmlReader OpenReader()
    {
        string path = File.Exists(this.DataFilePath) ? this.DataFilePath : File.Exists(this.TempFilePath) ? this.TempFilePath : null;
        return path == null ? null : this.OpenCheckedReader(path);
    }
}
