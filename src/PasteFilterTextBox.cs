using System;
using System.Windows.Forms;
using System.Security.Permissions;

public class PasteFilterTextBox : TextBox
{
    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    protected override void WndProc(ref Message m)
    {
        // The base handler runs first, so the pasted text is already in Text when it is filtered
        // and reformatted.
        base.WndProc(ref m);
        const int WM_PASTE = 0x302;

        if (m.Msg == WM_PASTE)
        {
			this.Text = RemoveUnPrefix(this.Text, ReplacementValue);
			this.Text = JsonFormatter.Format(Text);
        }
    }

	public void SetFilteredText(string value) => this.Text = JsonFormatter.Format(value);
	
	public string ReplacementValue = string.Empty;
	
	public PasteFilterTextBox()
	{
	}
	
	/// <summary>
	/// Markers are searched in this order, and only the first one found in the text is used.
	/// </summary>
	private static readonly string[] Markers = new string[] { 
   		ResourceStrings.GetString(87160),
   		ResourceStrings.GetString(89039),
   		ResourceStrings.GetString(89085),
   		ResourceStrings.GetString(88860)
	};
	private static string RemoveUnPrefix(string text, string replacement)
	{
		if (string.IsNullOrEmpty(text))
			return text;

		string foundMarker = string.Empty;
		int start = -1;
		
		foreach (var marker in Markers)
		{
			start = text.IndexOf(marker);
			if (start >= 0)
			{
				foundMarker = marker;
				break;
			}
		}
		
		if (start < 0)
			return text;
		
		start += foundMarker.Length;
		
		// The segment runs from just after the marker to the next double quote; with no closing
		// quote nothing changes.
		int end = text.IndexOf('"', start);
		if (end < 0)
			return text;
		string segment = text.Substring(start, end - start);
		
		string prefix = segment;
		// When the segment contains this string, only the part before its first slash is kept, so
		// abc/def gives abc.
		if (segment.Contains(ResourceStrings.GetString(87086)))
		{
			int slash = segment.IndexOf('/');
			prefix = segment.Substring(0, slash);
		}
		
		if (string.IsNullOrWhiteSpace(prefix))
			return text;
		
		// Every occurrence of the prefix anywhere in the text is replaced, not just the one after
		// the marker.
		return text.Replace(prefix, replacement);
	}
}
