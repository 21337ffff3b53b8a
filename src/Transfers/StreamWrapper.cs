// StreamWrapper: a gzip stream (RFC 1952) over another stream, compressing what is written or decompressing what is read; k is the header's comment.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

internal sealed class StreamWrapper : Stream
{
    /// <summary>The comment written into the gzip header (set before the first write); read from the header when decompressing.</summary>
    public string k;

    private readonly Stream inner;
    private readonly aiw mode;
    private DeflateStream deflate;
    private uint crc = 0xFFFFFFFFu;
    private long length;
    private bool finished;

    public StreamWrapper(Stream inner, aiw mode)
    {
        this.inner = inner;
        this.mode = mode;
    }

    public override bool CanRead => this.mode == aiw.b;
    public override bool CanWrite => this.mode == aiw.a;
    public override bool CanSeek => false;
    public override long Length => throw new NotSupportedException();
    public override long Position { get => this.length; set => throw new NotSupportedException(); }

    public override void Write(byte[] buffer, int offset, int count)
    {
        if (this.mode != aiw.a)
        {
            throw new NotSupportedException();
        }
        if (this.deflate == null)
        {
            this.WriteHeader();
            this.deflate = new DeflateStream(this.inner, System.IO.Compression.CompressionLevel.Optimal, true);
        }
        this.deflate.Write(buffer, offset, count);
        this.crc = DocumentWriter.UpdateCrc(this.crc, buffer, offset, count);
        this.length += count;
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        if (this.mode != aiw.b)
        {
            throw new NotSupportedException();
        }
        if (this.finished)
        {
            return 0;
        }
        if (this.deflate == null)
        {
            this.ReadHeader();
            this.deflate = new DeflateStream(this.inner, CompressionMode.Decompress, true);
        }
        int read = this.deflate.Read(buffer, offset, count);
        if (read > 0)
        {
            this.crc = DocumentWriter.UpdateCrc(this.crc, buffer, offset, read);
            this.length += read;
            return read;
        }
        this.finished = true;
        this.VerifyTrailer();
        return 0;
    }

    private void WriteHeader()
    {
        byte[] comment = string.IsNullOrEmpty(this.k) ? null : Encoding.GetEncoding(28591).GetBytes(this.k.Replace('\0', ' '));
        int seconds = (int)Math.Max(0, (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds);
        byte[] header = { 0x1f, 0x8b, 8, (byte)(comment != null ? 0x10 : 0), (byte)seconds, (byte)(seconds >> 8), (byte)(seconds >> 16), (byte)(seconds >> 24), 0, 0xFF };
        this.inner.Write(header, 0, header.Length);
        if (comment != null)
        {
            this.inner.Write(comment, 0, comment.Length);
            this.inner.WriteByte(0);
        }
    }

    private int ReadByteOrFail()
    {
        int value = this.inner.ReadByte();
        if (value < 0)
        {
            throw new EndOfStreamException("The gzip stream ends early.");
        }
        return value;
    }

    private string ReadZeroTerminated()
    {
        MemoryStream bytes = new MemoryStream();
        int value;
        while ((value = this.ReadByteOrFail()) != 0)
        {
            bytes.WriteByte((byte)value);
        }
        return Encoding.GetEncoding(28591).GetString(bytes.ToArray());
    }

    private void ReadHeader()
    {
        if (this.ReadByteOrFail() != 0x1f || this.ReadByteOrFail() != 0x8b || this.ReadByteOrFail() != 8)
        {
            throw new InvalidDataException("Not a gzip stream.");
        }
        int flags = this.ReadByteOrFail();
        for (int i = 0; i < 6; i++)
        {
            this.ReadByteOrFail();
        }
        if ((flags & 4) != 0)
        {
            int extra = this.ReadByteOrFail() | (this.ReadByteOrFail() << 8);
            for (int i = 0; i < extra; i++)
            {
                this.ReadByteOrFail();
            }
        }
        if ((flags & 8) != 0)
        {
            this.ReadZeroTerminated();
        }
        if ((flags & 16) != 0)
        {
            this.k = this.ReadZeroTerminated();
        }
        if ((flags & 2) != 0)
        {
            this.ReadByteOrFail();
            this.ReadByteOrFail();
        }
    }

    private void VerifyTrailer()
    {
        // DeflateStream reads ahead, so the trailer is checked only where the stream lets us find it again.
        if (!this.inner.CanSeek)
        {
            return;
        }
        long end = this.inner.Length;
        if (end < 8)
        {
            return;
        }
        long position = this.inner.Position;
        this.inner.Position = end - 8;
        byte[] trailer = new byte[8];
        int done = 0;
        while (done < 8)
        {
            int read = this.inner.Read(trailer, done, 8 - done);
            if (read <= 0)
            {
                break;
            }
            done += read;
        }
        this.inner.Position = position;
        uint storedCrc = BitConverter.ToUInt32(trailer, 0);
        uint storedLength = BitConverter.ToUInt32(trailer, 4);
        if (storedCrc != ~this.crc || storedLength != (uint)this.length)
        {
            throw new InvalidDataException("The gzip stream is damaged (CRC or length).");
        }
    }

    public override void Flush()
    {
        this.deflate?.Flush();
        this.inner.Flush();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.mode == aiw.a)
        {
            if (this.deflate == null)
            {
                this.WriteHeader();
                this.deflate = new DeflateStream(this.inner, System.IO.Compression.CompressionLevel.Optimal, true);
            }
            this.deflate.Dispose();
            byte[] trailer = new byte[8];
            BitConverter.GetBytes(~this.crc).CopyTo(trailer, 0);
            BitConverter.GetBytes((uint)this.length).CopyTo(trailer, 4);
            this.inner.Write(trailer, 0, 8);
            this.inner.Flush();
            if (this.inner.CanSeek)
            {
                this.inner.SetLength(this.inner.Position);
            }
            this.inner.Dispose();
        }
        else if (disposing)
        {
            this.deflate?.Dispose();
            this.inner.Dispose();
        }
        base.Dispose(disposing);
    }

    public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
    public override void SetLength(long value) => throw new NotSupportedException();
}
