using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Encryption of the saved PlayerPrefs keys and values: AES in CBC mode with the given init vector
/// and a keySize-bit key derived from the pass phrase and salt. The same input always gives the
/// same Base64 text, so a key is found again by encrypting its plain name.
/// </summary>
public class Shifr {

    public static string Encrypt(string plainText, string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize)
    {
        using (Aes aes = Create(passPhrase, saltValue, hashAlgorithm, passwordIterations, initVector, keySize))
        {
            return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText), aes.IV));
        }
    }

    public static string Decrypt(string cipherText, string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize)
    {
        using (Aes aes = Create(passPhrase, saltValue, hashAlgorithm, passwordIterations, initVector, keySize))
        {
            return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(cipherText), aes.IV));
        }
    }

    static Aes Create(string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize)
    {
        Aes aes = Aes.Create();
        aes.Key = Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(passPhrase), Encoding.UTF8.GetBytes(saltValue), passwordIterations, new HashAlgorithmName(hashAlgorithm), keySize / 8);
        aes.IV = Encoding.ASCII.GetBytes(initVector);
        return aes;
    }
}
