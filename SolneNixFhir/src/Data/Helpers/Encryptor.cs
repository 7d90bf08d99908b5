/*
 * Encrypts and decrypts strings with AES, using one key and IV that the instance holds. Text goes
 * to UTF-8 bytes and ciphertext comes back as Base64 text. The constructor builds both transforms
 * once. Every public call then routes through Transform, which streams the bytes through a
 * CryptoStream.
 */
using System.Security.Cryptography;
using System.Text;
namespace SolneNix.Fhir.Data.Helpers {
    public class Encryptor {
        private ICryptoTransform _encryptor;
        private ICryptoTransform _decryptor;
        private UTF8Encoding _encoder;

        // Placeholder key material (32-byte key, 16-byte IV)
        private readonly byte[] Key = new byte[32];
        private readonly byte[] Vector = new byte[16];

        public Encryptor() {
            CreateEncryptor();
        }

        private void CreateEncryptor() {
            var rij = Aes.Create("AesManaged");

            _encryptor = rij.CreateEncryptor(Key, Vector);
            _decryptor = rij.CreateDecryptor(Key, Vector);
            _encoder = new UTF8Encoding();
        }

        public string Encrypt(string unencrypted) {
            return Convert.ToBase64String(Encrypt(_encoder.GetBytes(unencrypted)));
        }

        public string Decrypt(string encrypted) {
            return _encoder.GetString(Decrypt(Convert.FromBase64String(encrypted)));
        }

        private byte[] Encrypt(byte[] buffer) {
            return Transform(buffer, _encryptor);
        }

        private byte[] Decrypt(byte[] buffer) {
            return Transform(buffer, _decryptor);
        }

        /// <summary>
        /// Disposing the CryptoStream before ToArray is what writes the final padded block; reading
        /// the MemoryStream inside the using block would give truncated output.
        /// </summary>
        protected byte[] Transform(byte[] buffer, ICryptoTransform transform) {
            var stream = new MemoryStream();
            using (var cs = new CryptoStream(stream, transform, CryptoStreamMode.Write)) {
                cs.Write(buffer, 0, buffer.Length);
            }
            return stream.ToArray();
        }

        /// <summary>
        /// Null and empty strings come back unchanged instead of being encrypted or decrypted.
        /// </summary>
        public string EncryptString(string str) {
            if (!string.IsNullOrEmpty(str)) {
                str = Encrypt(str);
            }
            return str;
        }

        public string UnencryptString(string str) {
            if (!string.IsNullOrEmpty(str)) {
                str = Decrypt(str);
            }
            return str;
        }
    }
}
