/*
 * Provides CRC checksums as HashAlgorithm subclasses plus one standalone CRC-64 routine, all
 * table-driven: each table entry is the register change caused by one byte, precomputed by eight
 * shift-and-conditional-xor steps. Crc32Base and Crc64Algorithm shift right (least significant bit
 * first), start from all ones, complement at the end and emit the result most significant byte
 * first. Crc64Calculator shifts left, starting from and xoring with caller-supplied values that
 * default to zero.
 */
using System.Security.Cryptography;

internal static class Crc64Validator
{
}

internal static class Crc64Checker
{
}

/// <summary>
/// Provides methods to use crc computations.
/// </summary>
internal abstract class Crc32Base : HashAlgorithm
{
    readonly uint[] CrcTable = new uint[256];
    /// <summary>
    /// Starts at the same value Initialize sets, so the first hash needs no Initialize call.
    /// </summary>
    uint crc = 0xFFFFFFFFu;

    /// <summary>
    /// Initializes a new instance of crc service.
    /// </summary>
    /// <param name="polynomial">Polynomial.</param>
    protected Crc32Base(uint polynomial)
    {
        this.HashSizeValue = 32;
        this.BuildTable(polynomial);
    }

    void BuildTable(uint polynomial)
    {
        for(uint i = 0; i < 256; i++)
        {
            uint entry = i;

            for(var j = 0; j < 8; j++)
            {
                // Right-shift form: when the low bit is set the polynomial is xored in after the
                // shift.
                if((entry & 1) != 0) 
                {
                    entry = (entry >> 1) ^ polynomial;
                }
                else 
                {
                    entry >>= 1;
                }
            }

            this.CrcTable[i] = entry;
        }
    }

    public override void Initialize() 
    {
        this.crc = uint.MaxValue;
    }

    /// <summary>
    /// Computes hash.
    /// </summary>
    protected override void HashCore(byte[] src, int ibStart, int cbSize)
    {
        for (var i = ibStart; i < ibStart + cbSize; i++) 
        {
            // The register's low byte xored with the input byte picks the table entry; the
            // register then shifts right one byte and absorbs that entry.
            var index = (src[i] ^ (int)this.crc) & 0xff;
            this.crc = this.crc >> 8 ^ this.CrcTable[index];
        }
    }

    /// <summary>
    /// Gets hash.
    /// </summary>
    protected override byte[] HashFinal()
    {
        byte[] ret = new byte[4];
        // Complements the register, then writes it most significant byte first, e.g. 0x12345678
        // becomes 12 34 56 78.
        var finalCrc = ~this.crc;

        ret[0] = (byte) ((finalCrc >> 24) & (0xff));
        ret[1] = (byte) ((finalCrc >> 16) & (0xff));
        ret[2] = (byte) ((finalCrc >> 8) & (0xff));
        ret[3] = (byte) ((finalCrc) & (0xff));

        this.HashValue = ret;
        return ret;
    }
}

internal sealed class Crc32Ieee : Crc32Base
{
    public Crc32Ieee() : base(0xEDB88320u) {}
}

internal sealed class Crc32Castagnoli : Crc32Base
{
    public Crc32Castagnoli() : base(0x82F63B78u) {}
}

/// <summary>
/// Computes CRC64 values with a most significant bit first table.
/// </summary>
internal sealed class Crc64Calculator
{
    static ulong[] Table;

    static Crc64Calculator()
    {
        Table = new ulong[256];

        for (var i = 0; i < 256; i++) Table[i] = ComputeEntry(i, 4823603603198064275ul);
    }

    static ulong ComputeEntry(int index, ulong polynomial)
    {
        const ulong topBit = 9223372036854775808ul;
        ulong value = (ulong)index << 56;

        for (var i = 0; i < 8; i++)
        {
            if ((value & topBit) != 0ul) value = (value << 1) ^ polynomial;
            else value <<= 1;
        }

        return value;
    }

    static ulong Update(ulong[] table, byte b, ulong crc)
    {
        // The register's top byte xored with the input byte selects the entry; the register shifts
        // left one byte.
        return table[((crc >> 56) ^ b) & 255ul] ^ (crc << 8);
    }

    /// <summary>
    /// Computes CRC64 hash.
    /// </summary>
    public static ulong ComputeCrc64(byte[] crcSource, ulong crc = 0UL, ulong finalXor = 0UL)
    {
        // A null array throws on Length; an empty one returns crc ^ finalXor unchanged, 0 with the
        // defaults.
        for (var i = 0; i < crcSource.Length; i++) 
        {
            crc = Update(Table, crcSource[i], crc);
        }

        return crc ^ finalXor;
    }
}

/// <summary>
/// Implements CRC64 hash algorithm.
/// </summary>
internal sealed class Crc64Algorithm : HashAlgorithm
{
    static readonly ulong[] Table;
    ulong crcInt64;

    static Crc64Algorithm()
    {
        Table = new ulong[256];

        for (uint i = 0; i < 256; i++)
        {
            ulong entry = i;

            for (var j = 0; j < 8; j++)
            {
                if ((entry & 1ul) != 0ul) entry = (entry >> 1) ^ 11127430586519243189ul;
                else entry >>= 1;
            }

            Table[i] = entry;
        }
    }

    public Crc64Algorithm()
    {
        this.HashSizeValue = 64;
        // Sets the all-ones start value; the field default would otherwise be zero.
        this.Initialize();
    }

    public override void Initialize()
    {
        this.crcInt64 = ulong.MaxValue;
    }

    protected override void HashCore(byte[] crcSource, int ibStart, int cbSize)
    {
        for (var i = ibStart; i < ibStart + cbSize; i++)
        {
            byte b = crcSource[i];
            this.crcInt64 = Table[b ^ (byte)this.crcInt64] ^ (this.crcInt64 >> 8);
        }
    }

    protected override byte[] HashFinal()
    {
        byte[] b = new byte[8];
        var flipped = ~this.crcInt64;
        // i = 0 shifts by 56 and i = 7 by 0, so the complemented register is emitted most
        // significant byte first.
        for (var i = 0; i < 8; i++) b[i] = (byte) ((flipped >> (64 - ((i + 1) * 8))) & 0xFF);
        this.HashValue = b;
        return b;
    }
}
