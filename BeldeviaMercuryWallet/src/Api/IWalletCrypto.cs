/*
 * Declares the wallet's cryptographic contract. A master key is either generated or reloaded from
 * a user code plus a stored seed and an encrypted master key. That master key then encrypts and
 * decrypts streams or byte arrays. SymetricalKey carries the AES key and IV bytes and compares two
 * keys by their content.
 */
using System.IO;
using System.Linq;

namespace Beldevia.Mercury.Wallet.Api
{
    public interface IWalletCrypto
    {
        void LoadMasterKey(string code, string seed, string masterKeyEncrypted, out SymetricalKey masterKey);

        void GenerateMasterKey(string code, out string seed, out string masterKeyEncrypted, out SymetricalKey masterKey);

        /// <summary>
        /// Re-wraps an existing master key under a new code and returns a new seed with it; the key
        /// itself does not change.
        /// </summary>
        void ChangeCode(string code, out string seed, out string masterKeyEncrypted, SymetricalKey masterKey);

        Stream Encrypt(Stream source, SymetricalKey key);

        void Encrypt(Stream source, Stream destination, SymetricalKey key);

        byte[] Encrypt(byte[] source, SymetricalKey key);

        Stream Decrypt(Stream source, SymetricalKey key);

        void Decrypt(Stream source, Stream destination, SymetricalKey key);

        byte[] Decrypt(byte[] source, SymetricalKey key);
    }

    public class SymetricalKey
    {
        public SymetricalKey(byte[] key, byte[] iv)
        {
            Key = key;
            Iv = iv;
        }

        public byte[] Key { get; }

        public byte[] Iv { get; }

        public override bool Equals(object obj)
        {
            if (!(obj is SymetricalKey key)) return false;
            return Key.SequenceEqual(key.Key) &&
                   Iv.SequenceEqual(key.Iv);
        }

        /// <summary>
        /// Every instance returns the same hash, which stays consistent with the content-based
        /// Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }
    }
}
