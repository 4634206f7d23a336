/*
 * Creates and checks salted PBKDF2 password hashes stored as Base64 text. HashPassword always
 * writes the format-1 layout with SHA-512, a random 16-byte salt, a 32-byte key and the instance's
 * iteration count. VerifyHashedPassword decodes the text, picks the format-0 or format-1 reader by
 * the first byte, recomputes the key from the stored salt and parameters, and compares the bytes.
 * A match also reports whether the hash should be regenerated with current settings. Big-endian
 * helpers read and write the 4-byte header fields.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace Beldevia.Mercury.Common.Validators
{
    public class MivitroPasswordHasher
    {
        private readonly Int32 _iterCount;

        /// <summary>
        /// The count is used both when hashing and as the threshold below which a stored format-1
        /// hash is flagged for rehash. Zero or negative counts are rejected.
        /// </summary>
        public MivitroPasswordHasher(Int32 iterationCount = 100000)
        {
            _iterCount = iterationCount;
            if (_iterCount < 1) throw new InvalidOperationException("The iteration count must be a positive integer.");
        }

        /// <summary>
        /// Visits every byte without stopping at the first mismatch, so the run time does not
        /// depend on where two keys differ. The attributes keep the JIT from inlining or optimizing
        /// that loop.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        private static Boolean ByteArraysEqual(Byte[] a,
                                               Byte[] b)
        {
            if (a == null && b == null) return true;
            if (a == null || b == null || a.Length != b.Length) return false;
            Boolean areSame = true;
            for (Int32 i = 0; i < a.Length; i++) areSame &= a[i] == b[i];
            return areSame;
        }

        public virtual String HashPassword(String password)
        {
            if (password == null) throw new ArgumentNullException(nameof(password));
            return Convert.ToBase64String(HashPasswordV3(password));
        }

        // hashed password format: format marker byte, followed by 4 bytes for the PRF, 4 bytes for the number of key derivation iterations, 4 bytes for the salt length, the salt, then the derived key (all numbers in network byte order)
        private Byte[] HashPasswordV3(String password) =>
            // PBKDF2 with HMAC-SHA512, 128-bit salt, 256-bit subkey
            HashPasswordV3(password, _iterCount, 0x10 /* 128 bits */, 32 /* 256 bits */);

        /// <summary>
        /// This Rfc2898DeriveBytes constructor generates a random salt of saltSize bytes. With the
        /// defaults the output is 13 + 16 + 32 = 61 bytes, which becomes 84 Base64 characters.
        /// </summary>
        private static Byte[] HashPasswordV3(String password,
                                            Int32 iterCount,
                                            Int32 saltSize,
                                            Int32 numBytesRequested)
        {
            // Produce a version 3 (see comment above) text hash.
            Byte[] salt;
            Byte[] subkey;
            using (Rfc2898DeriveBytes? deriveBytes =
                   new Rfc2898DeriveBytes(password, saltSize, iterCount, HashAlgorithmName.SHA512))
            {
                salt = deriveBytes.Salt;
                subkey = deriveBytes.GetBytes(numBytesRequested);
            }

            Byte[]? outputBytes = new Byte[13 + salt.Length + subkey.Length];
            outputBytes[0] = 0x01; // format marker
            // SHA-512 is stored as code 2 by HashAlgorithmNameToUInt.
            WriteNetworkByteOrder(outputBytes, 1, HashAlgorithmNameToUInt(HashAlgorithmName.SHA512));
            WriteNetworkByteOrder(outputBytes, 5, (UInt32) iterCount);
            WriteNetworkByteOrder(outputBytes, 9, (UInt32) saltSize);
            Buffer.BlockCopy(salt, 0, outputBytes, 13, salt.Length);
            // Offsetting by saltSize matches salt.Length here, since the salt was created with
            // saltSize bytes.
            Buffer.BlockCopy(subkey, 0, outputBytes, 13 + saltSize, subkey.Length);
            return outputBytes;
        }

        public virtual PasswordVerificationResult VerifyHashedPassword(String hashedPassword,
                                                                       String providedPassword)
        {
            // Null or empty input on either side fails before any decoding.
            if (String.IsNullOrEmpty(hashedPassword) || String.IsNullOrEmpty(providedPassword))
                return PasswordVerificationResult.Failed;

            Byte[] decodedHashedPassword = Convert.FromBase64String(hashedPassword);

            // read the format marker from the hashed password
            switch (decodedHashedPassword[0])
            {
                // A format-0 hash that matches is always flagged for rehash, since it uses the
                // older SHA-1 layout.
                case 0x00:
                    // SHA-1
                    if (VerifyHashedPasswordV2(decodedHashedPassword, providedPassword))
                        return PasswordVerificationResult.SuccessRehashNeeded;
                    return PasswordVerificationResult.Failed;
                case 0x01:
                    // Example: a stored count of 10000 against a configured 100000, or a stored
                    // SHA-256 code, gives SuccessRehashNeeded instead of Success.
                    if (VerifyHashedPasswordV3(decodedHashedPassword,
                                               providedPassword,
                                               out Int32 embeddedIterCount,
                                               out HashAlgorithmName algorithm))
                        return embeddedIterCount < _iterCount ||
                               algorithm != HashAlgorithmName.SHA512
                            ? PasswordVerificationResult.SuccessRehashNeeded
                            : PasswordVerificationResult.Success;
                    return PasswordVerificationResult.Failed;
                default:
                    return PasswordVerificationResult.Failed; // unknown format marker
            }
        }

        /// <summary>
        /// The format-0 layout has a fixed 49 bytes: a marker, a 16-byte salt and a 32-byte key,
        /// hashed with PBKDF2-SHA1 at 1000 iterations. Any other length fails.
        /// </summary>
        private static Boolean VerifyHashedPasswordV2(Byte[] hashedPassword,
                                                      String password)
        {
            HashAlgorithmName Algorithm = HashAlgorithmName.SHA1;

            if (hashedPassword.Length != 49)
                return false; // bad size

            Byte[] salt = new Byte[16];
            Buffer.BlockCopy(hashedPassword, 1, salt, 0, salt.Length);

            Byte[] expectedSubkey = new Byte[32];
            Buffer.BlockCopy(hashedPassword, 1 + salt.Length, expectedSubkey, 0, expectedSubkey.Length);

            // Hash the incoming password and verify it
            Byte[] actualSubkey;
            using (Rfc2898DeriveBytes? deriveBytes = new Rfc2898DeriveBytes(password, salt, 1000, Algorithm))
            {
                actualSubkey = deriveBytes.GetBytes(32);
            }

            return ByteArraysEqual(actualSubkey, expectedSubkey);
        }

        private static Boolean VerifyHashedPasswordV3(Byte[] hashedPassword,
                                                     String password,
                                                     out Int32 iterCount,
                                                     out HashAlgorithmName algorithm)
        {
            // Set before the try block so the out values are defined even when parsing throws.
            iterCount = 0;
            algorithm = default;

            try
            {
                algorithm = UIntToHashAlgorithmName(ReadNetworkByteOrder(hashedPassword, 1));

                iterCount = (Int32) ReadNetworkByteOrder(hashedPassword, 5);
                Int32 saltLength = (Int32) ReadNetworkByteOrder(hashedPassword, 9);

                // Salts shorter than 16 bytes are refused.
                if (saltLength < 128 / 8)
                    return false;
                Byte[] salt = new Byte[saltLength];
                Buffer.BlockCopy(hashedPassword, 13, salt, 0, salt.Length);

                // The key length is not stored; it is whatever follows the salt. A 61-byte payload
                // with a 16-byte salt leaves 32 bytes, and fewer than 16 fails.
                Int32 subkeyLength = hashedPassword.Length - 13 - salt.Length;
                if (subkeyLength < 128 / 8)
                    return false;
                Byte[] expectedSubkey = new Byte[subkeyLength];
                Buffer.BlockCopy(hashedPassword, 13 + salt.Length, expectedSubkey, 0, expectedSubkey.Length);

                // Hash the incoming password and verify it
                Byte[] actualSubkey;
                using (Rfc2898DeriveBytes? deriveBytes = new Rfc2898DeriveBytes(password,
                                                                               salt,
                                                                               iterCount,
                                                                               algorithm))
                {
                    actualSubkey = deriveBytes.GetBytes(subkeyLength);
                }

                // Any exception in this block, such as reading past a truncated array, ends in
                // false.
                return ByteArraysEqual(actualSubkey, expectedSubkey);
            } catch
            {
                // This should never occur except in the case of a malformed payload, where
                // we might go off the end of the array. Regardless, a malformed payload
                // implies verification failed.
                return false;
            }
        }

        /// <summary>
        /// Codes are 0 for SHA1 and 1 for SHA256; every other algorithm is written as 2.
        /// </summary>
        private static UInt32 HashAlgorithmNameToUInt(HashAlgorithmName algorithm)
        {
            if (algorithm == HashAlgorithmName.SHA1)
                return 0;
            else if (algorithm == HashAlgorithmName.SHA256)
                return 1;
            else
                return 2;
        }

        /// <summary>
        /// Inverse of HashAlgorithmNameToUInt; any code other than 0 or 1 reads back as SHA512.
        /// </summary>
        private static HashAlgorithmName UIntToHashAlgorithmName(UInt32 algorithm)
        {
            if (algorithm == 0)
                return HashAlgorithmName.SHA1;
            else if (algorithm == 1)
                return HashAlgorithmName.SHA256;
            else
                return HashAlgorithmName.SHA512;
        }

        /// <summary>
        /// Big-endian read: bytes 00 01 86 A0 give 0x000186A0, that is 100000.
        /// </summary>
        private static UInt32 ReadNetworkByteOrder(Byte[] buffer,
                                                   Int32 offset) =>
            ((UInt32) buffer[offset] << 24) | ((UInt32) buffer[offset + 1] << 16) |
            ((UInt32) buffer[offset + 2] << 8) | buffer[offset + 3];

        /// <summary>
        /// Big-endian write, the mirror of ReadNetworkByteOrder; the cast to Byte keeps only the
        /// low 8 bits of each shifted value.
        /// </summary>
        private static void WriteNetworkByteOrder(Byte[] buffer,
                                                  Int32 offset,
                                                  UInt32 value)
        {
            buffer[offset] = (Byte) (value >> 24);
            buffer[offset + 1] = (Byte) (value >> 16);
            buffer[offset + 2] = (Byte) (value >> 8);
            buffer[offset + 3] = (Byte) value;
        }
    }
}
