// Stand-in for Android.Content and Android.Content.PM of Mono.Android: Context (its package name and
// version come from the app's AndroidManifest.xml next to the app's assembly, as a phone reads them
// from the installed APK), Intent, PackageManager and the enums the app's attributes use.
using System.IO;
using System.Xml.Linq;
using Android.Content.PM;

namespace Android.Content
{
    public class Context
    {
        /// <summary>The unpacked app: the folder of the assembly that holds this context's class.</summary>
        internal string AppFolder => Path.GetDirectoryName(GetType().Assembly.Location);

        internal XElement Manifest => XDocument.Load(Path.Combine(AppFolder, "AndroidManifest.xml")).Root;

        public string PackageName => (string)Manifest.Attribute("package");

        public PackageManager PackageManager => new PackageManager(this);
    }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";

        /// <summary>The action is not kept: nothing here reads it.</summary>
        public Intent(string action, Android.Net.Uri uri) => Data = uri;

        public Android.Net.Uri Data { get; }
    }
}

namespace Android.Content.PM
{
    [System.Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400,
    }

    public enum ScreenOrientation
    {
        UserPortrait = 12,
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }

    public class PackageInfo
    {
        public string VersionName { get; internal set; }

        public long LongVersionCode { get; internal set; }

        [System.Obsolete("deprecated in API 28")]
        public int VersionCode => (int)LongVersionCode;
    }

    public class PackageManager
    {
        private readonly Context _context;

        internal PackageManager(Context context) => _context = context;

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) => GetPackageInfo(packageName, 0);

        /// <summary>Only the app's own package is installed here; any other name is not found.</summary>
        public PackageInfo GetPackageInfo(string packageName, int flags)
        {
            var manifest = _context.Manifest;
            if (packageName != (string)manifest.Attribute("package"))
            {
                throw new Java.Lang.Exception($"PackageManager$NameNotFoundException: {packageName}");
            }

            XNamespace android = "http://schemas.android.com/apk/res/android";
            return new PackageInfo
                   {
                       VersionName = (string)manifest.Attribute(android + "versionName"),
                       LongVersionCode = (long?)manifest.Attribute(android + "versionCode") ?? 0,
                   };
        }

        public sealed class PackageInfoFlags
        {
            private PackageInfoFlags()
            {
            }

            public static PackageInfoFlags Of(long value) => new PackageInfoFlags();
        }
    }
}
