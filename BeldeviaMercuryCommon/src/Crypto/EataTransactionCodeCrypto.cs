/*
 * Provides the symmetric and hashing primitives for carnet transaction codes, built around a
 * versioned master key laid out as one version byte, then AES key bytes, then IV bytes. A master
 * key can be wrapped under a key derived from a random code and salt. It can also be wrapped under
 * a freshly generated session key, which in turn can be RSA-encrypted for a certificate's public
 * key. Text is encrypted with the master key's AES key and a random IV stored in front of the
 * ciphertext. The methods share one lazily created Aes, SHA-256 and random generator, and Aes key
 * and IV are reassigned on each call.
 */
using Newtonsoft.Json;
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Beldevia.Mercury.Common.DigitalSignatures;
using Beldevia.Mercury.Common.Models;

namespace Beldevia.Mercury.Common.Crypto
{
    public sealed class EataTransactionCodeCrypto : IEataTransactionCodeCrypto
    {
        /// <summary>
        /// New master keys always carry this version in byte 0. Methods reading an existing key
        /// take the version from that byte, so keys made under version 0 still decode.
        /// </summary>
        private const byte CurrentVersion = 1;
        /// <summary>
        /// Length in random bytes of a cancelation value.
        /// </summary>
        private const byte CancelationSize = 8;
        /// <summary>
        /// Number of chained SHA-256 passes applied by HashCancelation.
        /// </summary>
        private const int CancelationIterations = 10000;

        private Aes _aes;
        private HashAlgorithm _hash;
        private RandomNumberGenerator _rnd;

        /// <summary>
        /// Fills a new array of the given size from the shared random generator.
        /// </summary>
        private byte[] Generate(int size)
        {
            var result = new byte[size];
            Rnd.GetBytes(result);
            return result;
        }

        /// <summary>
        /// Maps a version byte to its size and iteration settings. Only 0 and 1 are known, and any
        /// other byte throws ArgumentOutOfRangeException, which is how an unknown first byte of a
        /// key is rejected.
        /// </summary>
        private static EataTransactionCodeCryptoSettings Settings(byte version)
        {
            switch (version)
            {
                case 0:
                    return EataTransactionCodeCryptoSettings.V0;
                case 1:
                    return EataTransactionCodeCryptoSettings.V1;
                default: throw new ArgumentOutOfRangeException(nameof(version), version, null);
            }
        }

        /// <summary>
        /// Builds a version 1 master key: byte 0 is the version, then KeySize random key bytes from
        /// offset 1, then IvSize random IV bytes from offset 1 + KeySize.
        /// </summary>
        public byte[] GenerateMasterKey()
        {
            var settings = Settings(CurrentVersion);
            var key = Generate(settings.KeySize);
            var iv = Generate(settings.IvSize);
            var masterKey = new byte[settings.MasterKeyLength];
            var i = 0;
            masterKey[i] = CurrentVersion;
            ++i;
            Array.Copy(key, 0, masterKey, i, settings.KeySize);
            i += settings.KeySize;
            Array.Copy(iv, 0, masterKey, i, settings.IvSize);
            return masterKey;
        }

        public Stream EncryptWithMasterKey(byte[] masterKey, Stream source)
        {
            return DoWithStream(masterKey, source, a => a.CreateEncryptor());

        }

        public Stream DecryptWithMasterKey(byte[] masterKey, Stream source)
        {
            return DoWithStream(masterKey, source, a => a.CreateDecryptor());
        }

        /// <summary>
        /// Splits the master key back into key and IV at the offsets GenerateMasterKey wrote. It
        /// returns a read-mode CryptoStream, so data is transformed as the caller reads; the caller
        /// disposes the returned stream.
        /// </summary>
        private Stream DoWithStream(byte[] masterKey, Stream source, Func<Aes, ICryptoTransform> op)
        {
            var settings = Settings(masterKey[0]);
            // Rejects keys whose length disagrees with their version's settings before any
            // copying.
            if (masterKey.Length != settings.MasterKeyLength)
                throw new Exception("Invalid key provided");

            var key = new byte[settings.KeySize];
            var iv = new byte[settings.IvSize];
            Array.Copy(masterKey, 1, key, 0, settings.KeySize);
            Array.Copy(masterKey, 1 + settings.KeySize, iv, 0, settings.IvSize);

            // Aes.KeySize is in bits, so the byte size is multiplied by 8. It is set before Key
            // because changing KeySize discards the current key.
            Aes.KeySize = settings.KeySize * 8;
            Aes.Key = key;
            Aes.IV = iv;

            return new CryptoStream(source, op(Aes), CryptoStreamMode.Read);
        }

