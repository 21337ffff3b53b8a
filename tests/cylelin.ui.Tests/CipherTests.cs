using Xunit;

public class CipherTests
{
    [Fact]
    public void EncryptedSecretDecryptsOnlyWithItsPassword()
    {
        string sealedText = AesGcmCipher.Encrypt("secret key", "app password");

        Assert.NotEqual("secret key", sealedText);
        Assert.Equal("secret key", AesGcmCipher.Decrypt(sealedText, "app password"));
        Assert.Null(AesGcmCipher.Decrypt(sealedText, "other password"));
    }
}
