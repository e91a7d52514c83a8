/*
 * Static helpers for password-based Rijndael encryption, random values, names and numbers derived
 * from SHA-1, and RSA keys stored as XML text. Password encryption derives key and IV with PBKDF2
 * from a random salt that is written at the front of the output, so DecryptBytes needs only the
 * password and the same isFast flag. RSA keys travel as XmlSerializer text of RSAParameters, which
 * InitRsaCryptoPair produces and the RSA encrypt and decrypt methods read back. The random helpers
 * draw from one shared crypto RNG, while GenerateTransactionID uses the Random it is given.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Xml.Serialization;

namespace SolroRen.Util
{
    public class MyRijndael
    {
        public static string DEFAULT_ENCRYPTION_PATH = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Rijndael.dat");
        private static RNGCryptoServiceProvider cryptorng = new RNGCryptoServiceProvider();



        public const int SECRET_LENGTH = 20;



        public static void GetRandomBytes(byte[] byteArrayToFill)
        {
            cryptorng.GetBytes(byteArrayToFill);
        }
        public static byte[] GetRandomSalt16B()
        {
            byte[] salt = new byte[16];
            GetRandomBytes(salt);
            return salt;
        }
        /// <summary>
        /// Key and IV come from one PBKDF2 stream, the key from its first 32 bytes and the IV from
        /// the next 16, so both depend only on password, salt and iteration count; isFast drops the
        /// count from 1000 to 1 and must match between encryption and decryption.
        /// </summary>
        private static SymmetricAlgorithm GetAlgorithm(byte[] salt, string password, bool isFast)
        {
            int iterations = 1000;
            if (isFast) iterations = 1;
            Rijndael algo = Rijndael.Create();
            Rfc2898DeriveBytes rdb = new Rfc2898DeriveBytes(password, salt, iterations);
            algo.Mode = CipherMode.CBC;
            algo.Padding = PaddingMode.ISO10126;
            algo.Key = rdb.GetBytes(32);
            algo.IV = rdb.GetBytes(16);
            return algo;
        }
        /// <summary>
        /// Output is the 16-byte salt followed by the CBC ciphertext, which padding always rounds
        /// up to whole 16-byte blocks, adding a full extra block for whole-block input: 10 clean
        /// bytes give 16 + 16 = 32, and 16 give 16 + 32 = 48.
        /// </summary>
        public static byte[] EncryptBytes(byte[] cleanBytes, string password, bool isFast = false)
        {
            byte[] salt = GetRandomSalt16B();
            ICryptoTransform encryptor = GetAlgorithm(salt, password, isFast).CreateEncryptor();
            using (MemoryStream output = new MemoryStream())
            {
                using (CryptoStream encryptorStream = new CryptoStream(output, encryptor, CryptoStreamMode.Write))
                {
                    encryptorStream.Write(cleanBytes, 0, cleanBytes.Length);
                    // Closing flushes the final padded block into output; reading output before
                    // this would drop it, and ToArray still works on the closed MemoryStream.
                    encryptorStream.Close();
                    byte[] encryptedArray = output.ToArray();
                    byte[] retByteArray = new byte[encryptedArray.Length + 16];
                    Array.Copy(salt, retByteArray, 16);
                    Array.Copy(encryptedArray, 0, retByteArray, 16, encryptedArray.Length);
                    return retByteArray;
                }
            }
        }
        public static byte[] DecryptBytes(byte[] cipherBytes, string password, bool isFast = false)
        {
            byte[] salt = new byte[16];
            // Input shorter than the 16-byte salt makes this length negative and throws.
            byte[] bytesToDecrypt = new byte[cipherBytes.Length - 16];
            Array.Copy(cipherBytes, salt, 16);
            Array.Copy(cipherBytes, 16, bytesToDecrypt, 0, cipherBytes.Length - 16);
            ICryptoTransform decryptor = GetAlgorithm(salt, password, isFast).CreateDecryptor();
            using (MemoryStream output = new MemoryStream())
            {
                using (CryptoStream decryptorStream = new CryptoStream(output, decryptor, CryptoStreamMode.Write))
                {
                    decryptorStream.Write(bytesToDecrypt, 0, bytesToDecrypt.Length);
                    decryptorStream.Close();
                    return output.ToArray();
                }
            }
        }



        /// <summary>
        /// Base64 of 500 bytes is 668 characters; after removing +, / and = and lowercasing,
        /// leading digits are dropped while more than len characters remain, and "CryptoError" is
        /// returned when fewer than len are left.
        /// </summary>
        public static string GetRandomFileString(int len)
        {
            byte[] cryptoRand = new byte[500];
            cryptorng.GetBytes(cryptoRand);
            string retString = Convert.ToBase64String(cryptoRand);
            retString = retString.Replace("+", "");
            retString = retString.Replace("/", "");
            retString = retString.Replace("=", "");
            retString = retString.ToLowerInvariant();
            while (retString.Length > len && retString[0] >= '0' && retString[0] <= '9') retString = retString.Substring(1);
            if (retString.Length < len) return "CryptoError";
            else return retString.Substring(0, len);
        }
        /// <summary>
        /// Hex of the 20-byte SHA-1 of the UTF-8 text is 40 uppercase characters, of which the
        /// first length are returned; a length above 40 makes Substring throw.
        /// </summary>
        public static string GetUniqueName(string anyText, int length)
        {
            using (SHA1Managed sha1 = new SHA1Managed())
            {
                byte[] hash = sha1.ComputeHash(Encoding.UTF8.GetBytes(anyText));
                StringBuilder sb = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                {
                    sb.Append(b.ToString("X2"));
                }
                return sb.ToString().Substring(0, length);
            }
        }
        /// <summary>
        /// Same as the string overload, but hashes the bytes as given.
        /// </summary>
        public static string GetUniqueName(byte[] byteArray, int length)
        {
            using (SHA1Managed sha1 = new SHA1Managed())
            {
                byte[] hash = sha1.ComputeHash(byteArray);
                StringBuilder sb = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                {
                    sb.Append(b.ToString("X2"));
                }
                return sb.ToString().Substring(0, length);
            }
        }
        public static ulong GetUniqueUlong(string anyText)
        {
            using (SHA1Managed sha1 = new SHA1Managed())
            {
                byte[] hash = sha1.ComputeHash(Encoding.UTF8.GetBytes(anyText));
                ulong returnUlong = 0;
                for (int i = 0; i < 8; i++)
                {
                    // The first 8 hash bytes form the value little-endian: hash[0] is the lowest
                    // byte and hash[7] the highest.
                    returnUlong |= ((ulong)(hash[i]) << (i * 8));
                }
                return returnUlong;
            }
        }
        public static byte[] GetSha1(byte[] byteArray)
        {
            using (SHA1Managed sha1 = new SHA1Managed())
            {
                return sha1.ComputeHash(byteArray);
                
            }
        }



        public static void InitRsaCryptoPair(out string prv, out string pub)
        {
            // Private text holds every key parameter, public text only modulus and exponent, both
            // as XmlSerializer output that DeserializeRsaParameters reads.
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(2048);
            RSAParameters prvRsa = rsa.ExportParameters(true);
            RSAParameters pubRsa = rsa.ExportParameters(false);
            prv = SerializeRsaParameters(prvRsa);
            pub = SerializeRsaParameters(pubRsa);
        }
        public static string SerializeRsaParameters(RSAParameters parameters)
        {
            var strWriter = new StringWriter();
            var serializer = new XmlSerializer(typeof(RSAParameters));
            serializer.Serialize(strWriter, parameters);            
            return strWriter.ToString();
        }
        public static RSAParameters DeserializeRsaParameters(string rsaString)
        {
            var strReader = new StringReader(rsaString);
            var serializer = new XmlSerializer(typeof(RSAParameters));
            return (RSAParameters)serializer.Deserialize(strReader);

        }
        public static byte[] EncryptBytesWithRsa(byte[] cleanArray, string pubKey)
        {
            RSAParameters rsaParam = DeserializeRsaParameters(pubKey);
            var rsa = new RSACryptoServiceProvider();
            rsa.ImportParameters(rsaParam);
            // False selects PKCS#1 v1.5 padding, which limits a 2048-bit key to 245 clean bytes
            // per call; decryption must use the same setting.
            return rsa.Encrypt(cleanArray, false);
        }
        public static byte[] DecryptBytesWithRsa(byte[] encryptedBytes, string prvKey)
        {
            RSAParameters rsaParam = DeserializeRsaParameters(prvKey);
            var rsa = new RSACryptoServiceProvider();
            rsa.ImportParameters(rsaParam);
            return rsa.Decrypt(encryptedBytes, false);
        }

        public static ulong GenerateTransactionID(Random rnd)
        {
            byte[] rndBytes = new byte[8];
            rnd.NextBytes(rndBytes);
            // Draws from the given Random rather than the shared crypto RNG; byte order follows
            // the machine's endianness.
            return BitConverter.ToUInt64(rndBytes, 0);
        }

        public static bool LoadRsaKey(string rsaFileContent, out string nick, out string key)
        {
            nick = key = "";
            if (!rsaFileContent.StartsWith("RsaKey@")) return false;
            // Expected form is RsaKey@nick@key; Replace removes every occurrence of the prefix,
            // not only the leading one.
            rsaFileContent = rsaFileContent.Replace("RsaKey@", "");
            int idx = rsaFileContent.IndexOf("@");
            // Rejects a missing separator and an empty nick; the key is all text after the first @
            // and may itself contain @.
            if (idx < 1) return false;
            nick = rsaFileContent.Substring(0, idx);
            key = rsaFileContent.Substring(nick.Length + 1);
            return true;
        }
    }
}
