/*
 * Encrypts a UTF-8 string under a password and returns Base64 text holding a binary header, the
 * salt, the IV, AES-CBC ciphertext and a trailing HMAC-SHA256 tag; Decrypt reverses the steps.
 * Both keys come from one PBKDF2 run over a random 16-byte salt: the first 32 derived bytes key
 * AES-256 and the next 32 key the HMAC. The tag covers every byte before it, and Decrypt checks it
 * before decrypting. Decrypt returns null for malformed Base64, a bad header, a tag mismatch or a
 * padding failure. Null or empty arguments give an empty string both ways.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

internal static class AesHmacCipher
{
    /// <summary>
    /// Header marker that BuildPayload writes first and TryReadPayload compares; its length sets
    /// how many bytes the reader takes before the two version bytes.
    /// </summary>
    private static readonly byte[] PayloadMagic = Encoding.ASCII.GetBytes(ResourceStrings.GetString(215315));

    public static string Encrypt(string plainText, string password)
    {
        if (string.IsNullOrEmpty(plainText) || string.IsNullOrEmpty(password))
            return string.Empty;

        // A new salt and IV on every call mean the same text and password give different output
        // each time.
        byte[] salt = GetRandomBytes(16);
        byte[] encryptionKey;
        byte[] macKey;
        // The iteration count goes into the header, so Decrypt uses whatever count the payload
        // carries, from 1 to 1000000.
        DeriveKeys(password, salt, 10000, out encryptionKey, out macKey);
        byte[] iv = GetRandomBytes(16);
        byte[] cipherText = EncryptBytes(Encoding.UTF8.GetBytes(plainText), encryptionKey, iv);
        // The 32 written here matches the HMACSHA256 tag length appended below, and TryReadPayload
        // rejects any other value.
        byte[] payload = BuildPayload(10000, salt, iv, cipherText, 32);
        string result;
        using (HMACSHA256 hmac = new HMACSHA256(macKey))
        {
            // The tag is computed over the finished header, salt, IV and ciphertext, so a change
            // to any of them fails the check in Decrypt.
            byte[] mac = hmac.ComputeHash(payload);
            using (MemoryStream output = new MemoryStream())
            {
                output.Write(payload, 0, payload.Length);
                output.Write(mac, 0, mac.Length);
                result = Convert.ToBase64String(output.ToArray());
            }
        }
        return result;
    }

    public static string Decrypt(string encryptedText, string password)
    {
        if (string.IsNullOrEmpty(encryptedText) || string.IsNullOrEmpty(password))
            return string.Empty;

        byte[] data;
        try
        {
            // Non-Base64 input gives null, unlike the empty string returned for empty arguments.
            data = Convert.FromBase64String(encryptedText);
        }
        catch (FormatException)
        {
            return null;
        }

        byte[] salt;
        byte[] iv;
        byte[] cipherText;
        byte[] mac;
        int macOffset;
        int iterations;
        if (!TryReadPayload(data, out iterations, out salt, out iv, out cipherText, out mac, out macOffset))
            return null;

        byte[] encryptionKey;
        byte[] macKey;
        // A wrong password yields a different MAC key, so it is caught by the tag check below
        // rather than during decryption.
        DeriveKeys(password, salt, iterations, out encryptionKey, out macKey);

        byte[] computedMac;
        using (HMACSHA256 hmac = new HMACSHA256(macKey))
        {
            // macOffset is where the tag starts, so this hashes exactly the bytes Encrypt hashed.
            computedMac = hmac.ComputeHash(data, 0, macOffset);
        }

        if (!FixedTimeEquals(mac, computedMac))
            return null;

        string result;
        try
        {
            result = Encoding.UTF8.GetString(DecryptBytes(cipherText, encryptionKey, iv));
        }
        catch (CryptographicException)
        {
            return null;
        }

        return result;
    }

    /// <summary>
    /// Layout: magic, version bytes 1 and 1, five little-endian Int32 values (iterations, salt,
    /// checkSalt, ciphertext and MAC lengths), then the three arrays; the caller appends the MAC.
    /// Example: 16-byte salt and IV with 32 bytes of ciphertext give magic length plus 2 + 20 + 64
    /// bytes.
    /// </summary>
    private static byte[] BuildPayload(int iterations, byte[] salt, byte[] checkSalt, byte[] cipherText, int macLength)
    {
        using (MemoryStream r = new MemoryStream())
        {
            using (BinaryWriter s = new BinaryWriter(r))
            {
                s.Write(PayloadMagic);
                s.Write((byte)1);
                s.Write((byte)1);
                s.Write(iterations);
                s.Write(salt.Length);
                s.Write(checkSalt.Length);
                s.Write(cipherText.Length);
                s.Write(macLength);
                s.Write(salt);
                s.Write(checkSalt);
                s.Write(cipherText);
                s.Flush();
                return r.ToArray();
            }
        }
    }

    /// <summary>
    /// Mirrors BuildPayload; on false the outputs stay null or zero, and macLength receives the
    /// tag's offset, not its length.
    /// </summary>
    private static bool TryReadPayload(byte[] payload, out int iterations, out byte[] salt, out byte[] checkSalt, out byte[] cipherText, out byte[] mac, out int macLength)
    {
        iterations = 0;
        salt = null;
        checkSalt = null;
        cipherText = null;
        mac = null;
        macLength = 0;

        try
        {
            using (MemoryStream r = new MemoryStream(payload))
            using (BinaryReader s = new BinaryReader(r))
            {
                // ReadBytes returns a shorter array on truncated input, and the length mismatch
                // then makes the comparison fail.
                if (!FixedTimeEquals(s.ReadBytes(PayloadMagic.Length), PayloadMagic))
                    return false;
                if (s.ReadByte() != 1)
                    return false;
                if (s.ReadByte() != 1)
                    return false;

                iterations = s.ReadInt32();
                int saltLength = s.ReadInt32();
                int checkSaltLength = s.ReadInt32();
                int cipherLength = s.ReadInt32();
                int macLengthValue = s.ReadInt32();

                // Lengths are bounded before any array is read, so a forged header cannot request
                // a huge read.
                if (iterations <= 0 || iterations > 1000000)
                    return false;
                if (saltLength != 16 || checkSaltLength != 16)
                    return false;
                if (cipherLength <= 0 || macLengthValue != 32)
                    return false;

                salt = s.ReadBytes(saltLength);
                checkSalt = s.ReadBytes(checkSaltLength);
                cipherText = s.ReadBytes(cipherLength);
                // ReadBytes returns short arrays at end of stream instead of throwing, so each
                // length is checked again.
                if (salt.Length != saltLength)
                    return false;
                if (checkSalt.Length != checkSaltLength)
                    return false;
                if (cipherText.Length != cipherLength)
                    return false;

                // The position after the ciphertext is both where the tag begins and how many
                // bytes Decrypt hashes.
                macLength = checked((int)r.Position);
                mac = s.ReadBytes(macLengthValue);
                if (mac.Length != macLengthValue)
                    return false;
                // Any byte after the tag makes the payload invalid.
                return r.Position == r.Length;
            }
        }
        catch (EndOfStreamException)
        {
            return false;
        }
        catch (IOException)
        {
            return false;
        }
        catch (OverflowException)
        {
            return false;
        }
    }

    private static void DeriveKeys(string password, byte[] salt, int iterations, out byte[] encryptionKey, out byte[] macKey)
    {
        // The 64 derived bytes are split: bytes 0 to 31 become the AES key and bytes 32 to 63 the
        // HMAC key.
        using (Rfc2898DeriveBytes rfc2898DeriveBytes = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(password), salt, iterations, HashAlgorithmName.SHA256))
        {
            byte[] bytes = rfc2898DeriveBytes.GetBytes(64);
            encryptionKey = new byte[32];
            macKey = new byte[32];
            Buffer.BlockCopy(bytes, 0, encryptionKey, 0, encryptionKey.Length);
            Buffer.BlockCopy(bytes, encryptionKey.Length, macKey, 0, macKey.Length);
        }
    }

    /// <summary>
    /// With PKCS7, ciphertext length is the next multiple of 16 above the input length, so 5 bytes
    /// give 16 and 16 bytes give 32.
    /// </summary>
    private static byte[] EncryptBytes(byte[] plainBytes, byte[] encryptionKey, byte[] iv)
    {
        using (Aes aes = Aes.Create())
        {
            aes.KeySize = 256;
            aes.BlockSize = 128;
            aes.IV = iv;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = encryptionKey;
            using (ICryptoTransform transform = aes.CreateEncryptor())
            using (MemoryStream memoryStream = new MemoryStream())
            using (CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write))
            {
                cryptoStream.Write(plainBytes, 0, plainBytes.Length);
                // Writes the padded final block before the buffer is read.
                cryptoStream.FlushFinalBlock();
                return memoryStream.ToArray();
            }
        }
    }

    private static byte[] DecryptBytes(byte[] cipherBytes, byte[] encryptionKey, byte[] iv)
    {
        using (Aes aes = Aes.Create())
        {
            aes.KeySize = 256;
            aes.BlockSize = 128;
            aes.IV = iv;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = encryptionKey;
            using (ICryptoTransform transform = aes.CreateDecryptor())
            using (MemoryStream memoryStream = new MemoryStream(cipherBytes))
            using (CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Read))
            using (MemoryStream memoryStream2 = new MemoryStream())
            {
                // Padding is checked when the final block is read, and a bad block throws
                // CryptographicException, which Decrypt turns into null.
                cryptoStream.CopyTo(memoryStream2);
                return memoryStream2.ToArray();
            }
        }
    }

    private static byte[] GetRandomBytes(int size)
    {
        byte[] array = new byte[size];
        using (RandomNumberGenerator randomNumberGenerator = RandomNumberGenerator.Create())
        {
            randomNumberGenerator.GetBytes(array);
        }
        return array;
    }

    /// <summary>
    /// Runs over the longer length whatever the contents, and folds the length difference into the
    /// result: [1,2] against [1,2,0] starts with 2 XOR 3 = 1, so it returns false.
    /// </summary>
    private static bool FixedTimeEquals(byte[] left, byte[] right)
    {
        if (left == null || right == null)
            return false;

        int num = left.Length ^ right.Length;
        int num2 = Math.Max(left.Length, right.Length);
        for (int i = 0; i < num2; i++)
        {
            // Positions past the end of the shorter array count as zero.
            byte num3 = (i < left.Length) ? left[i] : (byte)0;
            byte b2 = (i < right.Length) ? right[i] : (byte)0;
            num |= (num3 ^ b2);
        }
        return num == 0;
    }
}
