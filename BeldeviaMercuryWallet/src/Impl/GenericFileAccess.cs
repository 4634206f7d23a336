/*
 * Builds a path from a root folder kind and a file name, under the Xamarin.Essentials app data
 * directory for Durable or the cache directory for Cache, then opens, creates, checks or deletes
 * that file. The returned streams are left open, and the caller owns and disposes them.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Beldevia.Mercury.Wallet.Api;
using Xamarin.Essentials;

namespace Beldevia.Mercury.Wallet.Impl
{
    public class GenericFileAccess : IFileAccess
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static string GetPath(RootFolderType root, string name)
        {
            // Any root value other than Durable or Cache throws ArgumentOutOfRangeException before
            // any path is built.
            var rootPath = root switch
            {
                RootFolderType.Durable => FileSystem.AppDataDirectory,
                RootFolderType.Cache => FileSystem.CacheDirectory,
                _ => throw new ArgumentOutOfRangeException(nameof(root), root, null)
            };

            return Path.Combine(rootPath, name);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static Stream Read(string path)
            => new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static Stream Write(string path)
            => new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Write);

        public bool TryRead(RootFolderType root, string name, out Stream stream)
        {
            var path = GetPath(root, name);
            // Checking first makes a missing file return false with a null stream, where
            // FileMode.Open would throw.
            if (!File.Exists(path))
            {
                stream = null;
                return false;
            }

            stream = Read(path);
            return true;
        }

        public Stream Write(RootFolderType root, string name)
            => Write(GetPath(root, name));

        public Stream Read(RootFolderType root, string name)
            => Read(GetPath(root, name));

        public void Delete(RootFolderType root, string name) => File.Delete(GetPath(root, name));

        public bool Exists(RootFolderType root, string name) => File.Exists(GetPath(root, name));
    }
}
