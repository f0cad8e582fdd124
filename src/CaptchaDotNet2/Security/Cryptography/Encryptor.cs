/*
 * Encrypts a string to Base64 text and back with Rijndael, using a key and IV derived from a
 * password and salt. Decrypt reverses Encrypt only when given the same password and salt, because
 * both methods derive the key and IV the same way.
 */
namespace CaptchaDotNet2.Security.Cryptography
{
    using System;
    using System.Security.Cryptography;
    using System.IO;
    /// <summary>
    /// Summary description for Encryptor.
    /// </summary>
    public static class Encryptor
    {
        /// <summary>
        /// Encrypt the given text and give the byte array back as a BASE64 string
        /// </summary>
        /// <param name="clearText"></param>
        /// <param name="password"></param>
        /// <param name="salt"></param>
        /// <returns></returns>
        public static string Encrypt(string clearText, string password, byte[] salt)
        {
            // The text becomes UTF-16 bytes. A 6-character text gives 12 bytes, which the cipher
            // pads to one 16-byte block, which encodes to 24 Base64 characters.
            byte[] clearBytes = System.Text.Encoding.Unicode.GetBytes(clearText);
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(password,salt);
            MemoryStream ms = new MemoryStream();
            Rijndael alg = Rijndael.Create();
            // The key takes the first 32 derived bytes and the IV the next 16. Decrypt draws them
            // in the same order, so both sides get the same pair.
            alg.Key = pdb.GetBytes(32);
            alg.IV = pdb.GetBytes(16);
            CryptoStream cs = new CryptoStream(ms, alg.CreateEncryptor(), CryptoStreamMode.Write);      
            cs.Write(clearBytes, 0, clearBytes.Length);
            // Closing writes the final padded block into the memory stream, so the bytes are read
            // only after this.
            cs.Close();
            byte[] encryptedData = ms.ToArray();
            return Convert.ToBase64String(encryptedData);
        }
        /// <summary>
        /// Decrypt the given base64 string
        /// </summary>
        public static string Decrypt(string cipherText, string password, byte[] salt)
        {
         // Input that is not valid Base64 throws FormatException here, before any decryption.
         byte[] cipherBytes = Convert.FromBase64String(cipherText);
         PasswordDeriveBytes pdb = new PasswordDeriveBytes(password,salt);
         MemoryStream ms = new MemoryStream();
         Rijndael alg = Rijndael.Create();
         alg.Key = pdb.GetBytes(32);
         alg.IV = pdb.GetBytes(16);
         CryptoStream cs = new CryptoStream(ms, alg.CreateDecryptor(), CryptoStreamMode.Write);
         cs.Write(cipherBytes, 0, cipherBytes.Length);
         cs.Close();     
         byte[] decryptedData = ms.ToArray();
         return System.Text.Encoding.Unicode.GetString(decryptedData);
        }
    }
}
