/*
 * Reformats a TextBox's content as indented XML on every text change, and leaves the text as it is
 * when it is empty or cannot be parsed and rewritten.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

// TextBox that shows its XML content indented
public class XmlTextBox : TextBox
{
    protected override void OnTextChanged(EventArgs e)
    {
        base.OnTextChanged(e);
        PrettifyXml();
    }

    private void PrettifyXml()
    {
        if (string.IsNullOrEmpty(Text)) return;
        
        // Format the XML with indent
        using (MemoryStream memoryStream = new MemoryStream())
        using (XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.Unicode))
        {
            try
            {
                xmlTextWriter.Formatting = Formatting.Indented;
                XmlLoader.CreateXmlDocument(Text).WriteContentTo(xmlTextWriter);
                xmlTextWriter.Flush();
                memoryStream.Flush();
                memoryStream.Position = 0L;
                // Position was reset to 0 so the reader starts at the written bytes. When the
                // indented text differs, this assignment raises TextChanged and the method runs
                // again on it.
                Text = new StreamReader(memoryStream).ReadToEnd();
            }
            catch { return; }
        }
    }
}
