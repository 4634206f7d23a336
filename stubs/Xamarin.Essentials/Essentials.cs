// Stand-in for Xamarin.Essentials (Android side). The served NuGet build throws for every member the
// wallet uses; its working build needs Android. This assembly has just those members: real folders
// for FileSystem, the action run at once for MainThread, and printed lines for what a phone would
// open or share. FilePicker returns the file the host was told to pick (null = cancelled).
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        /// <summary>Root of both folders: $MERCURY_WALLET_DATA, else a folder under the temp path.</summary>
        private static string Root => System.Environment.GetEnvironmentVariable("MERCURY_WALLET_DATA")
                                      ?? Path.Combine(Path.GetTempPath(), "mercury-wallet");

        private static string Folder(string name) => Directory.CreateDirectory(Path.Combine(Root, name)).FullName;

        public static string AppDataDirectory => Folder("files");

        public static string CacheDirectory => Folder("cache");
    }

    public static class MainThread
    {
        public static void BeginInvokeOnMainThread(Action action) => action();
    }

    public static class Launcher
    {
        public static Task OpenAsync(Uri uri)
        {
            Console.WriteLine($"[launcher] open {uri}");
            return Task.CompletedTask;
        }
    }

    public enum BrowserLaunchMode
    {
        SystemPreferred,
        External,
    }

    public static class Browser
    {
        public static Task OpenAsync(string uri, BrowserLaunchMode launchMode)
        {
            Console.WriteLine($"[browser] open {uri} ({launchMode})");
            return Task.CompletedTask;
        }
    }

    public class ShareTextRequest
    {
        public string Uri { get; set; }

        public string Title { get; set; }

        public string Text { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareTextRequest request)
        {
            Console.WriteLine($"[share] {request.Title}: {request.Text} {request.Uri}");
            return Task.CompletedTask;
        }
    }

    public class DevicePlatform : IEquatable<DevicePlatform>
    {
        private readonly string _name;

        private DevicePlatform(string name) => _name = name;

        public static DevicePlatform Android { get; } = new DevicePlatform(nameof(Android));

        public static DevicePlatform iOS { get; } = new DevicePlatform(nameof(iOS));

        public static DevicePlatform UWP { get; } = new DevicePlatform(nameof(UWP));

        public bool Equals(DevicePlatform other) => other?._name == _name;

        public override bool Equals(object obj) => Equals(obj as DevicePlatform);

        public override int GetHashCode() => _name.GetHashCode();

        public override string ToString() => _name;
    }

    public class FilePickerFileType
    {
        private readonly IDictionary<DevicePlatform, IEnumerable<string>> _fileTypes;

        public FilePickerFileType(IDictionary<DevicePlatform, IEnumerable<string>> fileTypes) => _fileTypes = fileTypes;

        /// <summary>The types this device filters by (the Android ones).</summary>
        public IEnumerable<string> Value =>
            _fileTypes.TryGetValue(DevicePlatform.Android, out var types) ? types : Array.Empty<string>();
    }

    public class PickOptions
    {
        public string PickerTitle { get; set; }

        public FilePickerFileType FileTypes { get; set; }
    }

    public class FileResult
    {
        public FileResult(string fullPath, string contentType)
        {
            FullPath = fullPath;
            FileName = Path.GetFileName(fullPath);
            ContentType = contentType;
        }

        public string FullPath { get; }

        public string FileName { get; }

        public string ContentType { get; }

        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(System.IO.File.OpenRead(FullPath));
    }

    public static class FilePicker
    {
        /// <summary>Path of the file the next pick returns; null makes the pick a cancelled one.</summary>
        public static string NextPick { get; set; }

        public static Task<FileResult> PickAsync(PickOptions options = null)
        {
            var path = NextPick;
            NextPick = null;
            if (path == null)
            {
                return Task.FromResult<FileResult>(null);
            }

            var contentType = Path.GetExtension(path).Equals(".pdf", StringComparison.OrdinalIgnoreCase)
                ? "application/pdf"
                : "application/octet-stream";
            return Task.FromResult(new FileResult(path, contentType));
        }
    }

    public static class Platform
    {
        /// <summary>Android's activity and saved state; nothing to keep here.</summary>
        public static void Init(object activity, object bundle)
        {
        }
    }
}
