// PasswordCipher, RijndaelCipher, DesCipher: the older password-based ciphers of CipherDispatcher (methods 1, 2, 3), kept to read and write values saved with them.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>Shared code of the block ciphers: salt and IV in front of the cipher text, all as base64.</summary>
internal static class BlockCipherFormat
{
    public static string Encrypt(SymmetricAlgorithm algorithm, Func<byte[], byte[]> deriveKey, string text, string password, int saltLength)
    {
        if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(password))
            return string.Empty;
        byte[] salt = new byte[saltLength];
        using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            random.GetBytes(salt);
        algorithm.Key = deriveKey(salt);
        algorithm.GenerateIV();
        byte[] plain = Encoding.UTF8.GetBytes(text);
        using (MemoryStream output = new MemoryStream())
        {
            output.Write(salt, 0, salt.Length);
            output.Write(algorithm.IV, 0, algorithm.IV.Length);
            using (ICryptoTransform encryptor = algorithm.CreateEncryptor())
            {
                byte[] cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                output.Write(cipher, 0, cipher.Length);
            }
            return Convert.ToBase64String(output.ToArray());
        }
    }

    /// <summary>The plain text; null when the value is no base64 or too short; a CryptographicException for a wrong password.</summary>
    public static string Decrypt(SymmetricAlgorithm algorithm, Func<byte[], byte[]> deriveKey, string text, string password, int saltLength)
    {
        if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(password))
            return string.Empty;
        byte[] data;
        try
        {
            data = Convert.FromBase64String(text);
        }
        catch (FormatException)
        {
            return null;
        }
        int ivLength = algorithm.BlockSize / 8;
        if (data.Length < saltLength + ivLength + ivLength)
            return null;
        byte[] salt = new byte[saltLength];
        byte[] iv = new byte[ivLength];
        Buffer.BlockCopy(data, 0, salt, 0, saltLength);
        Buffer.BlockCopy(data, saltLength, iv, 0, ivLength);
        algorithm.Key = deriveKey(salt);
        algorithm.IV = iv;
        using (ICryptoTransform decryptor = algorithm.CreateDecryptor())
        {
            byte[] plain = decryptor.TransformFinalBlock(data, saltLength + ivLength, data.Length - saltLength - ivLength);
            return Encoding.UTF8.GetString(plain);
        }
    }
}

/// <summary>Method 1: AES-256-CBC with a key made from the password by PasswordDeriveBytes (PBKDF1).</summary>
internal static class PasswordCipher
{
    public static string Encrypt(string text, string password)
    {
        using (Aes aes = Aes.Create())
            return BlockCipherFormat.Encrypt(aes, salt => DeriveKey(password, salt), text, password, 8);
    }

    public static string Decrypt(string text, string password)
    {
        using (Aes aes = Aes.Create())
            return BlockCipherFormat.Decrypt(aes, salt => DeriveKey(password, salt), text, password, 8);
    }

    private static byte[] DeriveKey(string password, byte[] salt)
    {
#pragma warning disable 618
        using (PasswordDeriveBytes derive = new PasswordDeriveBytes(password, salt))
            return derive.GetBytes(32);
#pragma warning restore 618
    }
}

/// <summary>Method 2: Rijndael (256-bit key, 128-bit block, CBC) with a PBKDF2 key.</summary>
internal static class RijndaelCipher
{
    public static string Encrypt(string text, string password)
    {
        using (RijndaelManaged rijndael = new RijndaelManaged())
            return BlockCipherFormat.Encrypt(rijndael, salt => DeriveKey(password, salt), text, password, 16);
    }

    public static string Decrypt(string text, string password)
    {
        using (RijndaelManaged rijndael = new RijndaelManaged())
            return BlockCipherFormat.Decrypt(rijndael, salt => DeriveKey(password, salt), text, password, 16);
    }

    private static byte[] DeriveKey(string password, byte[] salt)
    {
        using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(password, salt, 1000))
            return derive.GetBytes(32);
    }
}

/// <summary>Method 3: Triple DES (CBC) with a PBKDF2 key.</summary>
internal static class DesCipher
{
    public static string Encrypt(string text, string password)
    {
        using (TripleDES des = TripleDES.Create())
            return BlockCipherFormat.Encrypt(des, salt => DeriveKey(password, salt), text, password, 16);
    }

    public static string Decrypt(string text, string password)
    {
        using (TripleDES des = TripleDES.Create())
            return BlockCipherFormat.Decrypt(des, salt => DeriveKey(password, salt), text, password, 16);
    }

    private static byte[] DeriveKey(string password, byte[] salt)
    {
        using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(password, salt, 1000))
            return derive.GetBytes(24);
    }
}
