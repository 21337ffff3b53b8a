/*
 * Puts images and text on the Windows clipboard and reads text back, reporting failures to the
 * user instead of throwing. An image is offered both as a PNG stream and as a standard bitmap, so
 * pasting programs can pick either format.
 */
using System;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

public static class ClipboardHelper
{
    public static void CopyImageToClipboard(System.Drawing.Image image)
    {
        if (image == null)
        {
            return;
        }

        try
        {
            using MemoryStream memoryStream = new MemoryStream();
            image.Save(memoryStream, ImageFormat.Png);
            // Rewinds after the save so the clipboard reads the PNG from its first byte.
            memoryStream.Position = 0L;
            DataObject dataObject = new DataObject();
            dataObject.SetData("PNG", false, memoryStream);
            dataObject.SetImage(image);
            // Passing true keeps the data on the clipboard after this application exits.
            Clipboard.SetDataObject(dataObject, true);
        }
        catch (Exception arg)
        {
            Logger.LogWarning($"Failed to copy image to clipboard: {arg}");
            MessageBox.Show("Failed to copy image to clipboard");
        }
    }

    public static void CopyText(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return;
        }

        try
        {
            Clipboard.SetText(text);
        }
        catch
        {
            // Shows which process owns the clipboard; "Unknown" covers a null result.
            Process owner = NativeMethods.GetClipboardOwnerProcess();
            string name = owner == null ? "Unknown" : owner.ProcessName;
            MessageBox.Show("Failed to copy text to clipboard. Application '" + name);
        }
    }

    public static string PasteText()
    {
        try
        {
            return Clipboard.GetText();
        }
        catch
        {
            // Failure and an empty clipboard both give an empty string, so callers can't tell them
            // apart.
            return string.Empty;
        }
    }
}
