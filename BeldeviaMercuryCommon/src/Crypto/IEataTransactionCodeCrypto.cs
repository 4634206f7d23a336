/*
 * Declares the crypto operations for carnet codes: master key creation and stream encryption,
 * code-based key wrapping with Decrypt as its inverse, and cancelation values with their hash
 * check. It also covers random code shares, text encryption under a master key, and session-key
 * and pre-declaration wrapping. Because it extends IDisposable, callers release implementations
 * when done.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;

namespace Beldevia.Mercury.Common.Crypto
{
    public interface IEataTransactionCodeCrypto : IDisposable
    {
        byte[] GenerateMasterKey();
        Stream EncryptWithMasterKey(byte[] masterKey, Stream source);
        Stream DecryptWithMasterKey(byte[] masterKey, Stream source);

        void Generate(byte[] masterKey, out byte[] code, out byte[] derivedKey, out byte[] salt, out byte version);
        void GenerateCancelation(out byte[] cancelation, out byte[] hash);

        /// <summary>
        /// The version must be the one Generate returned along with the same code, salt and
        /// derivedKey.
        /// </summary>
        byte[] Decrypt(byte[] code, byte[] salt, byte[] derivedKey, byte version);
        bool IsValidCancelation(byte[] cancelation, byte[] hash);

        string GenerateCarnetCodeShare(int length);

        string EncryptExtraInformations(byte[] masterKey, string data);
        byte[] EncryptExtraInformations(byte[] masterKey, byte[] bytes);
        string DecryptExtraInformations(byte[] masterKey, string data);
        byte[] DecryptExtraInformations(byte[] masterKey, byte[] bytes);

        void GenerateSessionKey(byte[] masterKey, out byte[] sessionKey, out byte[] derivedKey);
        void DecryptSessionKey(byte[] sessionKey, byte[] derivedKey, out byte[] masterKey);

        void EncryptPreDeclaration(string clear, byte[] masterKey, byte[] customsPublicKey, out byte[] sessionKeyEncrypted, out byte[] derivedKey, out string encrypted);
        void DecryptPreDeclaration(string encrypted, byte[] sessionKey, byte[] derivedKey, out byte[] masterKey, out string clear);
    }
}
