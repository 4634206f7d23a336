/*
 * Abstracts an XML document that loads from a string, path, object or bytes and saves to a string,
 * file, stream or bytes. Loaders return an IXmlDocument, so calls can be chained.
 */
using System.IO;

namespace Beldevia.Mercury.Common.DigitalSignatures
{
    public interface IXmlDocument
    {
        bool Loaded { get; }

        IXmlDocument LoadFromString(string str);
        IXmlDocument LoadFromPath(string path);
        IXmlDocument LoadFromObject<T>(T obj);
        IXmlDocument LoadFromBytes(byte[] bytes);

        void SaveString(out string value);
        string SaveString();

        void SaveFile(string path);
        void SaveStream(Stream stream);
        void SaveBytes(out byte[] bytes);
        byte[] SaveBytes();
    }
}
