/*
 * A single shared text view held in static fields. CreateView must run first, because every other
 * display method writes to the panel and box it builds. SetText shows text and hides the image and
 * CSV previews, and ShowHexDump formats bytes into rows first. Two link labels inside the box
 * raise OpenRequested and CloseRequested. The Is methods classify content from a header dictionary
 * and a name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

static class TextViewer
{
	static TextBoxBase _box;
	static Panel _panel;
	static HelpLinkLabel _btnFirst;
	static HelpLinkLabel _btnLast;

	public static EventHandler OpenRequested, CloseRequested;

	///<summary>Creates a text-containing workspace control.</summary>
	public static Control CreateView()
	{
		_panel=new Panel { Dock=DockStyle.Fill };
		_box=new ReadOnlyTextBox { Dock=DockStyle.Fill };
		// The lambdas read OpenRequested and CloseRequested at click time, so handlers can be
		// assigned after the view is built.
		_box.Controls.Add(_btnFirst=new HelpLinkLabel { Visible=false, Text=ResourceStrings.GetString(126025), Font=_box.Font, AutoSize=true
			, e=(_, _2)=>OpenRequested?.Invoke(_, _2)
		});
		_box.Controls.Add(_btnLast=new HelpLinkLabel { Visible=false, Text=ResourceStrings.GetString(119714), Font=_box.Font, AutoSize=true
			, e=(_, _2)=>CloseRequested?.Invoke(_, _2)
		});
		_panel.Controls.Add(_box);
		_box.BringToFront();
		return _panel;
	}

	public static bool IsValidText(Dictionary<string, string> r, byte[] a)
	{
		return CheckText(r, a, TextDecoder.Detect(a, r));
	}

	static bool CheckText(Dictionary<string, string> r, byte[] a, TextDecoder decoder)
	{
		// Decodes the whole buffer as a page at file offset 0, so GetText skips any detected BOM
		// before the printable check.
		return decoder.IsPrintable(decoder.GetText(a, 0, 0, a.Length), r);
	}

	public static bool IsCompressedFile(Dictionary<string, string> a, string filename)
	{
		// A header ending with the given suffix decides true. Otherwise, or when the header is
		// absent, the file name's ending decides, and a null or empty name gives false.
		if (!DictionaryHelper.n(a, ResourceStrings.GetString(119797), out string c) || !c.EndsWith(ResourceStrings.GetString(119568), StringComparison.InvariantCultureIgnoreCase))
		{
			if (string.IsNullOrEmpty(filename)) return false;
			return filename.EndsWith(ResourceStrings.GetString(119578), StringComparison.InvariantCultureIgnoreCase);
		}
		return true;
	}

	public static bool IsArchiveFile(Dictionary<string, string> a, string filename)
	{
		if (!DictionaryHelper.n(a, ResourceStrings.GetString(119556), out string c) || !c.EndsWith(ResourceStrings.GetString(119587), StringComparison.InvariantCultureIgnoreCase))
		{
			if (string.IsNullOrEmpty(filename)) return false;
			return filename.EndsWith(ResourceStrings.GetString(119460), StringComparison.InvariantCultureIgnoreCase);
		}
		return true;
	}

	public static void SetText(string a)
	{
		// NUL characters are swapped for a visible symbol before display.
		a=a.Replace('\0', '␀');
		_box.Text=a.Contains(ResourceStrings.GetString(118602))?a: a.Replace(ResourceStrings.GetString(118626), ResourceStrings.GetString(118602));
		_box.Visible=true;
		_panel.Visible=true;
		_panel.BringToFront();
		ImagePreview.HideViewer();
		CsvPreviewPanel.SetViewVisible(false);
	}

	public static void ShowHexDump(byte[] a, int i = 0, int count = -1, long startOffset = 0)
	{
		SetText(FormatHexDump(a, i, count, startOffset));
	}

	///<summary>Shows the link after the end of the first text line.</summary>
	static void PositionLink(HelpLinkLabel b, bool v)
	{
		b.Visible=v;
		if (v)
		{
			// The anchor is the last character of the first line. For a non-empty line, the link
			// shifts right by the width difference of two measured strings.
			int w = _box.Lines?.FirstOrDefault()?.Length??0;
			Point p=_box.GetPositionFromCharIndex(Math.Max(0, w-1));
			if (w > 0)
			{
				Size z=TextRenderer.MeasureText(ResourceStrings.GetString(118458), _box.Font);
				int delta=z.Width-TextRenderer.MeasureText(ResourceStrings.GetString(118440), _box.Font).Width;
				p.Offset(delta, 0);
			}
			b.Location=p;
			b.BackColor=_box.BackColor;
		}
	}

	public static void SetTopLinkVisible(bool a) => PositionLink(_btnFirst, a);
	public static void SetBottomLinkVisible(bool a) => PositionLink(_btnLast, a);

	public static void HidePanel() => _panel.Visible=false;

	///<summary>startOffset = file offset of the first dumped byte.</summary>
	static string FormatHexDump(byte[] a, int i, int count, long startOffset)
	{
		var T = new StringBuilder();
		var S = new StringBuilder();
		int n = 0;
		int row = 0;
		// A negative count dumps to the array's end. Otherwise i+count must not exceed a.Length.
		int e = count<0? a.Length: i+count;
		for (; i<e; i++)
		{
			var o = a[i];
			if (n==0)
				T.AppendFormat(ResourceStrings.GetString(118476), startOffset+row*16L);
			T.AppendFormat(ResourceStrings.GetString(118505), o);
			// Bytes 32 through 128 print as characters, and all others print as '.'.
			S.Append(o<32||o>128? '.': (char)o);
			if (7==n)
				T.Append(ResourceStrings.GetString(118350));
			// On the last byte, the hex column is padded by three spaces per missing byte, and n
			// is forced to 15 so the row closes below. Example: a 5-byte dump reaches here with
			// n=4 and adds 33 spaces.
			if (i+1==e)
			{
				T.Append(new string(' ', (15-n)*3));
				n=15;
			}
			if (15==n++)
			{
				T.AppendFormat(ResourceStrings.GetString(118348), S.ToString());
				S.Length=0;
				n=0;
				row++;
			}
		}
		return T.ToString();
	}
}
