/*
 * Defines two fixed parameter sets, versions 0 and 1, which differ only in key size (16 versus 32
 * bytes). The constructor is private, so only these two instances are built. MasterKeyLength is
 * one byte plus the key and IV sizes, giving 33 for V0 and 49 for V1, and it must fit in a byte.
 */
namespace Beldevia.Mercury.Common.Crypto
{
    class EataTransactionCodeCryptoSettings
    {
        public static EataTransactionCodeCryptoSettings V0 { get; } = new EataTransactionCodeCryptoSettings( 0, 8, 8, 16, 16, 10000 );
        public static EataTransactionCodeCryptoSettings V1 { get; } = new EataTransactionCodeCryptoSettings( 1, 8, 8, 32, 16, 10000 );

        EataTransactionCodeCryptoSettings( byte version, byte codeSize, byte saltSize, byte keySize, byte ivSize, int iterations )
        {
            var masterKeyLength = 1 + keySize + ivSize;
            if( masterKeyLength > 255 )
                throw new System.ArgumentException();
            Version = version;
            CodeSize = codeSize;
            SaltSize = saltSize;
            KeySize = keySize;
            IvSize = ivSize;
            MasterKeyLength = (byte)masterKeyLength;
            Iterations = iterations;
        }

        public byte Version { get; }
        public byte CodeSize { get; }
        public byte SaltSize { get; }
        public byte KeySize { get; }
        public byte IvSize { get; }
        public byte MasterKeyLength { get; }
        public int Iterations { get; }
    }
}
