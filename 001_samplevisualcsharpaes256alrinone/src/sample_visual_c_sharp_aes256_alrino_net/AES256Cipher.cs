/*
 * Encrypts and decrypts strings with AES-256 in CBC mode with PKCS7 padding. Text goes in as UTF-8
 * and ciphertext comes out as Base64. Both methods normalise the key the same way to 32 characters
 * and build the same IV, so a string decrypts only with a key that normalises to the same 32
 * characters.
 */
using System;
using System.Text;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace sample_visual_c_sharp_aes256_alrino_net
{
    class AES256Cipher
    {

        public AES256Cipher()
        {

        }
        public static string AES_encrypt(string Input, string key)
        {
            // A short key is repeated until it reaches 32 characters. For example, 10 characters
            // plus 10 gives 20, and adding min(20, 12) = 12 gives 32. Longer keys are cut to 32.
            if (key.Length > 0 && key.Length < 32)
            {
                while (key.Length != 32)
                {
                      key += key.Substring(0,((32 - key.Length) > key.Length)? key.Length : (32-key.Length));
                }
            }
            else if (key.Length > 32)
            {
                key = key.Substring(0,32);
            }

            RijndaelManaged aes = new RijndaelManaged();
            aes.KeySize=256;
            aes.BlockSize=128;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            // 32 characters encode to at least 32 UTF-8 bytes, so Take(32) always yields a 256-bit
            // key, trimming extra bytes from non-ASCII characters.
            aes.Key = Encoding.UTF8.GetBytes(key).Take(32).ToArray();
            // The decryptor builds the IV the same way. Output from one method round-trips only
            // through the other.
            aes.IV = new byte[16];
                        
            var encrypt = aes.CreateEncryptor(aes.Key, aes.IV);
            byte[] xBuff = null;
            using (var ms = new MemoryStream())
            {
                // Disposing the CryptoStream writes the final padded block, which is why
                // ms.ToArray runs after the inner using.
                using (var cs = new CryptoStream(ms, encrypt, CryptoStreamMode.Write))
                {
                    byte[] xXml = Encoding.UTF8.GetBytes(Input);
                    cs.Write(xXml, 0, xXml.Length);
                }
                xBuff = ms.ToArray();
            }
            
            string Output = Convert.ToBase64String(xBuff);
            return Output;
        }

        public static string AES_decrypt(string Input, string key)
        {
            if (key.Length > 0 && key.Length < 32)
            {
                while (key.Length != 32)
                {
                    key += key.Substring(0,((32 - key.Length)>key.Length)? key.Length : (32-key.Length));
                }
            }
            else if (key.Length > 32)
            {
                key = key.Substring(0,32);
            }

            RijndaelManaged aes = new RijndaelManaged();
            aes.KeySize = 256;
            aes.BlockSize = 128;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = Encoding.UTF8.GetBytes(key).Take(32).ToArray();
            aes.IV = new byte[16];

            var decrypt = aes.CreateDecryptor();
            byte[] xBuff = null;

            using (var ms = new MemoryStream())
            {
                using (var cs = new CryptoStream(ms, decrypt, CryptoStreamMode.Write))
                {
                    // The input must be valid Base64. The decrypted bytes are read back as UTF-8.
                    byte[] xXml = Convert.FromBase64String(Input);
                    cs.Write(xXml, 0, xXml.Length);
                }

                xBuff = ms.ToArray();

            }

            String Output = Encoding.UTF8.GetString(xBuff);
            return Output;
        }
    }
}
