using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

///<summary>Decodes text data with an encoding detected from a BOM or the content type.</summary>
sealed class TextDecoder //encoding with BOM length, char step and byte order
{
	readonly Encoding _enc;
	readonly int _max;
	readonly int _step;
	readonly bool _flip;

	public TextDecoder(Encoding a, int b, int c=1, bool d=false) { _enc=a; _max=b; _step=c; _flip=d; }

	public static TextDecoder Detect(byte[] a, Dictionary<string, string> b)
	{
		// The UTF-32 little-endian BOM starts with the same two bytes as the UTF-16 little-endian
		// BOM, so it must be tested first.
		if (a.Take(4).SequenceEqual(new byte[] { 0xFF, 0xFE, 0x00, 0x00 }))
			return new TextDecoder(new UTF32Encoding(false, false), 4, 4);
		if (a.Take(4).SequenceEqual(new byte[] { 0x00, 0x00, 0xFE, 0xFF }))
			return new TextDecoder(new UTF32Encoding(true, false), 4, 4, true);
		if (a.Take(3).SequenceEqual(new byte[] { 0xEF, 0xBB, 0xBF }))
			return new TextDecoder(new UTF8Encoding(false), 3, 1);
		if (a.Take(2).SequenceEqual(new byte[] { 0xFF, 0xFE }))
			return new TextDecoder(new UnicodeEncoding(false, false), 2, 2);
		if (a.Take(2).SequenceEqual(new byte[] { 0xFE, 0xFF }))
			return new TextDecoder(new UnicodeEncoding(true, false), 2, 2, true);

		DictionaryHelper.n(b, ResourceStrings.GetString(118389), out var c);
		if (c is null)
			c="";
		// Skip(1) drops the media type, so only the parameters after the first ';' are searched.
		foreach (var part in c.Split(';').Skip(1))
		{
			var t = part.Trim();
			if (!t.StartsWith(ResourceStrings.GetString(118392), StringComparison.OrdinalIgnoreCase)) continue;
			try
			{
				// Substring(8) drops exactly 8 characters, so the prefix matched above must be
				// that long. An unknown charset throws ArgumentException, and the next parameter
				// is tried.
				var e = Encoding.GetEncoding(t.Substring(8).Trim(' ', '"', '\''));
				// Code pages 1200/1201 are UTF-16 and 12000/12001 are UTF-32. 1201 and 12001 are
				// big-endian, so their chars are read flipped.
				return new TextDecoder(e, 0, e.CodePage==1200||e.CodePage==1201? 2: e.CodePage==12000||e.CodePage==12001? 4: 1,
					e.CodePage==1201||e.CodePage==12001);
			}
			catch (ArgumentException)
			{
			}
		}

		// Without a BOM or a charset, the text is decoded as UTF-8 and there is no BOM to skip.
		return new TextDecoder(new UTF8Encoding(false), 0, 1);
	}

	///<summary>Decodes up to d bytes from file offset c, where a[0] is at file offset b. Skips the BOM at file start and a char cut at the start, and extends the end to a whole char.</summary>
	public string GetText(byte[] a, long b, long c, int d)
	{
		// Throws OverflowException if the offset gap does not fit in an int.
		int i = checked((int)(c-b));
		int e = Math.Min(a.Length, checked(i+d));
		if (c==0)
		{
			i=Math.Min(e, _max);
		}
		if (_step==1) //1-byte encoding: just clip if split UTF-8 continuation bytes
		{
			if (_enc.CodePage==Encoding.UTF8.CodePage)
			{
				if (c>0)
					while (i<e && (a[i]&0xC0)==0x80) i++; //skip continuation bytes of a char cut at start
				while (e<a.Length && (a[e]&0xC0)==0x80) e++; //point 1 byte past last char
			}
		}
		if (_step>1) //2- or 4-byte encoding: align start and end to whole chars
		{
			// Chars start _max bytes into the file. For example, with step 2, _max 2, b=0 and i=5:
			// mod=(5-2)%2=1, so i moves to 6.
			long mod = (b+i-_max)%_step;
			if (mod!=0)
			{
				i=Math.Min(e, i+_step-(int)mod); //will have valid char index
			}
			while(e<a.Length && (b+e-_max)%_step!=0) e++; //just go until step
			if (_step==2) //UTF-16: keep surrogate pairs together
			{
				if ((c > 0 && i+1 < e) && char.IsLowSurrogate(ReadChar(a, i))) i+=2; //skip unmatched low
				if ((e >= 2 && e+1 < a.Length) && char.IsHighSurrogate(ReadChar(a, e-2))) e+=2; //include the low surrogate of a pair cut at end
			}
		}
		return _enc.GetString(a, i, Math.Max(0, e-i));
	}

	/// <summary>
	/// _flip selects big-endian byte order. This is only called for 2-byte chars.
	/// </summary>
	char ReadChar(byte[] a, int b) => (char)(_flip? a[b]<<8|a[b+1]: a[b]|a[b+1]<<8);

	///<summary>true: probably text, without replacement chars and with few control chars.</summary>
	public bool IsPrintable(string t, Dictionary<string, string> r)
	{
		DictionaryHelper.n(r, ResourceStrings.GetString(117919), out var contentType);
		if ((contentType??"").StartsWith(ResourceStrings.GetString(117903), StringComparison.OrdinalIgnoreCase)||_max>0) return true; //typed as text, or BOM found
		if (t.Length==0) return true;
		int null_ = 0;
		for (int i = 0; i<t.Length; i++)
		{
			var ch = t[i];
			if (ch=='\xFFFD') return false; //bad byte
			// NUL, CR, LF and tab do not count against the limit.
			if (char.IsControl(ch) && ch!=0 && ch!='\r' && ch!='\n' && ch!='\t') null_++;
		}
		// Multiplying in long avoids overflow. For example, 100 chars allow up to 10 control
		// chars.
		return null_*10L<=t.Length; //at most 10% control chars
	}
}
