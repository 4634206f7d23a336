/*
 * Implements wallet encryption with AES. A user code is stretched with PBKDF2 over a random salt
 * (the seed) into a 32-byte block, which SplitKey cuts into a key and an IV. That derived key only
 * wraps a random 32-byte master key, and the master key encrypts the data. Seed and wrapped master
 * key are kept as base64, so the same code and seed always rebuild the same wrapping key.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Linq;
using Beldevia.Mercury.Wallet.Api;

namespace Beldevia.Mercury.Wallet.Code
{
    public class WalletCrypto : IWalletCrypto
    {
        private const byte KeySize = 16;
        private const byte IvSize = 16;
        private const byte SaltSize = 8;
        /// <summary>
        /// 32 bytes, laid out as the key followed by the IV; SplitKey and JoinKey both rely on this
        /// layout.
        /// </summary>
        private const byte ByteSize = KeySize + IvSize;
        /// <summary>
        /// PBKDF2 iteration count; changing it derives different wrapping keys, so stored master
        /// keys could no longer be unwrapped.
        /// </summary>
        private const int Iterations = 10000;

        /// <summary>
        /// Reverses GenerateMasterKey: it rebuilds the wrapping key from code and seed, decrypts
        /// the master key and splits it. With a wrong code, decryption or the 32-byte check in
        /// SplitKey usually throws.
        /// </summary>
        public void LoadMasterKey(string code, string seed, string masterKeyEncrypted, out SymetricalKey masterKey)
        {
            var key = LoadKey(code, Convert.FromBase64String(seed));
            var masterKeyBytes = Convert.FromBase64String(masterKeyEncrypted);
            masterKeyBytes = Decrypt(masterKeyBytes, key);
            masterKey = SplitKey(masterKeyBytes);
        }

        /// <summary>
        /// Under the default CBC mode and PKCS7 padding, the 32 random bytes encrypt to 48 bytes,
        /// which become 64 base64 characters; the 8-byte salt becomes 12 characters.
        /// </summary>
        public void GenerateMasterKey(string code, out string seed, out string masterKeyEncrypted, out SymetricalKey masterKey)
        {
            var salt = new byte[SaltSize];
            var bytes = new byte[ByteSize];
            using var rng = RandomNumberGenerator.Create()
                ?? throw new Exception("Fail to generate RandomNumberGenerator implementation");
            rng.GetBytes(salt);
            rng.GetBytes(bytes);
            seed = Convert.ToBase64String(salt);
            var key = LoadKey(code, salt);
            var encrypted = Encrypt(bytes, key);
            masterKeyEncrypted = Convert.ToBase64String(encrypted);
            masterKey = SplitKey(bytes);
        }

        /// <summary>
        /// Draws a fresh salt and re-wraps the same master key, so data already encrypted with it
        /// stays readable; seed and masterKeyEncrypted must be stored together.
        /// </summary>
        public void ChangeCode(string code, out string seed, out string masterKeyEncrypted, SymetricalKey masterKey)
        {
            var salt = new byte[SaltSize];
            using var rng = RandomNumberGenerator.Create()
                ?? throw new Exception("Fail to generate RandomNumberGenerator implementation");
            rng.GetBytes(salt);
            seed = Convert.ToBase64String(salt);
            var key = LoadKey(code, salt);
            var bytes = JoinKey(masterKey);
            var encrypted = Encrypt(bytes, key);
            masterKeyEncrypted = Convert.ToBase64String(encrypted);
        }

        private static SymetricalKey LoadKey(string code, byte[] seed)
        {
            byte[] keyBytes;
            using (var keyGenerator = new Rfc2898DeriveBytes(code, seed, Iterations))
            {
                keyBytes = keyGenerator.GetBytes(ByteSize);
            }
            return SplitKey(keyBytes);
        }

        /// <summary>
        /// Throws ArgumentException unless exactly 32 bytes arrive; bytes 0 to 15 become the key
        /// and bytes 16 to 31 the IV.
        /// </summary>
        private static SymetricalKey SplitKey(byte[] bytes)
        {
            if (bytes.Length != ByteSize)
            {
                throw new ArgumentException();
            }

            var key = new byte[KeySize];
            var iv = new byte[IvSize];
            Array.Copy(bytes, key, KeySize);
            Array.Copy(bytes, KeySize, iv, 0, IvSize);
            return new SymetricalKey(key, iv);
        }

        /// <summary>
        /// Inverse of SplitKey; rejects a key unless both of its parts are 16 bytes long.
        /// </summary>
        private static byte[] JoinKey(SymetricalKey key)
        {
            if (key.Key.Length != KeySize)
            {
                throw new ArgumentException();
            }

            if (key.Iv.Length != IvSize)
            {
                throw new ArgumentException();
            }

            var bytes = new byte[ByteSize];
            Array.Copy(key.Key, bytes, KeySize);
            Array.Copy(key.Iv, 0, bytes, KeySize, IvSize);
            return bytes;
        }

        private static Aes Create(SymetricalKey key)
        {
            var aes = Aes.Create();
            if (aes == null)
            {
                throw new Exception("Fail to generate AES implementation");
            }

            // Fixes AES-128, matching the 16-byte key assigned next.
            aes.KeySize = KeySize * 8;
            aes.Key = key.Key;
            aes.IV = key.Iv;
            return aes;
        }

        private static Stream Do(Stream source, SymetricalKey key, Func<Aes, ICryptoTransform> op)
        {
            var aes = Create(key);
            var transform = op(aes);

            // The caller owns the returned stream. Disposing it disposes the CryptoStream and,
            // with it, the source, then the transform and the AES instance.
            return new WrappedStream(new CryptoStream(source, transform, CryptoStreamMode.Read), transform, aes);
        }

        /// <summary>
        /// Reads source to its end and disposes it; destination is written up to its end but left
        /// open, so the caller must rewind it before reading.
        /// </summary>
        private static void Do(Stream source, Stream destination, SymetricalKey key, Func<Aes, ICryptoTransform> op)
        {
            using var aes = Create(key);
            using (source)
            {
                using var cs = new CryptoStream(source, op(aes), CryptoStreamMode.Read);
                cs.CopyTo(destination);
            }
        }

        /// <summary>
        /// Runs the stream overload over memory streams and returns the whole transformed array.
        /// </summary>
        private static byte[] Do(byte[] source, SymetricalKey key, Func<Aes, ICryptoTransform> op)
        {
            using var input = new MemoryStream(source, false);
            using var output = new MemoryStream();
            Do(input, output, key, op);
            return output.ToArray();
        }

        public Stream Encrypt(Stream source, SymetricalKey key)
        {
            return Do(source, key, aes => aes.CreateEncryptor());
        }

        public void Encrypt(Stream source, Stream destination, SymetricalKey key)
        {
            Do(source, destination, key, aes => aes.CreateEncryptor());
        }

        public byte[] Encrypt(byte[] source, SymetricalKey key)
        {
            return Do(source, key, aes => aes.CreateEncryptor());
        }

        public Stream Decrypt(Stream source, SymetricalKey key)
        {
            return Do(source, key, aes => aes.CreateDecryptor());
        }

        public void Decrypt(Stream source, Stream destination, SymetricalKey key)
        {
            Do(source, destination, key, aes => aes.CreateDecryptor());
        }

        public byte[] Decrypt(byte[] source, SymetricalKey key)
        {
            return Do(source, key, aes => aes.CreateDecryptor());
        }
    }
}
