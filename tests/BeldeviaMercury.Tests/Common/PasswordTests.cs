using System;
using System.Buffers.Binary;
using System.Linq;
using System.Security.Cryptography;
using Beldevia.Mercury.Common.Validators;
using Xunit;

namespace Beldevia.Mercury.Tests.Common
{
    public class PasswordTests
    {
        private readonly PasswordValidator _validator = new PasswordValidator();

        [Fact]
        public void HashPassword_WritesASaltedPbkdf2HashThatVerifies()
        {
            var hash = _validator.HashPassword("Secret-123");
            var bytes = Convert.FromBase64String(hash);

            // marker 1, PRF 2 (SHA-512), 100000 iterations, salt length 16, then salt and 32-byte key
            Assert.Equal(61, bytes.Length);
            Assert.Equal(1, bytes[0]);
            Assert.Equal(new uint[] { 2, 100000, 16 }, new[] { 1, 5, 9 }.Select(i => BinaryPrimitives.ReadUInt32BigEndian(bytes.AsSpan(i))));
            var key = Rfc2898DeriveBytes.Pbkdf2("Secret-123", bytes[13..29], 100000, HashAlgorithmName.SHA512, 32);
            Assert.Equal(key, bytes[29..]);

            Assert.True(_validator.VerifyHashedPassword(hash, "Secret-123"));
            Assert.False(_validator.VerifyHashedPassword(hash, "secret-123"));
            Assert.NotEqual(hash, _validator.HashPassword("Secret-123"));
        }

        /// <summary>
        /// Marker 0: 16-byte salt, 32-byte key, PBKDF2-SHA1 with 1000 iterations. Marker 1: PRF id
        /// (0 SHA-1, 1 SHA-256, 2 SHA-512), iterations and salt length as big-endian uint32, the
        /// salt, then the key.
        /// </summary>
        private static string Hash(byte marker, uint prf, int iterations, int saltLength, int keyLength, string password)
        {
            var algorithm = new[] { HashAlgorithmName.SHA1, HashAlgorithmName.SHA256, HashAlgorithmName.SHA512 }[prf];
            var salt = RandomNumberGenerator.GetBytes(saltLength);
            var key = Rfc2898DeriveBytes.Pbkdf2(password, salt, iterations, algorithm, keyLength);
            var header = new byte[marker == 0 ? 1 : 13];
            header[0] = marker;
            if (marker != 0)
            {
                BinaryPrimitives.WriteUInt32BigEndian(header.AsSpan(1), prf);
                BinaryPrimitives.WriteUInt32BigEndian(header.AsSpan(5), (uint)iterations);
                BinaryPrimitives.WriteUInt32BigEndian(header.AsSpan(9), (uint)saltLength);
            }
            return Convert.ToBase64String(header.Concat(salt).Concat(key).ToArray());
        }

        // Older and weaker hashes still match (the caller is told nothing of the rehash); hashes
        // too short to be safe and unknown markers never do.
        [Theory]
        [InlineData(0, 0u, 1000, 16, 32, "pin-1234", true)]
        [InlineData(0, 0u, 1000, 16, 33, "pin-1234", false)] // marker 0 must be 49 bytes
        [InlineData(1, 1u, 1000, 16, 32, "pin-1234", true)]
        [InlineData(1, 0u, 500, 20, 20, "pin-1234", true)]
        [InlineData(1, 2u, 1000, 8, 32, "pin-1234", false)] // salt under 16 bytes
        [InlineData(2, 2u, 1000, 16, 32, "pin-1234", false)] // unknown marker
        public void VerifyHashedPassword_ReadsEachStoredFormat(byte marker, uint prf, int iterations, int saltLength, int keyLength, string given, bool expected)
        {
            var hash = Hash(marker, prf, iterations, saltLength, keyLength, "pin-1234");

            Assert.Equal(expected, _validator.VerifyHashedPassword(hash, given));
        }

        [Theory]
        [InlineData(null, "pin")]
        [InlineData("AQ==", null)]
        [InlineData("AQ==", "pin")] // marker alone, no header
        public void VerifyHashedPassword_FailsOnEmptyOrTruncatedInput(string? hash, string? password)
        {
            Assert.False(_validator.VerifyHashedPassword(hash, password));
        }
    }
}
