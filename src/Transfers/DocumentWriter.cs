// DocumentWriter: a ZIP archive (deflate, ZIP64, WinZip AES-256 passwords): uploads pack a file into one, downloads unpack it, the log report zips the logs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

internal sealed class DocumentWriter : IDisposable
{
    /// <summary>Deflate level 1..9; Store (0) keeps the bytes as they are; Invalid (-1) = the default level.</summary>
    public ResultCode rl_ = ResultCode.Invalid;

    /// <summary>When ZIP64 records are written.</summary>
    public CompressionSize rm_ = CompressionSize.Small;

    /// <summary>The archive's comment.</summary>
    public string rn_;

    /// <summary>The encoding of entry names and of the comment (UTF-8 names are flagged as such).</summary>
    public Encoding sa_ = new UTF8Encoding(false);

    /// <summary>How hard a compressed entry is deflated.</summary>
    public CompressionLevel sb_;

    /// <summary>The deflate strategy asked for.</summary>
    public CompressionStrategy rv_;

    /// <summary>Encryption of the entries added to the archive.</summary>
    public aji sh_ = aji.a;

    /// <summary>The password entries are encrypted with when saving, and decrypted with when extracting.</summary>
    public string se_;

    /// <summary>Raised while an entry is written by cr/cq.</summary>
    public event EventHandler<ProgressEventArgs> a;

    /// <summary>Raised while an entry is extracted by bt.</summary>
    public event EventHandler<ajs> c;

    private readonly List<Item> items = new List<Item>();
    private string sourcePath;
    private bool saveStopped;

    private const int LocalSignature = 0x04034b50;
    private const int CentralSignature = 0x02014b50;
    private const int EndSignature = 0x06054b50;
    private const int Zip64EndSignature = 0x06064b50;
    private const int Zip64LocatorSignature = 0x07064b50;
    private const int AesMethod = 99;
    private const int AesIterations = 1000;
    private const int MacLength = 10;

    /// <summary>The archive's entries.</summary>
    public FileStats[] sr_ => this.items.Select(item => item.Stats).ToArray();

    private sealed class Item
    {
        public FileStats Stats;
        public Func<Stream> Open;           // a new entry: opens its content
        public bool OwnsStream;             // the content stream is closed after writing
        public long DataOffset = -1;        // an entry of a read archive: where its stored bytes start
        public long WrittenOffset;          // where its stored bytes start in the last saved output
        public long CompressedSize;
        public uint Crc;
        public int Method;                  // 0 = stored, 8 = deflated (the method inside the encryption)
        public int Flags;
        public int AesStrength;             // 0 = not encrypted, 1/2/3 = AES-128/192/256
        public int AesVendorVersion = 1;
        public DateTime Time;
    }

    // ---- building ---------------------------------------------------------------------------------

    /// <summary>Adds an entry read from a stream when the archive is saved (the stream stays open).</summary>
    public void t(string name, Stream stream)
    {
        this.AddItem(name, DateTime.Now, stream.CanSeek ? stream.Length : -1, () => stream, false);
    }

    /// <summary>Adds an entry with a text (UTF-8).</summary>
    public void r(string name, string text)
    {
        byte[] bytes = new UTF8Encoding(false).GetBytes(text ?? string.Empty);
        this.AddItem(name, DateTime.Now, bytes.Length, () => new MemoryStream(bytes), true);
    }

