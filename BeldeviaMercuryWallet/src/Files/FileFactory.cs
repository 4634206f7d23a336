/*
 * Gives typed access to named files under a root folder. A StoredFile holds only the access, root
 * and name, so every Read and Write goes back to storage and nothing is cached. Byte arrays pass
 * through unchanged, and every other type goes through Newtonsoft's default serializer, so the
 * stored JSON follows that serializer's rules for T.
 */
using System.IO;
using Newtonsoft.Json;
using Beldevia.Mercury.Wallet.Api;

namespace Beldevia.Mercury.Wallet.Files
{
    /// <summary>
    /// Files of the wallet over the registered IFileAccess: a byte[] is stored as is, any other
    /// type as JSON.
    /// </summary>
    public static class FileFactory
    {
        public static IFile<T> Create<T>(RootFolderType root, string name)
            => new StoredFile<T>(NanoDept.Instance.Resolve<IFileAccess>(), root, name);

        private class StoredFile<T> : IFile<T>
        {
            private readonly IFileAccess _access;
            private readonly RootFolderType _root;
            private readonly string _name;

            public StoredFile(IFileAccess access, RootFolderType root, string name)
            {
                _access = access;
                _root = root;
                _name = name;
            }

            public bool Exists() => _access.Exists(_root, _name);

            /// <summary>
            /// An absent file reads as default (null).
            /// </summary>
            public T Read()
            {
                if (!_access.TryRead(_root, _name, out var stream))
                {
                    // Callers in the wallet rely on this null. For example, an absent index reads
                    // as null and they fall back to an empty list with ??.
                    return default;
                }

                using (stream)
                {
                    // The check is on T, not on the content, so only an IFile<byte[]> reads raw
                    // bytes.
                    if (typeof(T) == typeof(byte[]))
                    {
                        var bytes = new MemoryStream();
                        stream.CopyTo(bytes);
                        return (T)(object)bytes.ToArray();
                    }

                    using var reader = new JsonTextReader(new StreamReader(stream));
                    return JsonSerializer.CreateDefault().Deserialize<T>(reader);
                }
            }

            public void Write(T obj)
            {
                using var stream = _access.Write(_root, _name);
                // Tests the runtime value, so a null obj goes to the JSON branch and is serialized
                // as null.
                if (obj is byte[] bytes)
                {
                    stream.Write(bytes, 0, bytes.Length);
                    return;
                }

                // Declared after the stream, so the writer is disposed first, flushing its
                // buffered JSON before the stream closes.
                using var writer = new StreamWriter(stream);
                JsonSerializer.CreateDefault().Serialize(writer, obj);
            }

            public void Delete() => _access.Delete(_root, _name);
        }
    }
}
