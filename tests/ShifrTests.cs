/*
 * Encrypt returns the same text for the same arguments, differs from its input and changes when
 * the second argument changes, and Decrypt with the same arguments gives the input back.
 */
using Xunit;

public class ShifrTests
{
    [Fact]
    public void SameInputGivesSameTextAndDecryptGivesItBack()
    {
        string key = Shifr.Encrypt("coins", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
        Assert.Equal(key, Shifr.Encrypt("coins", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256));
        Assert.NotEqual("coins", key);
        Assert.NotEqual(key, Shifr.Encrypt("coins", "other", "lab", "SHA1", 2, "16CHARSLONG12345", 256));
        Assert.Equal("coins", Shifr.Decrypt(key, "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256));
    }
}
