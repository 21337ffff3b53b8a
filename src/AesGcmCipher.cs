/*
 * Turns a UTF-8 string and a password into one base64 string holding salt, nonce, ciphertext and
 * tag, and turns it back. A fresh random salt goes through PBKDF2 with the password to give a
 * 32-byte key. Single-block AES calls supply the hash subkey H, the initial counter block J0 and
 * the counter-mode keystream. GHASH runs over the salt (as additional data) and the ciphertext.
 * The tag is AES(J0) XOR that hash. Decrypt rebuilds the tag and decrypts only when it matches.
 * Every method is static and shares no state.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// Password-based AES-256-GCM encryptor. Only for local, short-lived storage. Returns null on key or data corruption.
internal static class AesGcmCipher
{
    // Encrypt with 16-byte salt, 16-byte pseudo-random nonce and 16 byte tag. Return result as base64. Parameters: message, key
    public static string Encrypt(string message, string key)
    {
        // Check for empty/null
        if (string.IsNullOrEmpty(message) || string.IsNullOrEmpty(key)) return string.Empty;

        // Generate salt for encryption
        var salt = CryptRand(16);

        // Generate cryptographic seed for encryption
        var nonce = CryptRand(16);

        // Encrypt using a key, the salt is authenticated as additional data
        Encrypt(GenerateKey(key, salt), nonce, salt, Encoding.UTF8.GetBytes(message), out var cipherText, out var tag);

        // Merge buffers
        byte[] encrypted;
        // Layout is salt at bytes 0-15, nonce at 16-31, ciphertext next and tag in the last 16;
        // Decrypt slices by these fixed offsets, so the write order must stay the same.
        using (var ms = new MemoryStream())
        {
            ms.Write(salt, 0, salt.Length);
            ms.Write(nonce, 0, nonce.Length);
            ms.Write(cipherText, 0, cipherText.Length);
            ms.Write(tag, 0, tag.Length);

            encrypted = ms.ToArray();
        }

        return Convert.ToBase64String(encrypted);
    }
    // Decrypt data made by Encrypt. Return result as a string. Parameters: base64 data, key
    public static string Decrypt(string cipherString, string key)
    {
        // Check for empty/null
        if (string.IsNullOrEmpty(cipherString) || string.IsNullOrEmpty(key)) return string.Empty;

        // Get buffer from base64
        byte[] encrypted;
        // Malformed base64 yields null, while empty input yields an empty string, so callers can
        // tell the two apart.
        try { encrypted = Convert.FromBase64String(cipherString); }
        catch (FormatException) { return null; }

        // Detect improper strings
        if (encrypted.Length < 48)
            return null;

        // Read the salt
        var salt = Partition(encrypted, 0, 16);

        // Read the nonce
        var nonce = Partition(encrypted, 16, 16);

        // Read the cipher text, set the length
        var messageLength = encrypted.Length - 16 - 16 - 16;
        // Ciphertext length is the total minus 48 header and tag bytes; a 5-byte message gives 53
        // bytes, with ciphertext at 32-36 and the tag at 37-52.
        var cipherText = Partition(encrypted, 32, messageLength);

        // Read the tag
        var tag = Partition(encrypted, encrypted.Length - 16, 16);

        // A tag mismatch from a wrong password or altered bytes gives null instead of throwing.
        return !Decrypt(GenerateKey(key, salt), nonce, salt, cipherText, tag, out var clearBytes) 
            ? null 
            : Encoding.UTF8.GetString(clearBytes);
    }
    // Derive a 256-bit key with 10k PBKDF2 iterations
    static byte[] GenerateKey(string password, byte[] salt)
    {
        // This constructor uses HMAC-SHA1 as the PRF; 32 bytes give the AES-256 key.
        using (var derive = new Rfc2898DeriveBytes(ConvToArr(password), salt, 10000))
            return derive.GetBytes(32);
    }
    static byte[] ConvToArr(string key)
    {
        // If any char is above 255, the whole password is UTF-8 encoded; otherwise each char
        // becomes one byte, so "é" yields the single byte 0xE9 rather than two UTF-8 bytes.
        foreach (var c in key)
            if (c > 255) return Encoding.UTF8.GetBytes(key);
        var arr = new byte[key.Length];
        for (var i = 0; i < key.Length; i++)
            arr[i] = Convert.ToByte(key[i]);
        return arr;
    }
    // Actual encryption and authentication
    static void Encrypt(byte[] key, byte[] nonce, byte[] aad, byte[] message, out byte[] cipher, out byte[] tag)
    {
        // H is the AES encryption of the all-zero block and keys every GHASH multiplication.
        var h = AesCipher(key, new byte[16]);
        var j0 = InitialCounter(h, nonce);
        // Counter mode starts at J0+1 because J0 itself is kept to mask the tag.
        cipher = AesGcmCrypt(key, Inc32(j0), message);
        var s = GHash(h, aad, cipher);
        tag = Xor(AesCipher(key, j0), s);
    }
    static bool Decrypt(byte[] key, byte[] nonce, byte[] aad, byte[] cipher, byte[] tag, out byte[] message)
    {
        var h = AesCipher(key, new byte[16]);
        var j0 = InitialCounter(h, nonce);
        var s = GHash(h, aad, cipher);
        var T = Xor(AesCipher(key, j0), s);

        // The tag is checked before any plaintext is produced, so no unauthenticated output
        // escapes.
        if (!Equals(tag, T))
        {
            message = null;
            return false;
        }

        message = AesGcmCrypt(key, Inc32(j0), cipher);

        return true;
    }
    static byte[] InitialCounter(byte[] h, byte[] nonce)
    {
        // Encrypt passes 16-byte nonces, so it takes the GHASH path below: J0 = GHASH(H, nonce),
        // with a zero additional-data length and a 128-bit nonce length.
        if (nonce.Length == 12)
        {
            var Y = new byte[16];
            Buffer.BlockCopy(nonce, 0, Y, 0, nonce.Length);
            Y[15] = 1;
            return Y;
        }

        return GHash(h, nonce, null, 0UL, Convert.ToUInt64(nonce.Length) * 8UL);
    }
    static byte[] GHash(byte[] h, byte[] aad, byte[] cipher)
    {
        // Length fields are in bits; a 16-byte salt gives 128.
        return GHash(h, aad, cipher, (Convert.ToUInt64(aad.Length) * 8UL), (Convert.ToUInt64(cipher.Length) * 8UL));
    }
    static byte[] GHash(byte[] h, byte[] aad, byte[] cipher, ulong aadLength, ulong cipherLength)
    {
        var result = new byte[16];
        GHASH(result, h, aad);
        if (cipher != null)
            GHASH(result, h, cipher);

        var finalBlock = new byte[16];
        WriteUInt64(finalBlock, 0, aadLength);
        WriteUInt64(finalBlock, 8, cipherLength);
        // The final block holds the two 64-bit bit lengths and is folded in before the last
        // multiply by H.
        XorBlock(result, finalBlock);

        return Mul(result, h);
    }
    static void GHASH(byte[] xi, byte[] h, byte[] x)
    {
        for (var offset = 0; offset < x.Length; offset += 16)
        {
            var block = new byte[16];
            // A trailing partial block is zero-padded to 16 bytes before being mixed in.
            var count = Math.Min(16, x.Length - offset);
            Buffer.BlockCopy(x, offset, block, 0, count);
            XorBlock(xi, block);
            Buffer.BlockCopy(Mul(xi, h), 0, xi, 0, xi.Length);
        }
    }
    static byte[] Inc32(byte[] x)
    {
        var y = Partition(x, 0, x.Length);
        Inc(y);
        return y;
    }
    static byte[] Xor(byte[] x, byte[] y)
    {
        var result = Partition(x, 0, x.Length);
        XorBlock(result, y);
        return result;
    }
    static void XorBlock(byte[] x, byte[] y)
    {
        for (var i = 0; i < x.Length; ++i)
            x[i] ^= y[i];
    }
    static void WriteUInt64(byte[] block, int offset, ulong v)
    {
        // Writes big-endian, so 128 becomes seven zero bytes followed by 0x80.
        for (var i = 7; i >= 0; i--)
        {
            block[offset + i] = (byte)v;
            v >>= 8;
        }
    }
    static byte[] AesGcmCrypt(byte[] key, byte[] nonce, byte[] cipherText)
    {
        var result = new byte[cipherText.Length];

        var counter = Partition(nonce, 0, nonce.Length);
        // XOR with the keystream makes this one routine serve both encryption and decryption; the
        // last block uses only as many keystream bytes as remain.
        for (var offset = 0; offset < cipherText.Length; offset += 16)
        {
            var AES = AesCipher(key, counter);
            var count = Math.Min(16, cipherText.Length - offset);
            for (var i = 0; i < count; i++)
                result[offset + i] = (byte)(cipherText[offset + i] ^ AES[i]);
            Inc(counter);
        }

        return result;
    }
    static byte[] AesCipher(byte[] key, byte[] data)
    {
        using (var aes = Aes.Create())
        {
            aes.KeySize = 256;
            aes.BlockSize = 128;
            // ECB without padding on one 16-byte input yields exactly the raw AES block transform.
            aes.Padding = PaddingMode.None;
            aes.Key = key;
            aes.Mode = CipherMode.ECB;
            using (var aesEnc = aes.CreateEncryptor())
                return aesEnc.TransformFinalBlock(data, 0, data.Length);
        }
    }
    static byte[] Mul(byte[] X, byte[] H)
    {
        var Z = new byte[16];
        var V = Partition(H, 0, H.Length);

        // Multiplies in GF(2^128) with GCM bit order, most significant bit of byte 0 first; when a
        // 1 bit is shifted out, 0xe1 applies GCM's reduction.
        for (var i = 0; i < 128; i++)
        {
            if (Bit(X, i))
                XorBlock(Z, V);

            var res = (V[15] & 1) != 0;
            ShiftRight(V);
            if (res)
                V[0] ^= 0xe1;
        }

        return Z;
    }
    static bool Bit(byte[] arr, int num)
    {
        return (arr[num / 8] & (1 << (7 - num % 8))) != 0;
    }
    static void ShiftRight(byte[] block)
    {
        var carry = 0;
        for (var i = 0; i < block.Length; ++i)
        {
            var nextCarry = block[i] & 1;
            // Each byte's low bit carries into the next byte's high bit, shifting the 128-bit
            // value right by one.
            block[i] = (byte)((block[i] >> 1) | (carry << 7));
            carry = nextCarry;
        }
    }
    static byte[] Partition(byte[] buf, int start, int num)
    {
        byte[] result = new byte[num];
        System.Buffer.BlockCopy(buf, start, result, 0, num);
        return result;
    }
    static void Inc(byte[] counter)
    {
        // Only the last four bytes count up, wrapping modulo 2^32: FF FF FF FF becomes 00 00 00 00
        // and bytes 0-11 stay unchanged.
        for (var i = 15; i >= 12; i--)
        {
            counter[i]++;
            if (counter[i] != 0)
                break;
        }
    }
    static byte[] CryptRand(int count)
    {
        var result = new byte[count];
        // Salt and nonce come from the cryptographic random generator, not System.Random.
        using (var gen = RandomNumberGenerator.Create())
            gen.GetBytes(result);
        return result;
    }
    static bool Equals(byte[] ba, byte[] bb)
    {
        if (ba == null || bb == null) return false;
        // Seeding with the length XOR makes tags of different lengths fail, and the loop runs over
        // the full longer length with no early exit.
        var result = ba.Length ^ bb.Length;
        var max = Math.Max(ba.Length, bb.Length);
        for (int i = 0; i < max; ++i)
        {
            var btmp = i >= ba.Length ? (byte)0 : ba[i];
            var bbtp = i < bb.Length ? bb[i] : (byte)0;
            result |= btmp ^ bbtp;
        }
        return result == 0;
    }
}
