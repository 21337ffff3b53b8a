using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

///<summary>One page of text, with the data it is decoded from, can locate previous\next pages.</summary>
sealed class PageInfo
{
	byte[] _a; //page data
	long _begin; //file offset of _a[0]
	long _end; //file offset of page start
	int _delta; //page length in bytes

	//the rest are constant across pages
	long _fileLength; //total length
	long _pageSize;
	Dictionary<string, string> _r;
	TextDecoder _encoding; //character encoding
	string _filename; //source name, for content heuristics

	string _text;

	public PageInfo(byte[] a, long b, long c, int d, long e, long f, Dictionary<string, string> g, TextDecoder h, string i)
	{
		_a=a;
		_begin=b;
		_end=c;
		_delta=d;
		_fileLength=e;
		_pageSize=f;
		_r=g;
		_encoding=h;
		_filename=i;
	}

	///<summary>Page data.</summary>
	public byte[] Data => _a;

	///<summary>Page start file offset.</summary>
	public long Offset => _end;

	///<summary>Page length in bytes.</summary>
	public int ChunkLength => _delta;

	///<summary>Total length.</summary>
	public long TotalLength => _fileLength;

	///<summary>Max page length.</summary>
	public long PageSize => _pageSize;

	///<summary>1-based page number.</summary>
	public long PageNumber => _end/_pageSize+1;

	///<summary>Page count, at least 1.</summary>
	public long PageCount => _fileLength!=0? (_fileLength-1)/_pageSize+1: 1;

	///<summary>Headers of the source.</summary>
	public Dictionary<string, string> Options => _r;

	///<summary>Character encoding for text decoding in next pages.</summary>
	public TextDecoder Decoder => _encoding;

	///<summary>Source name, for file content type heuristics.</summary>
	public string SourceName => _filename;

	///<summary>True: data holds the whole source.</summary>
	public bool IsWhole => _begin==0 && _a.Length==_fileLength;

	///<summary>True: text before.</summary>
	public bool HasPrevious => _end>0;

	///<summary>True: text after.</summary>
	public bool HasNext => _delta<_fileLength-_end;

	///<summary>Previous page start file offset.</summary>
	public long PreviousOffset => Math.Max(0, _end-_pageSize);

	public long EndOffset
	{
		get
		{
			if (!HasNext)
				return _end;
			return _end+_delta;
		}
	}

	///<summary>Last page start file offset.</summary>
	public long LastPageOffset
	{
		get
		{
			if (_fileLength!=0)
				return (_fileLength-1)/_pageSize*_pageSize;
			return 0;
		}
	}

	///<summary>Page start index in data.</summary>
	public int TextLength
	{
		get => checked((int)(_end-_begin));
	}

	///<summary>Decoded page text, cached.</summary>
	public string Text => _text ?? (_text=_encoding.GetText(_a, _begin, _end, _delta));

	///<summary>Same data, page at the given offset.</summary>
	public PageInfo Truncate(long length)
	{
		return new PageInfo(_a, _begin, length, (int)Math.Min(_pageSize, _fileLength-length), _fileLength, _pageSize, _r, _encoding, _filename);
	}
}