    /// <summary>Adds a file under a folder of the archive ("" = the root).</summary>
    public void d(string file, string directoryInArchive)
    {
        string folder = (directoryInArchive ?? string.Empty).Replace('\\', '/').Trim('/');
        string name = (folder.Length > 0 ? folder + "/" : string.Empty) + Path.GetFileName(file);
        FileInfo info = new FileInfo(file);
        this.AddItem(name, info.LastWriteTime, info.Length, () => new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), true);
    }

    /// <summary>Removes an entry.</summary>
    public void aw(FileStats entry)
    {
        this.items.RemoveAll(item => item.Stats == entry);
    }

    private void AddItem(string name, DateTime time, long size, Func<Stream> open, bool ownsStream)
    {
        name = name.Replace('\\', '/').TrimStart('/');
        this.items.RemoveAll(item => string.Equals(item.Stats.rb_, name, StringComparison.OrdinalIgnoreCase));
        this.items.Add(new Item
        {
            Stats = new FileStats { rb_ = name, Size = size, qq_ = time, di = name.EndsWith("/") },
            Open = open,
            OwnsStream = ownsStream,
            Time = time
        });
    }

    // ---- saving -----------------------------------------------------------------------------------

    /// <summary>Saves the archive to a file.</summary>
    public void cq(string path)
    {
        bool sameFile = this.sourcePath != null && string.Equals(Path.GetFullPath(path), Path.GetFullPath(this.sourcePath), StringComparison.OrdinalIgnoreCase);
        string target = sameFile ? path + ".tmp" : path;
        this.saveStopped = false;
        using (FileStream stream = new FileStream(target, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
        {
            this.cr(stream);
        }
        if (sameFile && this.saveStopped)
        {
            File.Delete(target);
            return;
        }
        if (sameFile)
        {
            File.Delete(path);
            File.Move(target, path);
            foreach (Item item in this.items.Where(entry => entry.Open == null))
            {
                item.DataOffset = item.WrittenOffset;
            }
        }
    }

    /// <summary>Saves the archive to a seekable stream, from its current position.</summary>
    public void cr(Stream output)
    {
        if (!output.CanSeek)
        {
            throw new NotSupportedException("A ZIP archive is written to a seekable stream.");
        }
        long start = output.Position;
        var central = new List<KeyValuePair<Item, long>>();
        bool forceZip64 = this.rm_ == CompressionSize.Large;
        foreach (Item item in this.items)
        {
            long offset = output.Position - start;
            bool stopped;
            long uncompressed = this.WriteEntry(output, item, forceZip64, out stopped);
            item.Stats.Size = uncompressed;
            central.Add(new KeyValuePair<Item, long>(item, offset));
            if (stopped)
            {
                this.saveStopped = true;
                return;
            }
        }
        long centralStart = output.Position - start;
        BinaryWriter writer = new BinaryWriter(output);
        foreach (var pair in central)
        {
            this.WriteCentralEntry(writer, pair.Key, pair.Value, forceZip64);
        }
        long centralSize = output.Position - start - centralStart;
        bool zip64 = forceZip64 || central.Count >= 0xFFFF || centralStart >= 0xFFFFFFFFL || centralSize >= 0xFFFFFFFFL;
        if (zip64)
        {
            long zip64End = output.Position - start;
            writer.Write(Zip64EndSignature);
            writer.Write(44L);
            writer.Write((ushort)45);
            writer.Write((ushort)45);
            writer.Write(0);
            writer.Write(0);
            writer.Write((long)central.Count);
            writer.Write((long)central.Count);
            writer.Write(centralSize);
            writer.Write(centralStart);
            writer.Write(Zip64LocatorSignature);
            writer.Write(0);
            writer.Write(zip64End);
            writer.Write(1);
        }
        byte[] comment = string.IsNullOrEmpty(this.rn_) ? new byte[0] : this.sa_.GetBytes(this.rn_);
        if (comment.Length > 0xFFFF)
        {
            Array.Resize(ref comment, 0xFFFF);
        }
        writer.Write(EndSignature);
        writer.Write((ushort)0);
        writer.Write((ushort)0);
        writer.Write((ushort)Math.Min(central.Count, 0xFFFF));
        writer.Write((ushort)Math.Min(central.Count, 0xFFFF));
        writer.Write((uint)Math.Min(centralSize, 0xFFFFFFFFL));
        writer.Write((uint)Math.Min(centralStart, 0xFFFFFFFFL));
        writer.Write((ushort)comment.Length);
        writer.Write(comment);
        writer.Flush();
        output.SetLength(output.Position);
    }

    private bool UsesUtf8 => this.sa_ is UTF8Encoding || this.sa_.CodePage == 65001;

    private byte[] EncodeName(string name) => this.sa_.GetBytes(name);

    /// <summary>Writes one entry (local header, data); returns its uncompressed size. stopped: a progress handler cancelled.</summary>
    private long WriteEntry(Stream output, Item item, bool forceZip64, out bool stopped)
    {
        stopped = false;
        byte[] name = this.EncodeName(item.Stats.rb_);
        bool directory = item.Stats.di;
        if (item.Open != null)
        {
            item.Method = directory || this.rl_ == ResultCode.Store ? 0 : 8;
            item.AesStrength = this.sh_ == aji.d && !directory ? 3 : 0;
            item.AesVendorVersion = 1;
            item.Flags = (item.AesStrength > 0 ? 1 : 0) | (this.UsesUtf8 ? 0x800 : 0);
        }
        long knownSize = item.Open != null ? item.Stats.Size : item.Stats.Size;
        bool zip64 = forceZip64 || knownSize < 0 || knownSize >= 0xFFFF0000L;
        long headerStart = output.Position;
        BinaryWriter writer = new BinaryWriter(output);
        writer.Write(LocalSignature);
        writer.Write((ushort)(item.AesStrength > 0 ? 51 : zip64 ? 45 : 20));
        writer.Write((ushort)item.Flags);
        writer.Write((ushort)(item.AesStrength > 0 ? AesMethod : item.Method));
        writer.Write(ToDosTime(item.Time));
        long crcPosition = output.Position;
        writer.Write(0u);
        writer.Write(zip64 ? 0xFFFFFFFFu : 0u);
        writer.Write(zip64 ? 0xFFFFFFFFu : 0u);
        writer.Write((ushort)name.Length);
        writer.Write((ushort)((zip64 ? 20 : 0) + (item.AesStrength > 0 ? 11 : 0)));
        writer.Write(name);
        long zip64Position = output.Position;
        if (zip64)
        {
            writer.Write((ushort)1);
            writer.Write((ushort)16);
            writer.Write(0L);
            writer.Write(0L);
        }
        if (item.AesStrength > 0)
        {
            WriteAesExtra(writer, item);
        }
        writer.Flush();
        long dataStart = output.Position;
        item.WrittenOffset = dataStart;
        long uncompressed;
        if (item.Open == null)
        {
            uncompressed = item.Stats.Size;
            using (FileStream source = new FileStream(this.sourcePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                source.Position = item.DataOffset;
                CopyBytes(source, output, item.CompressedSize);
            }
        }
        else if (directory)
        {
            uncompressed = 0;
            item.Crc = 0;
        }
        else
        {
            uncompressed = this.WriteContent(output, item, out stopped);
        }
        long compressed = output.Position - dataStart;
        item.CompressedSize = compressed;
        if (!zip64 && (compressed >= 0xFFFFFFFFL || uncompressed >= 0xFFFFFFFFL))
        {
            throw new IOException("The entry " + item.Stats.rb_ + " needs ZIP64 records.");
        }
        long end = output.Position;
        output.Position = crcPosition;
        writer.Write(item.Crc);
        writer.Write(zip64 ? 0xFFFFFFFFu : (uint)compressed);
        writer.Write(zip64 ? 0xFFFFFFFFu : (uint)uncompressed);
        if (zip64)
        {
            output.Position = zip64Position + 4;
            writer.Write(uncompressed);
            writer.Write(compressed);
        }
        writer.Flush();
        output.Position = end;
        item.Stats.de = end - headerStart;
        return uncompressed;
    }

    private long WriteContent(Stream output, Item item, out bool stopped)
    {
        stopped = false;
        Stream source = item.Open();
        try
        {
            AesCtrStream encryptor = null;
            Stream target = new NonClosingStream(output);
            if (item.AesStrength > 0)
            {
                if (string.IsNullOrEmpty(this.se_))
                {
                    throw new InvalidOperationException("An encrypted entry needs a password.");
                }
                byte[] salt = new byte[SaltLength(item.AesStrength)];
                using (RandomNumberGenerator random = RandomNumberGenerator.Create())
                {
                    random.GetBytes(salt);
                }
                byte[] encryptionKey, macKey, verifier;
                DeriveKeys(this.se_, salt, item.AesStrength, out encryptionKey, out macKey, out verifier);
                output.Write(salt, 0, salt.Length);
                output.Write(verifier, 0, verifier.Length);
                encryptor = new AesCtrStream(target, encryptionKey, macKey, true);
                target = encryptor;
            }
            Stream compressor = item.Method == 8
                ? new System.IO.Compression.DeflateStream(target, this.DeflateLevel, true)
                : target;
            uint crc = 0xFFFFFFFFu;
            long total = 0;
            byte[] buffer = new byte[65536];
            int read;
            while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
            {
                crc = UpdateCrc(crc, buffer, 0, read);
                compressor.Write(buffer, 0, read);
                total += read;
                ProgressEventArgs progress = new ProgressEventArgs(total);
                this.a?.Invoke(this, progress);
                if (progress.j)
                {
                    stopped = true;
                    break;
                }
            }
            if (compressor != target)
            {
                compressor.Dispose();
            }
            if (encryptor != null)
            {
                encryptor.FinishWrite();
                byte[] mac = encryptor.Mac;
                output.Write(mac, 0, MacLength);
            }
            item.Crc = ~crc;
            return total;
        }
        finally
        {
            if (item.OwnsStream)
            {
                source.Dispose();
            }
        }
    }

    private System.IO.Compression.CompressionLevel DeflateLevel
    {
        get
        {
            int level = (int)this.rl_;
            if (this.sb_ == CompressionLevel.Best || level < 0 || level > 3)
            {
                return System.IO.Compression.CompressionLevel.Optimal;
            }
            return System.IO.Compression.CompressionLevel.Fastest;
        }
    }

    private void WriteCentralEntry(BinaryWriter writer, Item item, long offset, bool forceZip64)
    {
        byte[] name = this.EncodeName(item.Stats.rb_);
        bool sizes64 = forceZip64 || item.Stats.Size >= 0xFFFFFFFFL || item.CompressedSize >= 0xFFFFFFFFL || item.Stats.Size < 0;
        bool offset64 = forceZip64 || offset >= 0xFFFFFFFFL;
        int zip64Length = (sizes64 ? 16 : 0) + (offset64 ? 8 : 0);
        writer.Write(CentralSignature);
        writer.Write((ushort)(item.AesStrength > 0 ? 51 : 45));
        writer.Write((ushort)(item.AesStrength > 0 ? 51 : zip64Length > 0 ? 45 : 20));
        writer.Write((ushort)item.Flags);
        writer.Write((ushort)(item.AesStrength > 0 ? AesMethod : item.Method));
        writer.Write(ToDosTime(item.Time));
        writer.Write(item.Crc);
        writer.Write(sizes64 ? 0xFFFFFFFFu : (uint)item.CompressedSize);
        writer.Write(sizes64 ? 0xFFFFFFFFu : (uint)item.Stats.Size);
        writer.Write((ushort)name.Length);
        writer.Write((ushort)((zip64Length > 0 ? 4 + zip64Length : 0) + (item.AesStrength > 0 ? 11 : 0)));
        writer.Write((ushort)0);
        writer.Write((ushort)0);
        writer.Write((ushort)0);
        writer.Write(item.Stats.di ? 0x10 : 0x20);
        writer.Write(offset64 ? 0xFFFFFFFFu : (uint)offset);
        writer.Write(name);
        if (zip64Length > 0)
        {
            writer.Write((ushort)1);
            writer.Write((ushort)zip64Length);
            if (sizes64)
            {
                writer.Write(Math.Max(0, item.Stats.Size));
                writer.Write(item.CompressedSize);
            }
            if (offset64)
            {
                writer.Write(offset);
            }
        }
        if (item.AesStrength > 0)
        {
            WriteAesExtra(writer, item);
        }
    }

    private static void WriteAesExtra(BinaryWriter writer, Item item)
    {
        writer.Write((ushort)0x9901);
        writer.Write((ushort)7);
        writer.Write((ushort)item.AesVendorVersion);
        writer.Write((byte)'A');
        writer.Write((byte)'E');
        writer.Write((byte)item.AesStrength);
        writer.Write((ushort)item.Method);
    }

    // ---- reading ----------------------------------------------------------------------------------

    /// <summary>Whether a file is a readable ZIP archive.</summary>
    public static bool am(string path)
    {
        try
        {
            using (DocumentWriter archive = DocumentWriter.bv(path))
            {
                return true;
            }
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>Whether a password opens every encrypted entry of the archive (true when none is encrypted).</summary>
    public static bool ap(string path, string password)
    {
        using (DocumentWriter archive = DocumentWriter.bv(path))
        using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
        {
            foreach (Item item in archive.items.Where(entry => entry.AesStrength > 0))
            {
                if (string.IsNullOrEmpty(password))
                {
                    return false;
                }
                stream.Position = item.DataOffset;
                byte[] salt = ReadExactly(stream, SaltLength(item.AesStrength));
                byte[] stored = ReadExactly(stream, 2);
                byte[] encryptionKey, macKey, verifier;
                DeriveKeys(password, salt, item.AesStrength, out encryptionKey, out macKey, out verifier);
                if (stored[0] != verifier[0] || stored[1] != verifier[1])
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>Reads an archive's directory.</summary>
    public static DocumentWriter bv(string path)
    {
        DocumentWriter archive = new DocumentWriter { sourcePath = path };
        using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
        {
            archive.ReadDirectory(stream);
        }
        return archive;
    }

    private void ReadDirectory(FileStream stream)
    {
        BinaryReader reader = new BinaryReader(stream);
        long length = stream.Length;
        if (length < 22)
        {
            throw new InvalidDataException("Not a ZIP archive.");
        }
        int tail = (int)Math.Min(length, 22 + 0xFFFF);
        stream.Position = length - tail;
        byte[] buffer = ReadExactly(stream, tail);
        int end = -1;
        for (int i = tail - 22; i >= 0; i--)
        {
            if (buffer[i] == 0x50 && buffer[i + 1] == 0x4b && buffer[i + 2] == 5 && buffer[i + 3] == 6)
            {
                end = i;
                break;
            }
        }
        if (end < 0)
        {
            throw new InvalidDataException("Not a ZIP archive.");
        }
        long endPosition = length - tail + end;
        long count = BitConverter.ToUInt16(buffer, end + 10);
        long centralSize = BitConverter.ToUInt32(buffer, end + 12);
        long centralStart = BitConverter.ToUInt32(buffer, end + 16);
        int commentLength = BitConverter.ToUInt16(buffer, end + 20);
        if (commentLength > 0 && end + 22 + commentLength <= tail)
        {
            this.rn_ = Encoding.UTF8.GetString(buffer, end + 22, commentLength);
        }
        if (endPosition >= 20)
        {
            stream.Position = endPosition - 20;
            if (reader.ReadInt32() == Zip64LocatorSignature)
            {
                reader.ReadInt32();
                long zip64End = reader.ReadInt64();
                stream.Position = zip64End;
                if (reader.ReadInt32() != Zip64EndSignature)
                {
                    throw new InvalidDataException("Damaged ZIP64 directory.");
                }
                reader.ReadInt64();
                reader.ReadUInt16();
                reader.ReadUInt16();
                reader.ReadInt32();
                reader.ReadInt32();
                reader.ReadInt64();
                count = reader.ReadInt64();
                centralSize = reader.ReadInt64();
                centralStart = reader.ReadInt64();
            }
        }
        if (centralStart + centralSize > length)
        {
            throw new InvalidDataException("Damaged ZIP directory.");
        }
        stream.Position = centralStart;
        for (long index = 0; index < count; index++)
        {
            if (reader.ReadInt32() != CentralSignature)
            {
                throw new InvalidDataException("Damaged ZIP directory.");
            }
            reader.ReadUInt16();
            reader.ReadUInt16();
            int flags = reader.ReadUInt16();
            int method = reader.ReadUInt16();
            uint dosTime = reader.ReadUInt32();
            uint crc = reader.ReadUInt32();
            long compressed = reader.ReadUInt32();
            long uncompressed = reader.ReadUInt32();
            int nameLength = reader.ReadUInt16();
            int extraLength = reader.ReadUInt16();
            int entryCommentLength = reader.ReadUInt16();
            reader.ReadUInt16();
            reader.ReadUInt16();
            uint attributes = reader.ReadUInt32();
            long offset = reader.ReadUInt32();
            byte[] nameBytes = reader.ReadBytes(nameLength);
            byte[] extra = reader.ReadBytes(extraLength);
            reader.ReadBytes(entryCommentLength);
            Item item = new Item
            {
                Flags = flags,
                Method = method,
                Crc = crc,
                Time = FromDosTime(dosTime)
            };
            for (int position = 0; position + 4 <= extra.Length;)
            {
                int id = BitConverter.ToUInt16(extra, position);
                int size = BitConverter.ToUInt16(extra, position + 2);
                int field = position + 4;
                if (id == 1)
                {
                    if (uncompressed == 0xFFFFFFFFL && field + 8 <= extra.Length) { uncompressed = BitConverter.ToInt64(extra, field); field += 8; }
                    if (compressed == 0xFFFFFFFFL && field + 8 <= extra.Length) { compressed = BitConverter.ToInt64(extra, field); field += 8; }
                    if (offset == 0xFFFFFFFFL && field + 8 <= extra.Length) { offset = BitConverter.ToInt64(extra, field); }
                }
                else if (id == 0x9901 && size >= 7)
                {
                    item.AesVendorVersion = BitConverter.ToUInt16(extra, field);
                    item.AesStrength = extra[field + 4];
                    item.Method = BitConverter.ToUInt16(extra, field + 5);
                }
                position += 4 + size;
            }
            if (method == AesMethod && item.AesStrength == 0)
            {
                throw new NotSupportedException("Unknown encryption of a ZIP entry.");
            }
            string name = (flags & 0x800) != 0 ? Encoding.UTF8.GetString(nameBytes) : LegacyEncoding.GetString(nameBytes);
            item.CompressedSize = compressed;
            item.Stats = new FileStats
            {
                rb_ = name,
                Size = uncompressed,
                qq_ = item.Time,
                di = name.EndsWith("/") || (attributes & 0x10) != 0
            };
            long back = stream.Position;
            stream.Position = offset;
            if (reader.ReadInt32() != LocalSignature)
            {
                throw new InvalidDataException("Damaged ZIP entry " + name + ".");
            }
            stream.Position = offset + 26;
            int localName = reader.ReadUInt16();
            int localExtra = reader.ReadUInt16();
            item.DataOffset = offset + 30 + localName + localExtra;
            item.Stats.de = item.DataOffset - offset + compressed + 46 + nameLength + extraLength;
            stream.Position = back;
            this.items.Add(item);
        }
    }

    private static Encoding LegacyEncoding
    {
        get
        {
            try
            {
                return Encoding.GetEncoding(437);
            }
            catch (Exception)
            {
                return Encoding.UTF8;
            }
        }
    }

    /// <summary>Extracts every entry below a folder; entries whose names lead out of it are left out.</summary>
    public void bt(string directory, aju existing)
    {
        string root = Path.GetFullPath(directory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        using (FileStream stream = new FileStream(this.sourcePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
        {
            foreach (Item item in this.items)
            {
                string target = Path.GetFullPath(Path.Combine(root, item.Stats.rb_.Replace('/', Path.DirectorySeparatorChar)));
                if (!target.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                if (item.Stats.di)
                {
                    Directory.CreateDirectory(target);
                    continue;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                if (File.Exists(target) && existing == aju.a)
                {
                    throw new IOException("The file already exists: " + target);
                }
                using (FileStream output = new FileStream(target, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    if (!this.Extract(stream, item, output))
                    {
                        return;
                    }
                }
                File.SetLastWriteTime(target, item.Time);
            }
        }
    }

    /// <summary>Writes an entry's content; false when a progress handler stopped it.</summary>
    private bool Extract(Stream archive, Item item, Stream output)
    {
        archive.Position = item.DataOffset;
        Stream data = new LimitedStream(archive, item.CompressedSize);
        AesCtrStream decryptor = null;
        byte[] storedMac = null;
        if (item.AesStrength > 0)
        {
            if (string.IsNullOrEmpty(this.se_))
            {
                throw new InvalidOperationException("The entry " + item.Stats.rb_ + " is encrypted: a password is needed.");
            }
            int saltLength = SaltLength(item.AesStrength);
            byte[] salt = ReadExactly(archive, saltLength);
            byte[] verifier = ReadExactly(archive, 2);
            byte[] encryptionKey, macKey, expected;
            DeriveKeys(this.se_, salt, item.AesStrength, out encryptionKey, out macKey, out expected);
            if (verifier[0] != expected[0] || verifier[1] != expected[1])
            {
                throw new InvalidDataException("Wrong password for " + item.Stats.rb_ + ".");
            }
            long encrypted = item.CompressedSize - saltLength - 2 - MacLength;
            decryptor = new AesCtrStream(new LimitedStream(archive, encrypted), encryptionKey, macKey, false);
            data = decryptor;
            storedMac = null;
        }
        Stream content = item.Method == 8
            ? new System.IO.Compression.DeflateStream(data, System.IO.Compression.CompressionMode.Decompress, true)
            : item.Method == 0 ? data : throw new NotSupportedException("Unsupported compression method " + item.Method + " of " + item.Stats.rb_ + ".");
        uint crc = 0xFFFFFFFFu;
        long total = 0;
        byte[] buffer = new byte[65536];
        int read;
        while ((read = content.Read(buffer, 0, buffer.Length)) > 0)
        {
            output.Write(buffer, 0, read);
            crc = UpdateCrc(crc, buffer, 0, read);
            total += read;
            ajs progress = new ajs(total);
            this.c?.Invoke(this, progress);
            if (progress.j)
            {
                return false;
            }
        }
        if (decryptor != null)
        {
            byte[] buffer2 = new byte[4096];
            while (decryptor.Read(buffer2, 0, buffer2.Length) > 0)
            {
            }
            storedMac = ReadExactly(archive, MacLength);
            byte[] mac = decryptor.Mac;
            for (int i = 0; i < MacLength; i++)
            {
                if (mac[i] != storedMac[i])
                {
                    throw new InvalidDataException("The entry " + item.Stats.rb_ + " is damaged (authentication code).");
                }
            }
        }
        if ((item.AesStrength == 0 || item.AesVendorVersion == 1) && ~crc != item.Crc)
        {
            throw new InvalidDataException("The entry " + item.Stats.rb_ + " is damaged (CRC).");
        }
        return true;
    }

    public void Dispose()
    {
        foreach (Item item in this.items)
        {
            item.Open = null;
        }
    }

    // ---- helpers ----------------------------------------------------------------------------------

    private static int SaltLength(int strength) => strength == 1 ? 8 : strength == 2 ? 12 : 16;

    private static void DeriveKeys(string password, byte[] salt, int strength, out byte[] encryptionKey, out byte[] macKey, out byte[] verifier)
    {
        int keyLength = strength == 1 ? 16 : strength == 2 ? 24 : 32;
        using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(password), salt, AesIterations))
        {
            byte[] bytes = derive.GetBytes(keyLength * 2 + 2);
            encryptionKey = new byte[keyLength];
            macKey = new byte[keyLength];
            verifier = new byte[2];
            Buffer.BlockCopy(bytes, 0, encryptionKey, 0, keyLength);
            Buffer.BlockCopy(bytes, keyLength, macKey, 0, keyLength);
            Buffer.BlockCopy(bytes, keyLength * 2, verifier, 0, 2);
        }
    }

    private static byte[] ReadExactly(Stream stream, int count)
    {
        byte[] bytes = new byte[count];
        int done = 0;
        while (done < count)
        {
            int read = stream.Read(bytes, done, count - done);
            if (read <= 0)
            {
                throw new EndOfStreamException();
            }
            done += read;
        }
        return bytes;
    }

    private static void CopyBytes(Stream source, Stream target, long count)
    {
        byte[] buffer = new byte[65536];
        while (count > 0)
        {
            int read = source.Read(buffer, 0, (int)Math.Min(buffer.Length, count));
            if (read <= 0)
            {
                throw new EndOfStreamException();
            }
            target.Write(buffer, 0, read);
            count -= read;
        }
    }

    private static readonly uint[] CrcTable = BuildCrcTable();

    private static uint[] BuildCrcTable()
    {
        uint[] table = new uint[256];
        for (uint n = 0; n < 256; n++)
        {
            uint value = n;
            for (int k = 0; k < 8; k++)
            {
                value = (value & 1) != 0 ? 0xEDB88320u ^ (value >> 1) : value >> 1;
            }
            table[n] = value;
        }
        return table;
    }

    internal static uint UpdateCrc(uint crc, byte[] buffer, int offset, int count)
    {
        for (int i = offset; i < offset + count; i++)
        {
            crc = CrcTable[(crc ^ buffer[i]) & 0xFF] ^ (crc >> 8);
        }
        return crc;
    }

    private static uint ToDosTime(DateTime time)
    {
        if (time.Year < 1980)
        {
            time = new DateTime(1980, 1, 1);
        }
        return (uint)(((time.Year - 1980) << 25) | (time.Month << 21) | (time.Day << 16) | (time.Hour << 11) | (time.Minute << 5) | (time.Second / 2));
    }

    private static DateTime FromDosTime(uint value)
    {
        try
        {
            return new DateTime((int)(value >> 25) + 1980, (int)(value >> 21) & 15, (int)(value >> 16) & 31, (int)(value >> 11) & 31, (int)(value >> 5) & 63, (int)(value & 31) * 2);
        }
        catch (ArgumentException)
        {
            return new DateTime(1980, 1, 1);
        }
    }

    /// <summary>WinZip AES: AES in counter mode (little-endian counter from 1), HMAC-SHA1 over the encrypted bytes.</summary>
    private sealed class AesCtrStream : Stream
    {
        private readonly Stream inner;
        private readonly bool writing;
        private readonly ICryptoTransform block;
        private readonly HMACSHA1 hmac;
        private readonly byte[] counter = new byte[16];
        private readonly byte[] keyStream = new byte[16];
        private int used = 16;
        private bool finished;

        public AesCtrStream(Stream inner, byte[] key, byte[] macKey, bool writing)
        {
            this.inner = inner;
            this.writing = writing;
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.ECB;
            aes.Padding = PaddingMode.None;
            aes.Key = key;
            this.block = aes.CreateEncryptor();
            this.hmac = new HMACSHA1(macKey);
        }

        public byte[] Mac
        {
            get
            {
                this.FinishWrite();
                return this.hmac.Hash;
            }
        }

        public void FinishWrite()
        {
            if (!this.finished)
            {
                this.finished = true;
                this.hmac.TransformFinalBlock(new byte[0], 0, 0);
            }
        }

        private void Transform(byte[] buffer, int offset, int count)
        {
            for (int i = offset; i < offset + count; i++)
            {
                if (this.used == 16)
                {
                    for (int k = 0; k < 16 && ++this.counter[k] == 0; k++)
                    {
                    }
                    this.block.TransformBlock(this.counter, 0, 16, this.keyStream, 0);
                    this.used = 0;
                }
                buffer[i] ^= this.keyStream[this.used++];
            }
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            byte[] copy = new byte[count];
            Buffer.BlockCopy(buffer, offset, copy, 0, count);
            this.Transform(copy, 0, count);
            this.hmac.TransformBlock(copy, 0, count, null, 0);
            this.inner.Write(copy, 0, count);
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            int read = this.inner.Read(buffer, offset, count);
            if (read > 0)
            {
                this.hmac.TransformBlock(buffer, offset, read, null, 0);
                this.Transform(buffer, offset, read);
            }
            return read;
        }

        public override bool CanRead => !this.writing;
        public override bool CanSeek => false;
        public override bool CanWrite => this.writing;
        public override long Length => throw new NotSupportedException();
        public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public override void Flush() => this.inner.Flush();
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();
    }

    /// <summary>Reads at most a number of bytes of another stream.</summary>
    private sealed class LimitedStream : Stream
    {
        private readonly Stream inner;
        private long left;

        public LimitedStream(Stream inner, long length)
        {
            this.inner = inner;
            this.left = length;
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            if (this.left <= 0)
            {
                return 0;
            }
            int read = this.inner.Read(buffer, offset, (int)Math.Min(count, this.left));
            this.left -= read;
            return read;
        }

        public override bool CanRead => true;
        public override bool CanSeek => false;
        public override bool CanWrite => false;
        public override long Length => throw new NotSupportedException();
        public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public override void Flush() { }
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();
        public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();
    }

    /// <summary>Writes through to another stream and leaves it open when disposed.</summary>
    private sealed class NonClosingStream : Stream
    {
        private readonly Stream inner;

        public NonClosingStream(Stream inner)
        {
            this.inner = inner;
        }

        public override void Write(byte[] buffer, int offset, int count) => this.inner.Write(buffer, offset, count);
        public override bool CanRead => false;
        public override bool CanSeek => false;
        public override bool CanWrite => true;
        public override long Length => throw new NotSupportedException();
        public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public override void Flush() => this.inner.Flush();
        public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();
    }
}