        /// <summary>
        /// Runs PBKDF2 over the code with the salt and the version's iteration count. It reads
        /// KeySize + IvSize bytes in one call; the first KeySize bytes become the key and the rest
        /// the IV.
        /// </summary>
        private static void GetKeyAndIv(EataTransactionCodeCryptoSettings settings, byte[] code, byte[] salt, out byte[] key, out byte[] iv)
        {
            byte[] bytes;
            using (var deriveBytes = new Rfc2898DeriveBytes(code, salt, settings.Iterations))
            {
                bytes = deriveBytes.GetBytes(settings.KeySize + settings.IvSize);
            }

            key = new byte[settings.KeySize];
            iv = new byte[settings.IvSize];
            Array.Copy(bytes, key, settings.KeySize);
            Array.Copy(bytes, settings.KeySize, iv, 0, settings.IvSize);
        }

        /// <summary>
        /// Creates a random code and salt, derives an AES key and IV from them, and encrypts the
        /// whole master key, version byte included, into derivedKey. The version out value echoes
        /// masterKey[0], so Decrypt can choose the same settings; code, salt, derivedKey and
        /// version are all needed to recover the key.
        /// </summary>
        public void Generate(byte[] masterKey, out byte[] code, out byte[] derivedKey, out byte[] salt, out byte version)
        {
            version = masterKey[0];
            var settings = Settings(version);

            code = Generate(settings.CodeSize);
            salt = Generate(settings.SaltSize);
            GetKeyAndIv(settings, code, salt, out var key, out var iv);

            Aes.KeySize = settings.KeySize * 8;
            Aes.Key = key;
            Aes.IV = iv;

            using (var stream = new MemoryStream())
            using (var crypto = Aes.CreateEncryptor())
            using (var master = new MemoryStream(masterKey, false))
            using (var cryptoStream = new CryptoStream(master, crypto, CryptoStreamMode.Read))
            {
                // Reading the CryptoStream to its end processes the final padded block, so
                // derivedKey is complete once CopyTo returns.
                cryptoStream.CopyTo(stream);
                derivedKey = stream.ToArray();
            }
        }

