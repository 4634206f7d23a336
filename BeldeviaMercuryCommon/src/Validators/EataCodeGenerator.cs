/*
 * Encodes bytes as a text code over a 32-character alphabet. A header goes first, and a final
 * check character holds the sum of all symbol values mod 32. GenerateValidationCode and
 * IsValidValidationCode use a single version symbol as the header. GenerateCode and IsValidCode
 * instead pack a transaction type, an index byte and a cancellation flag into three 5-bit symbols.
 * Byte8ToBool and ToByte5 turn bytes into a bit stream and then into 5-bit symbols, and
 * Byte5ToBool with ToByte8 reverse this. FromByte5 and the private ToByte5(string) map symbols to
 * characters and back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Beldevia.Mercury.Common.Models;

namespace Beldevia.Mercury.Common.Validators
{
    public class EataCodeGenerator : IEataCodeGenerator
    {
        private const int VersionMask = 0x10;
        private const int CancelationMask = 0x04;
        private const byte Version = 0;
        private static readonly char[] Characters = {'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'J', 'K', 'L', 'M', 'N', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z', '2', '3', '4', '5', '6', '7', '8', '9'};

        public string GenerateValidationCode(byte[] data)
        {
            // Number of 5-bit symbols the data needs: 5 bytes are 40 bits, or 8 symbols, and 3
            // bytes are 24 bits, or ceil(4.8) = 5 symbols.
            var size = (int)Math.Ceiling((data.Length / 5.0) * 8);
            var bits = Byte8ToBool(data, 0, data.Length).ToList();

            // Slot 0 holds the version symbol, so the data starts at index 1.
            var symbols = new byte[size + 1];

            symbols[0] = Version;

            ToByte5(bits, symbols, 1, size);

            return FromByte5(symbols);
        }

        public bool IsValidValidationCode(string code, out byte[] data)
        {
            data = null;

            if (!IsValid(ref code))
                return false;

            var symbols = ToByte5(code);

            // ToByte5(string) has already dropped the check character, and subtracting one more
            // removes the version symbol.
            var count = symbols.Length - 1; // no control

            // Any header with bit 0x10 set is refused; Version is 0, so generated codes pass.
            if ((symbols[0] & VersionMask) != 0) // version
                return false;

            // Division rounds down, which drops the encoder's padding bits: 5 symbols are 25 bits
            // and decode back to 3 bytes.
            var size = (count * 5) / 8;
            data = new byte[size];

            ToByte8(Byte5ToBool(symbols, 1, count).ToList(), data, 0, size);

            return true;
        }

        /// <summary>
        /// Requires at least 8 characters. The code is upper-cased first, so lookup ignores case,
        /// and the upper-cased string is written back to the caller's variable for decoding. Every
        /// character before the last must be in Characters, and the last must equal the sum of
        /// their indexes mod 32, as FromByte5 computes it.
        /// </summary>
        private static bool IsValid(ref string code)
        {
            if ((code == null) || (code.Length < 8))
                return false;

            code = code.ToUpperInvariant();

            var control = 0;
            var length = code.Length - 1;

            foreach (var c in code.Take(length))
            {
                var symbol = Array.IndexOf(Characters, c);

                if (symbol < 0)
                    return false;

                control += symbol;
            }

            return code[length] == Characters[control % 32];
        }

        public string GenerateCode(TransactionType type, byte index, bool cancelation, byte[] data)
        {
            // Three header symbols come before the data: 4 bytes are 32 bits, or ceil(6.4) = 7
            // symbols, giving 10 symbols and an 11-character code.
            var size = 3 + (int)Math.Ceiling((data.Length * 8) / 5.0);
            var symbols = new byte[size];

            symbols[0] = Version;

            // Header layout: symbols[0] holds 0x10 for version, 0x04 for cancellation and type
            // bits 3-2 in its low two bits; symbols[1] holds type bits 1-0 at 0x18 and index bits
            // 7-5 at 0x07; symbols[2] holds index bits 4-0. Example: cancelled, type 6, index 0xA5
            // gives 5, 21 and 5.
            if (cancelation)
                symbols[0] += CancelationMask;

            var value = (int)type;

            symbols[0] += (byte)((value & 0xC) >> 2);
            symbols[1] = (byte)((value & 3) << 3);

            symbols[1] += (byte)((index & 0xE0) >> 5);
            symbols[2] += (byte)(index & 0x1F);

            ToByte5(Byte8ToBool(data, 0, data.Length).ToList(), symbols, 3, size - 3);

            return FromByte5(symbols);
        }

        public bool IsValidCode(string code, out TransactionType type, out byte index, out bool cancelation, out byte[] data)
        {
            type = default(TransactionType);
            index = 0;
            data = null;
            cancelation = false;

            if (!IsValid(ref code))
                return false;

            var symbols = ToByte5(code);

            var size = symbols.Length - 3; // no version, no type, no control

            if ((symbols[0] & VersionMask) != 0) // version
                return false;

            // Reverses the header packing: symbols 5 and 21 give (1<<2)+2 = 6 for the type and
            // (5<<5)+5 = 165 (0xA5) for the index.
            var typeValue = ((symbols[0] & 3) << 2) + ((symbols[1] & 0x18) >> 3);

            // A 4-bit value that names no TransactionType member makes the code invalid.
            if (!Enum.IsDefined(typeof(TransactionType), typeValue))
                return false;

            type = (TransactionType)typeValue;
            index = (byte)(((symbols[1] & 0x7) << 5) + symbols[2]);
            cancelation = (symbols[0] & CancelationMask) > 0;

            var length = (size * 5) / 8;
            data = new byte[length];

            ToByte8(Byte5ToBool(symbols, 3, size).ToList(), data, 0, length);

            return true;
        }

        /// <summary>
        /// Emits only the low five bits of each element, most significant first, and ignores the
        /// higher bits.
        /// </summary>
        public static IEnumerable<bool> Byte5ToBool(byte[] array, int start, int count)
        {
            var end = start + count;

            for (var i = start; i < end; ++i)
            {
                yield return (array[i] & 0x10) != 0;
                yield return (array[i] & 0x8) != 0;
                yield return (array[i] & 0x4) != 0;
                yield return (array[i] & 0x2) != 0;
                yield return (array[i] & 0x1) != 0;
            }
        }

        public static IEnumerable<bool> Byte8ToBool(byte[] array, int start, int count)
        {
            var end = start + count;

            for (var i = start; i < end; ++i)
            {
                yield return (array[i] & 0x80) != 0;
                yield return (array[i] & 0x40) != 0;
                yield return (array[i] & 0x20) != 0;
                yield return (array[i] & 0x10) != 0;
                yield return (array[i] & 0x8) != 0;
                yield return (array[i] & 0x4) != 0;
                yield return (array[i] & 0x2) != 0;
                yield return (array[i] & 0x1) != 0;
            }
        }

        /// <summary>
        /// Builds count bytes from the bit stream, most significant bit first. The local Add shares
        /// one enumerator across iterations, so each byte continues where the previous one stopped.
        /// </summary>
        public static void ToByte8(IEnumerable<bool> bits, byte[] array, int start, int count)
        {
            var end = start + count;

            using (var enumerator = bits.GetEnumerator())
            {
                for (var i = start; i < end; ++i)
                {
                    byte value = 0;

                    void Add(byte v)
                    {
                        enumerator.MoveNext();

                        if (enumerator.Current)
                            value += v;
                    }

                    Add(0x80);
                    Add(0x40);
                    Add(0x20);
                    Add(0x10);
                    Add(0x8);
                    Add(0x4);
                    Add(0x2);
                    Add(0x1);

                    array[i] = value;
                }
            }
        }

        /// <summary>
        /// Same as ToByte8 but takes five bits per element, so the results are symbol values from 0
        /// to 31.
        /// </summary>
        public static void ToByte5(IEnumerable<bool> bits, byte[] array, int start, int count)
        {
            var end = start + count;

            using (var enumerator = bits.GetEnumerator())
            {
                for (var i = start; i < end; ++i)
                {
                    byte value = 0;

                    void Add(byte v)
                    {
                        enumerator.MoveNext();

                        if (enumerator.Current)
                            value += v;
                    }

                    Add(0x10);
                    Add(0x8);
                    Add(0x4);
                    Add(0x2);
                    Add(0x1);

                    array[i] = value;
                }
            }
        }

        private static byte[] ToByte5(string code)
        {
            var length = code.Length - 1; // no parity

            var symbols = new byte[length];

            // IsValid has already confirmed that each character is in Characters, so IndexOf
            // cannot return -1 here.
            for (var i = 0; i < length; ++i)
                symbols[i] = (byte)Array.IndexOf(Characters, code[i]);

            return symbols;
        }

        /// <summary>
        /// Each symbol must lie in 0 to 31 to index Characters. Example: symbols {0,1,2} give
        /// "ABC", and their sum 3 selects the check character 'D', giving "ABCD".
        /// </summary>
        public static string FromByte5(byte[] symbols)
        {
            var chars = new char[symbols.Length + 1]; // parity
            var control = 0;

            for (var i = 0; i < symbols.Length; ++i)
            {
                var symbol = symbols[i];
                chars[i] = Characters[symbol];
                control += symbol;
            }

            chars[symbols.Length] = Characters[control % 32];

            return new string(chars);
        }
    }
}
