/*
 * Chooses a cipher by method number: 1 to 4 pick the other cipher classes, and any other value,
 * including 0 or a negative, falls through to AesHmacCipher. Decrypt turns CryptographicException
 * and OverflowException into null and lets every other exception propagate unchanged.
 */
using System.Security.Cryptography;

internal static class CipherDispatcher
{
    public static string Encrypt(string text, string password, int method)
    {
        if (1 == method)
            return PasswordCipher.Encrypt(text, password);
        if (2 == method)
            return RijndaelCipher.Encrypt(text, password);
        if (3 == method)
            return DesCipher.Encrypt(text, password);
        if (4 == method)
            return AesGcmCipher.Encrypt(text, password);
        return AesHmacCipher.Encrypt(text, password);
    }

    public static string Decrypt(string text, string password, int method)
    {
        try
        {
            if (1 == method)
                return PasswordCipher.Decrypt(text, password);
            if (2 == method)
                return RijndaelCipher.Decrypt(text, password);
            if (3 == method)
                return DesCipher.Decrypt(text, password);
            if (4 == method)
                return AesGcmCipher.Decrypt(text, password);
            return AesHmacCipher.Decrypt(text, password);
        }
        catch (CryptographicException)
        {
            // Null here matches the failure result AesHmacCipher.Decrypt returns.
            return null;
        }
        catch (System.OverflowException)
        {
            return null;
        }
        catch (System.Exception)
        {
            throw;
        }
    }
}