        /// <summary>
        /// Inverse of Generate: re-derives the same key and IV from code and salt and decrypts
        /// derivedKey back to the master key bytes. A different code or salt gives a different key,
        /// so the output will not match the original.
        /// </summary>
        public byte[] Decrypt(byte[] code, byte[] salt, byte[] derivedKey, byte version)
        {
            var settings = Settings(version);
            GetKeyAndIv(settings, code, salt, out var key, out var iv);

            Aes.KeySize = settings.KeySize * 8;
            Aes.Key = key;
            Aes.IV = iv;

            using (var stream = new MemoryStream())
            using (var crypto = Aes.CreateDecryptor())
            using (var derived = new MemoryStream(derivedKey, false))
            using (var cryptoStream = new CryptoStream(derived, crypto, CryptoStreamMode.Read))
            {
                cryptoStream.CopyTo(stream);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Chains SHA-256 over its own output, starting from data, CancelationIterations times.
        /// Each pass yields 32 bytes, so an 8-byte cancelation ends as a 32-byte digest.
        /// </summary>
        private byte[] HashCancelation(byte[] data)
        {
            var result = data;
            for (var i = 0; i < CancelationIterations; ++i)
                result = Hash.ComputeHash(result);
            return result;
        }

        /// <summary>
        /// Returns a random 8-byte cancelation and its chained hash. The hash can be kept and the
        /// cancelation later checked against it with IsValidCancelation.
        /// </summary>
        public void GenerateCancelation(out byte[] cancelation, out byte[] hash)
        {
            cancelation = Generate(CancelationSize);
            hash = HashCancelation(cancelation);
        }

        public bool IsValidCancelation(byte[] cancelation, byte[] hash)
        {
            if (cancelation is null)
                throw new ArgumentNullException(nameof(cancelation));
            if (hash is null)
                throw new ArgumentNullException(nameof(hash));
            // Recomputes the chain and compares byte by byte; a stored hash of any other length
            // returns false.
            return HashCancelation(cancelation).SequenceEqual(hash);
        }

        /// <summary>
        /// Created on first use and reused by every call. Because Dispose nulls the field, a later
        /// call creates a fresh instance.
        /// </summary>
        private Aes Aes
        {
            //Just remove some CodeAnalysis warning
            [SuppressMessage("ReSharper", "ConditionIsAlwaysTrueOrFalse")]
            get => _aes ?? (_aes = Aes.Create()) ?? throw new Exception("Fail to create AES");
        }


        private HashAlgorithm Hash
        {
            //Just remove some CodeAnalysis warning
            [SuppressMessage("ReSharper", "ConditionIsAlwaysTrueOrFalse")]
            get => _hash ?? (_hash = SHA256.Create()) ?? throw new Exception("Fail to create SHA256");
        }

        private RandomNumberGenerator Rnd
        {
            //Just remove some CodeAnalysis warning
            [SuppressMessage("ReSharper", "ConditionIsAlwaysTrueOrFalse")]
            get => _rnd ?? (_rnd = RandomNumberGenerator.Create()) ?? throw new Exception("Fail to create RandomNumberGenerator");
        }

        /// <summary>
        /// Releases the three cached algorithm objects. The instance stays usable, because each
        /// property recreates its object on demand.
        /// </summary>
        public void Dispose()
        {
            _aes?.Dispose();
            _aes = null;
            _hash?.Dispose();
            _hash = null;
            _rnd?.Dispose();
            _rnd = null;
        }

        /// <summary>
        /// The length counts output characters and must be a positive multiple of 4 so it maps to
        /// whole 3-byte Base64 groups; for example, 16 gives 12 random bytes.
        /// </summary>
        public string GenerateCarnetCodeShare(int length)
        {
            if (length % 4 != 0 || length <= 0)
                throw new ArgumentOutOfRangeException(nameof(length), length, "Must be > 0 && multiple of 4");
            var data = Generate(length / 4 * 3);
            return Base64Url.Encode(data);
        }



        /// <summary>
        /// Returns null for null or empty text. Otherwise the text is UTF-8 encoded and encrypted,
        /// and the result is Base64 of the IV-prefixed ciphertext.
        /// </summary>
        public string EncryptExtraInformations(byte[] masterKey, string data)
        {
            if (string.IsNullOrEmpty(data))
                return null;
            var bytes = Encoding.UTF8.GetBytes(data);
            var encrypted = EncryptExtraInformations(masterKey, bytes);
            return Convert.ToBase64String(encrypted);
        }

        /// <summary>
        /// Uses only the key part of the master key with a new random IV per call, so equal inputs
        /// give different outputs. The IV is written first, then the ciphertext.
        /// </summary>
        public byte[] EncryptExtraInformations(byte[] masterKey, byte[] bytes)
        {
            var settings = Settings(masterKey[0]);
            var key = new byte[settings.KeySize];
            Array.Copy(masterKey, 1, key, 0, settings.KeySize);
            var iv = Generate(settings.IvSize);

            Aes.KeySize = settings.KeySize * 8;
            Aes.Key = key;
            Aes.IV = iv;
            using (var stream = new MemoryStream())
            {
                stream.Write(iv, 0, iv.Length);
                using (var encryptor = Aes.CreateEncryptor())
                using (var cryptoStream = new CryptoStream(stream, encryptor, CryptoStreamMode.Write))
                    cryptoStream.Write(bytes, 0, bytes.Length);
                // The CryptoStream is closed before this line so its final block is written.
                // ToArray still works on the MemoryStream that the CryptoStream closed.
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Mirrors the string encryptor: null or empty input gives null, otherwise the input is
        /// Base64-decoded, decrypted and UTF-8-decoded.
        /// </summary>
        public string DecryptExtraInformations(byte[] masterKey, string data)
        {
            if (string.IsNullOrEmpty(data))
                return null;
            var bytes = Convert.FromBase64String(data);
            var decrypted = DecryptExtraInformations(masterKey, bytes);
            return Encoding.UTF8.GetString(decrypted);
        }

        /// <summary>
        /// Expects the layout EncryptExtraInformations writes: the first IvSize bytes are the IV
        /// and the rest is ciphertext. The IV stored inside masterKey is not used here.
        /// </summary>
        public byte[] DecryptExtraInformations(byte[] masterKey, byte[] bytes)
        {
            var settings = Settings(masterKey[0]);
            var key = new byte[settings.KeySize];
            var iv = new byte[settings.IvSize];
            Array.Copy(masterKey, 1, key, 0, settings.KeySize);
            Array.Copy(bytes, 0, iv, 0, settings.IvSize);

            Aes.KeySize = settings.KeySize * 8;
            Aes.Key = key;
            Aes.IV = iv;
            using (var stream = new MemoryStream())
            {
                using (var decryptor = Aes.CreateDecryptor())
                using (var cryptoStream = new CryptoStream(stream, decryptor, CryptoStreamMode.Write))
                    cryptoStream.Write(bytes, settings.IvSize, bytes.Length - settings.IvSize);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Makes a fresh version 1 master key as sessionKey and encrypts the given master key with
        /// the session key's own key and IV. DecryptSessionKey with the same sessionKey recovers
        /// it.
        /// </summary>
        public void GenerateSessionKey(byte[] masterKey, out byte[] sessionKey, out byte[] derivedKey)
        {
            if (masterKey is null)
                throw new ArgumentNullException(nameof(masterKey));
            sessionKey = GenerateMasterKey();
            using (var master = new MemoryStream(masterKey))
            using (var derived = new MemoryStream())
            using (var crypto = EncryptWithMasterKey(sessionKey, master))
            {
                crypto.CopyTo(derived);
                crypto.Flush();
                derivedKey = derived.ToArray();
            }
        }

        /// <summary>
        /// Inverse of GenerateSessionKey: decrypts derivedKey with the session key's built-in key
        /// and IV.
        /// </summary>
        public void DecryptSessionKey(byte[] sessionKey, byte[] derivedKey, out byte[] masterKey)
        {
            using (var derived = new MemoryStream(derivedKey))
            using (var master = new MemoryStream())
            using (var crypto = DecryptWithMasterKey(sessionKey, derived))
            {
                crypto.CopyTo(master);
                crypto.Flush();
                masterKey = master.ToArray();
            }
        }

        /// <summary>
        /// Encrypts clear with masterKey and wraps masterKey under a new session key. It then
        /// encrypts that session key with the RSA public key of the certificate in
        /// customsPublicKey, using OAEP with SHA-256.
        /// </summary>
        public void EncryptPreDeclaration(string clear, byte[] masterKey, byte[] customsPublicKey, out byte[] sessionKeyEncrypted, out byte[] derivedKey, out string encrypted)
        {
            encrypted = EncryptExtraInformations(masterKey, clear);
            GenerateSessionKey(masterKey, out var sessionKey, out derivedKey);
            sessionKeyEncrypted = EncryptPreDeclaration(customsPublicKey, sessionKey);
        }

        private static RSA LoadRsa(X509Certificate2 certificate)
        {
            return certificate.GetRSAPublicKey();
        }

        /// <summary>
        /// publicKey holds certificate bytes, not a raw key; the RSA key is read from that
        /// certificate.
        /// </summary>
        private static byte[] EncryptPreDeclaration(byte[] publicKey, byte[] data)
        {
            using (var rsa = LoadRsa(new X509Certificate2(publicKey)))
                return rsa.Encrypt(data, RSAEncryptionPadding.OaepSHA256);
        }

        /// <summary>
        /// Takes the session key already RSA-decrypted, unwraps the master key from derivedKey,
        /// then decrypts the text with it. The master key is also returned to the caller.
        /// </summary>
        public void DecryptPreDeclaration(string encrypted, byte[] sessionKey, byte[] derivedKey, out byte[] masterKey, out string clear)
        {
            DecryptSessionKey(sessionKey, derivedKey, out masterKey);
            clear = DecryptExtraInformations(masterKey, encrypted);
        }
    }
}
