/*
 * Checks the wallet's cryptographic helpers against independent computations. These are
 * HMAC-SHA256 for confirmation codes and framework AES-CBC for master-key encryption. SHA-256
 * chains check cancelations, and RSA-OAEP is checked for pre-declaration session keys. Master keys
 * start with a version byte, followed by the AES key and a 16-byte IV. Tests either take them from
 * GenerateMasterKey, which gives version 1, or build them at random with Key.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Beldevia.Mercury.Common.Crypto;
using Beldevia.Mercury.Common.Models;
using Xunit;

namespace Beldevia.Mercury.Tests.Common
{
    public class ConfirmationCodeTests
    {
        // The text is carnet id, type number, index, the UTC second in "O" format, declared goods
        // and definitive goods, each followed by CRLF; the code is its HMAC-SHA256 under the master
        // key, folded to 8 bytes by XOR of the four 8-byte quarters. Unspecified is taken as UTC,
        // Local is converted, milliseconds are dropped.
        [Theory]
        [InlineData(DateTimeKind.Utc, 0)]
        [InlineData(DateTimeKind.Unspecified, 789)]
        [InlineData(DateTimeKind.Local, 999)]
        public void Compute_HashesTheCanonicalTextOfTheTransaction(DateTimeKind kind, int milliseconds)
        {
            // Sixteen ASCII bytes serve as the master key for the HMAC.
            var key = Encoding.ASCII.GetBytes("0123456789abcdef");
            var utc = new DateTime(2024, 3, 5, 10, 20, 30, milliseconds, DateTimeKind.Utc);
            // All three cases are the same instant: Local is converted from the UTC value, and the
            // others only relabel it.
            var date = kind == DateTimeKind.Local ? utc.ToLocalTime() : DateTime.SpecifyKind(utc, kind);

            // The arguments are carnet id 42, Export, index 3, the date, the declared goods
            // "1-3,5" and null definitive goods.
            var code = new ConfirmationCodeComputer().Compute(key, 42, TransactionType.Export, 3, date, "1-3,5", null, out var text);

            // Export is written as 2, the milliseconds become zeros, and the null definitive goods
            // leave an empty line before the last CRLF.
            const string expectedText = "42\r\n2\r\n3\r\n2024-03-05T10:20:30.0000000Z\r\n1-3,5\r\n\r\n";
            Assert.Equal(expectedText, text);
            var hmac = HMACSHA256.HashData(key, Encoding.UTF8.GetBytes(expectedText));
            // HMAC-SHA256 gives 32 bytes, and code byte i is the XOR of bytes i, i+8, i+16 and
            // i+24.
            Assert.Equal(Enumerable.Range(0, 8).Select(i => (byte)(hmac[i] ^ hmac[i + 8] ^ hmac[i + 16] ^ hmac[i + 24])), code);
        }
    }

    public class TransactionCodeCryptoTests : IDisposable
    {
        private readonly EataTransactionCodeCrypto _crypto = new EataTransactionCodeCrypto();

        /// <summary>
        /// The crypto object is disposed after each test.
        /// </summary>
        public void Dispose() => _crypto.Dispose();

        /// <summary>
        /// A key in the layout [version][key][16-byte IV]; version 0 has a 16-byte key, version 1
        /// a 32-byte key.
        /// </summary>
        private static byte[] Key(byte version, int keySize)
        {
            var key = RandomNumberGenerator.GetBytes(1 + keySize + 16);
            key[0] = version;
            return key;
        }

        /// <summary>
        /// This reference AES-CBC uses the framework's default PKCS7 padding, and both directions
        /// are checked against it.
        /// </summary>
        private static byte[] Aes(byte[] key, byte[] iv, byte[] data, bool encrypt)
        {
            using var aes = System.Security.Cryptography.Aes.Create();
            aes.Key = key;
            return encrypt ? aes.EncryptCbc(data, iv) : aes.DecryptCbc(data, iv);
        }

        [Fact]
        public void MasterKey_IsRecoveredFromTheTransactionCodeItWasHiddenUnder()
        {
            var masterKey = _crypto.GenerateMasterKey();
            // 49 is 1 version byte, a 32-byte key and a 16-byte IV.
            Assert.Equal(49, masterKey.Length);
            Assert.Equal(1, masterKey[0]);

            _crypto.Generate(masterKey, out var code, out var derivedKey, out var salt, out var version);

            Assert.Equal((8, 8, (byte)1), (code.Length, salt.Length, version));
            Assert.Equal(64, derivedKey.Length); // 49 bytes padded to whole AES blocks
            // The same code, salt, derived key and version recover the master key exactly.
            Assert.Equal(masterKey, _crypto.Decrypt(code, salt, derivedKey, version));

            // Another code never gives the master key back: bad padding or other bytes.
            code[0] ^= 1;
            byte[] other;
            // A changed code may fail on padding, or may decrypt to other bytes. The exception is
            // turned into null so both outcomes go through the same assertion.
            try
            {
                other = _crypto.Decrypt(code, salt, derivedKey, version);
            }
            catch (CryptographicException)
            {
                other = null;
            }
            Assert.NotEqual(masterKey, other);
        }

        [Fact]
        public void Cancelation_IsCheckedAgainstItsSha256Chain()
        {
            _crypto.GenerateCancelation(out var cancelation, out var hash);

            var expected = cancelation;
            // The hash is the cancelation passed through SHA-256 ten thousand times in a row.
            for (var i = 0; i < 10000; ++i)
                expected = SHA256.HashData(expected);
            Assert.Equal(8, cancelation.Length);
            Assert.Equal(expected, hash);
            Assert.True(_crypto.IsValidCancelation(cancelation, hash));

            // Flipping the top bit of the last byte is enough to break the chain.
            cancelation[7] ^= 0x80;
            Assert.False(_crypto.IsValidCancelation(cancelation, hash));
            Assert.Throws<ArgumentNullException>(() => _crypto.IsValidCancelation(null, hash));
            Assert.Throws<ArgumentNullException>(() => _crypto.IsValidCancelation(cancelation, null));
        }

        // AES-CBC with the key and IV taken from the master key, for both key versions.
        [Theory]
        [InlineData(0, 16)]
        [InlineData(1, 32)]
        public void EncryptWithMasterKey_IsAesCbcUnderTheKeyAndIvOfTheMasterKey(byte version, int keySize)
        {
            var masterKey = Key(version, keySize);
            var clear = Encoding.UTF8.GetBytes("carnet BE12AB34, 3 articles");

            using var encrypted = new MemoryStream();
            // The clear text is read from a stream, and the encrypted result is copied out so it
            // can be compared as bytes.
            _crypto.EncryptWithMasterKey(masterKey, new MemoryStream(clear)).CopyTo(encrypted);

            // For version 0 the key is bytes 1 to 16 and the IV bytes 17 to 32; for version 1 the
            // key is bytes 1 to 32 and the IV bytes 33 to 48.
            var key = masterKey[1..(1 + keySize)];
            var iv = masterKey[(1 + keySize)..];
            Assert.Equal(Aes(key, iv, clear, true), encrypted.ToArray());

            using var decrypted = new MemoryStream();
            _crypto.DecryptWithMasterKey(masterKey, new MemoryStream(encrypted.ToArray())).CopyTo(decrypted);
            Assert.Equal(clear, decrypted.ToArray());
        }

        [Theory]
        [InlineData(1, 33, typeof(Exception))] // a version-0 length under version 1
        [InlineData(0, 49, typeof(Exception))] // a version-1 length under version 0
        [InlineData(2, 49, typeof(ArgumentOutOfRangeException))] // unknown version
        public void EncryptWithMasterKey_RefusesKeysOfTheWrongShape(byte version, int length, Type exception)
        {
            // The key is zero-filled; only its version byte and its length differ from case to
            // case. 33 is the version-0 length and 49 the version-1 length.
            var key = new byte[length];
            key[0] = version;

            Assert.IsType(exception, Record.Exception(() => _crypto.EncryptWithMasterKey(key, new MemoryStream())));
        }

        [Fact]
        public void ExtraInformations_AreEncryptedWithAFreshIvAheadOfTheText()
        {
            var masterKey = _crypto.GenerateMasterKey();

            var first = _crypto.EncryptExtraInformations(masterKey, "Déclaration n°1");
            // The same text twice gives different output because each call draws a new IV.
            var second = _crypto.EncryptExtraInformations(masterKey, "Déclaration n°1");

            Assert.NotEqual(first, second);
            var bytes = Convert.FromBase64String(first);
            // The Base64 text holds the 16-byte IV followed by the cipher text. Bytes 1 to 32 of a
            // generated version-1 master key are the AES key.
            var clear = Aes(masterKey[1..33], bytes[..16], bytes[16..], false);
            Assert.Equal("Déclaration n°1", Encoding.UTF8.GetString(clear));
            Assert.Equal("Déclaration n°1", _crypto.DecryptExtraInformations(masterKey, second));
            // Empty text encrypts to null, and null decrypts to null.
            Assert.Null(_crypto.EncryptExtraInformations(masterKey, ""));
            Assert.Null(_crypto.DecryptExtraInformations(masterKey, (string)null));
        }

        [Fact]
        public void PreDeclaration_SessionKeyIsForTheCustomsCertificateAndGivesTheDeclarationBack()
        {
            using var rsa = RSA.Create(2048);
            // The self-signed certificate is valid from a day before to a day after now, and acts
            // as the customs certificate.
            using var certificate = new CertificateRequest("CN=Customs", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
                .CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(1));
            var masterKey = _crypto.GenerateMasterKey();

            _crypto.EncryptPreDeclaration("Déclaration n°1", masterKey, certificate.RawData, out var sessionKeyEncrypted, out var derivedKey, out var encrypted);

            // Only the certificate's private key, with OAEP SHA-256, opens the session key.
            var sessionKey = rsa.Decrypt(sessionKeyEncrypted, RSAEncryptionPadding.OaepSHA256);
            Assert.NotEqual(masterKey, sessionKey);
            // The session key together with the derived key gives back both the master key and the
            // declaration text.
            _crypto.DecryptPreDeclaration(encrypted, sessionKey, derivedKey, out var recovered, out var clear);
            Assert.Equal(masterKey, recovered);
            Assert.Equal("Déclaration n°1", clear);
        }

        [Fact]
        public void CarnetCodeShare_HasTheAskedLengthInBase64Url()
        {
            var share = _crypto.GenerateCarnetCodeShare(12);

            Assert.Matches("^[A-Za-z0-9_-]{12}$", share);
            // Every 4 Base64Url characters carry 3 bytes, so 12 characters decode to 9 bytes.
            Assert.Equal(9, Base64Url.Decode(share).Length);
        }

        [Theory]
        [InlineData(0)]
        [InlineData(10)]
        [InlineData(-4)]
        public void CarnetCodeShare_RefusesLengthsThatAreNotPositiveMultiplesOfFour(int length)
        {
            // 0 and -4 are not positive, and 10 is not a multiple of 4.
            Assert.Throws<ArgumentOutOfRangeException>(() => _crypto.GenerateCarnetCodeShare(length));
        }
    }
}
