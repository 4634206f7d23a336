/*
 * Packs a file name, a display name and a data payload into one byte array and unpacks it again.
 * Combine writes a three-byte header (version and the two name lengths), then the UTF-8 names and
 * the data, moving a shared write index through Copy. Extract reads the same header and walks a
 * read index through the private Extract helper. Both sides must keep the same field order. For
 * example, "a.txt", "A" and 4 data bytes give 3+5+1+4 = 13 bytes.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Beldevia.Mercury.Common.Converters
{
    public interface IEataAttachmentTools
    {
        void Combine(string fileName, string displayName, byte[] data, out byte[] bytes);
        void Extract(byte[] bytes, out string fileName, out string displayName, out byte[] data);
    }

    /// <summary>
    /// Attachment layout: [version 0][fileName length][displayName length][fileName
    /// UTF-8][displayName UTF-8][data].
    /// </summary>
    public class EataAttachmentTools : IEataAttachmentTools
    {
        /// <summary>
        /// Both Combine and Extract use this encoding, so the name lengths count encoded bytes, not
        /// characters; "é" counts as 2.
        /// </summary>
        private static readonly Encoding Encoding = Encoding.UTF8;

        /// <summary>
        /// Combine writes this as the first byte, and Extract rejects any other value there.
        /// </summary>
        private const byte Version = 0;

        public void Combine(string fileName, string displayName, byte[] data, out byte[] bytes)
        {
            if (data is null)
                throw new ArgumentNullException(nameof(data));

            // Null and empty names both become zero-length, and Extract returns them as an empty
            // string.
            var fileNameBytes = string.IsNullOrEmpty(fileName) ? Array.Empty<byte>() : Encoding.GetBytes(fileName);
            var displayNameBytes = string.IsNullOrEmpty(displayName) ? Array.Empty<byte>() : Encoding.GetBytes(displayName);

            // Each name's length must fit in one byte, so at most 255 UTF-8 bytes.
            if (fileNameBytes.Length > byte.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(fileName));
            if (displayNameBytes.Length > byte.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(displayName));

            var capacity = 3 /*version, size1, size2*/ + fileNameBytes.Length + displayNameBytes.Length + data.Length;
            bytes = new byte[capacity];

            var i = 0;
            bytes[i++] = Version;
            bytes[i++] = (byte)fileNameBytes.Length;
            bytes[i++] = (byte)displayNameBytes.Length;
            Copy(bytes, fileNameBytes, ref i);
            Copy(bytes, displayNameBytes, ref i);
            Copy(bytes, data, ref i);

            // After the header and the three copies, the write index should land exactly on the
            // computed capacity.
            if (i != capacity)
                throw new InvalidOperationException("How ?");
        }

        /// <summary>
        /// Writes source at index i and then moves i past it, so repeated calls lay the fields end
        /// to end.
        /// </summary>
        private static void Copy(byte[] dst, byte[] source, ref int i)
        {
            Array.Copy(source, 0, dst, i, source.Length);
            i += source.Length;
        }

        public void Extract(byte[] bytes, out string fileName, out string displayName, out byte[] data)
        {
            if (bytes is null)
                throw new ArgumentNullException(nameof(bytes));
            var i = 0;
            // Only version 0 is accepted. Any other first byte throws.
            if (bytes[i++] != Version)
                throw new ArgumentOutOfRangeException(nameof(bytes));

            var fileNameLength = bytes[i++];
            var displayNameLength = bytes[i++];
            // The names are read in the order Combine wrote them, and each read moves i forward,
            // so afterwards i points at the first data byte.
            fileName = Extract(bytes, fileNameLength, ref i);
            displayName = Extract(bytes, displayNameLength, ref i);

            // Whatever follows the two names is returned as data, and it may be empty.
            data = new byte[bytes.Length - i];
            Array.Copy(bytes, i, data, 0, data.Length);
        }

        private static string Extract(byte[] bytes, int length, ref int i)
        {
            if (length < 0)
                throw new ArgumentOutOfRangeException(nameof(length));
            if (length == 0)
                return string.Empty;

            // The name is decoded from length bytes starting at i, and the index then moves past
            // them; a zero length returns early and leaves i unchanged.
            var result = Encoding.GetString(bytes, i, length);
            i += length;
            return result;
        }
    }
}
