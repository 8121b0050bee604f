using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace DaltaRo
{
    /// <summary>
    /// Encrypts and decrypts values using AES
    /// </summary>
    public class Encryptor
    {
    
        /// <summary>
        /// Encrypts a value with a key derived from the license
        /// </summary>
        /// <param name="license">The license the key is derived from</param>
        /// <param name="Value">The string to be encrypted</param>
        /// <returns></returns>
        public byte[] Encrypt(OBRARO_License license, string Value)
        {

            string sPassPhrase = license.processor + salt + license.computer + license.email + license.first + license.last + license.product;
            Aes myAes = Aes.Create();
            myAes.KeySize = 256;
            myAes.BlockSize = 128;
            // Only the last 32 characters of the passphrase become the key, so the order of the
            // concatenated fields decides which license fields affect it. The phrase must be at
            // least 32 characters or Substring throws, and every one of those characters must
            // encode to one UTF-8 byte, or the 256-bit key size is not met.
            myAes.Key = System.Text.Encoding.UTF8.GetBytes(sPassPhrase.Substring(sPassPhrase.Length-32));
            // The IV is the last 16 characters, the same tail that ends the key.
            myAes.IV = System.Text.Encoding.UTF8.GetBytes(sPassPhrase.Substring(sPassPhrase.Length - 16));

            byte[] encrypted = encryptStringToBytes_AES(Value, myAes.Key, myAes.IV);

            //return the encrypted bytes from the memory stream.
            return encrypted;
        }

        /// <summary>
        /// Decrypts a value with a key derived from the license
        /// </summary>
        /// <returns></returns>
        public string Decrypt(OBRARO_License license, byte[] cipherText)
        {
            string result;

            // Must build the phrase exactly as Encrypt does. Any change in field order or salt
            // derives a different key, and existing ciphertext then no longer decrypts.
            string sPassPhrase = license.processor + salt + license.computer + license.email + license.first + license.last + license.product;
            Aes myAes = Aes.Create();
            myAes.KeySize = 256;
            myAes.BlockSize = 128;
            myAes.Key = System.Text.Encoding.UTF8.GetBytes(sPassPhrase.Substring(sPassPhrase.Length - 32));
            myAes.IV = System.Text.Encoding.UTF8.GetBytes(sPassPhrase.Substring(sPassPhrase.Length - 16));

            //Decrypt the bytes to a string.
            result = decryptStringFromBytes_AES(cipherText, myAes.Key, myAes.IV);

            //Return the string.
            return result;
        }

        /// <summary>
        /// Encrypts a string value and returns an array of encrypted bytes
        /// </summary>
        /// <param name="plainText">The string to be encrypted</param>
        /// <param name="Key">Encryption Key</param>
        /// <param name="IV">Initialization Vector</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">
        /// Thrown when plainText, Key or IV is null
        /// </exception>
        private static byte[] encryptStringToBytes_AES(string plainText, byte[] Key, byte[] IV)
        {
            // Check arguments.
            if (plainText == null || plainText.Length <= 0)
                throw new ArgumentNullException("plainText");
            if (Key == null || Key.Length <= 0)
                throw new ArgumentNullException("Key");
            if (IV == null || IV.Length <= 0)
                throw new ArgumentNullException("IV");

            MemoryStream mStream = null;
            CryptoStream cStream = null;
            StreamWriter stwEncryptor = null;
            Aes aesAlg = null;


            try
            {
                // Create Aes
                aesAlg = Aes.Create();
                aesAlg.Key = Key;
                aesAlg.IV = IV;

                // Create an encryptor to perform the stream transform.
                ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                // Create the streams used for encryption.
                mStream = new MemoryStream();
                // With the default CBC mode and PKCS7 padding, n bytes of UTF-8 text give
                // 16*(n/16+1) bytes. For example, 5 bytes give 16 and 16 bytes give 32.
                cStream = new CryptoStream(mStream, encryptor, CryptoStreamMode.Write);
                stwEncryptor = new StreamWriter(cStream);

                //Send the data to the stream.
                stwEncryptor.Write(plainText);
            }
            finally {
                // The writer must close first so its buffer flushes into the CryptoStream, whose
                // close then writes the final padded block.
                if(stwEncryptor != null)
                    stwEncryptor.Close();
                if (cStream != null)
                    cStream.Close();
                if (mStream != null)
                    mStream.Close();
                if( aesAlg != null)
                    aesAlg.Clear();
            }
            // MemoryStream.ToArray still returns the buffered bytes after the stream is closed.
            return mStream.ToArray();
        }


        /// <summary>
        /// Decrypts an array of encrypted bytes and returns a string
        /// </summary>
        /// <param name="cipherText">The bytes to decrypt</param>
        /// <param name="Key">The Decryption Key</param>
        /// <param name="IV">The Initialization Vector</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">
        /// Thrown when cipherText, Key or IV is null
        /// </exception>
        private static string decryptStringFromBytes_AES(byte[] cipherText, byte[] Key, byte[] IV)
        {
            // Check arguments.
            if (cipherText == null || cipherText.Length <= 0)
                throw new ArgumentNullException("cipherText");
            // An empty cipherText is rejected with ArgumentNullException too, not only null.
            if (Key == null || Key.Length <= 0)
                throw new ArgumentNullException("Key");
            if (IV == null || IV.Length <= 0)
                throw new ArgumentNullException("IV");


            MemoryStream mStream = null;
            CryptoStream cStream = null;
            StreamReader stwDecryptor = null;
            Aes aesAlg = null;
            string result = null;


            try
            {
                // Create Aes
                aesAlg = Aes.Create();
                aesAlg.Key = Key;
                aesAlg.IV = IV;

                // Create a decryptor to perform the stream transform.
                ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

                // Create the streams used for decryption.
                mStream = new MemoryStream(cipherText);
                cStream = new CryptoStream(mStream, decryptor, CryptoStreamMode.Read);
                stwDecryptor = new StreamReader(cStream);

                //Read the data from the stream.
                result = stwDecryptor.ReadToEnd();
            }
            finally
            {
                if (stwDecryptor != null)
                    stwDecryptor.Close();
                if (cStream != null)
                    cStream.Close();
                if (mStream != null)
                    mStream.Close();
                if (aesAlg != null)
                    aesAlg.Clear();
            }

            return result;
        }

        /// <summary>
        /// This salt is part of every derived key, so changing it breaks decryption of all stored
        /// values.
        /// </summary>
        private string salt = "SALT_PLACEHOLDER";
    }
}
