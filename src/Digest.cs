/*
 * Wraps a hash as a byte array tagged with an integer algorithm id, built from hex, Base64, UTF-8
 * text, raw bytes or a fresh GUID. All computing paths end in Compute, which asks CreateAlgorithm
 * for the HashAlgorithm matching the id. IsValidLength and SameBytes check a digest's shape and
 * content, and AlgorithmNames maps the same ids to name strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// A hash value together with the id of its algorithm.
/// </summary>
sealed class Digest
{
    public string Hex => HexConverter.ToHexString(Bytes);

    public string Base64 => Convert.ToBase64String(Bytes);

    /// <summary>
    /// A new instance on each access, with Algorithm -1 and no bytes, so changing one never affects
    /// another.
    /// </summary>
    public static Digest Empty => new Digest();

    public bool HasValidChecksum()
    {
        return CommonExtensions.IsNullOrEmpty(Bytes);
    }

    public static bool IsNullOrInvalid(Digest digest)
    {
        return digest == null || digest.HasValidChecksum();
    }

    public int Algorithm = -1;

    public byte[] Bytes = new byte[0];

    public Digest() {}

    public Digest(int algorithm, byte[] bytes)
    {
        this.Algorithm = algorithm;
        // Null becomes a zero-length array; FromHex and FromBase64 skip this substitution.
        this.Bytes = bytes ?? new byte[0];
    }

    public static Digest FromHex(int algorithm, string hex)
    {
        return new Digest()
        {
            Algorithm = algorithm,
            Bytes = HexConverter.FromHexString(hex)
        }; 
    }

    public static Digest FromBase64(int algorithm, string base64)
    {
        return new Digest()
        {
            Algorithm = algorithm,
            Bytes = Convert.FromBase64String(base64)
        };
    }

    public static Digest FromText(int algorithm, string text)
    {
        if(!string.IsNullOrEmpty(text))
        {
            // Null or empty text yields an empty digest.
            return Digest.Compute(algorithm, encoding.GetBytes(text));
        }

        return Digest.Empty;
    }

    public static Digest Compute(int algorithm, byte[] data)
    {
        // Checked before CreateAlgorithm, so empty input returns an empty digest even for an
        // unknown id such as 5 that would otherwise throw.
        if(data == null || data.Length == 0)
        {
            return Digest.Empty;
        }

        return new Digest()
        {
            Algorithm = algorithm,
            Bytes = CreateAlgorithm(algorithm).ComputeHash(data)
        };
    }

    public static Digest NewRandom(int algorithm)
    {
        // Hashes the 16 bytes of a new GUID, so results vary per call.
        return Digest.Compute(algorithm, Guid.NewGuid().ToByteArray());
    }

    public static HashAlgorithm CreateAlgorithm(int algorithm)
    {
        switch(algorithm)
        {
            case 0: return new Crc32Ieee();
            case 1: return new Crc32Castagnoli();
            case 2: return new Crc64Algorithm();
            case 3: return new SHA1CryptoServiceProvider();
            case 4: return new SHA256CryptoServiceProvider();
            case 99: return new DigestAlgorithm();

            default: throw new ArgumentOutOfRangeException("type", algorithm, null);
        }
    }

    public bool IsValidLength
    {
        get
        {
            // Expected hex length by id: 8 for ids 0 and 1, 16 for 2, 40 for 3, 64 for 4 and 32
            // for 99; other ids, including the empty digest's -1, always give false.
            switch(this.Algorithm)
            {
                case 0:
                case 1: return HexConverter.IsValidHexOfLength(this.Hex, 8);
                case 2: return HexConverter.IsValidHexOfLength(this.Hex, 16);
                case 3: return HexConverter.IsValidHexOfLength(this.Hex, 40);
                case 4: return HexConverter.IsValidHexOfLength(this.Hex, 64);
                case 99: return HexConverter.IsValidHexOfLength(this.Hex, 32);
                default: return false;
            }
        }
    }

    public bool SameBytes(Digest other)
    {
        // Algorithm is ignored, so equal bytes under different ids match, and two empty digests
        // match.
        if(other == null || this.Bytes.Length != other.Bytes.Length)
        {
            return false;
        }

        for(int i = 0; i < this.Bytes.Length; i++)
        {
            if(this.Bytes[i] != other.Bytes[i])
            {
                return false;
            }    
        }

        return true;
    }

    static Encoding encoding = Encoding.UTF8;
}

internal sealed class AlgorithmNames : CaseInsensitiveMap<int>
{
    private AlgorithmNames() : base(new Dictionary<int, string>()
    {
        {99, "IhaCrc64"},
        {0, "alirSHA256"},
        {1, "alirSHA512"},
        {2, "ambilSHA3"},
        {3, "System.Security.Cryptography.SHA1CryptoServiceProvider, mscorlib, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e08"},
        {4, "System.Security.Cryptography.SHA256CryptoServiceProvider, mscorlib, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e08"},
    }, -1, null)  
    {}

    /// <summary>
    /// Keeps every value that differs from the one GetValue returns for id 99.
    /// </summary>
    public string[] Names => this.Values.Where(i => this.GetValue(99) != i).ToArray();

    public static readonly AlgorithmNames Instance = new AlgorithmNames();
}
