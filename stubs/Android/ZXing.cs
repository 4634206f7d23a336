// Stand-in for the ZXing.Net.Mobile scanner: Scan returns the text the host gave for the next scan
// (null = the user cancelled) as a ZXing.Result of the ZXing.Net package; there is no camera, so
// no permission is ever missing.
using System.Threading.Tasks;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanner
    {
        /// <summary>Host: what the next scan reads; null makes it a cancelled one.</summary>
        public static string NextScan { get; set; }

        public bool UseCustomOverlay { get; set; }

        public static void Initialize(global::Android.App.Application app)
        {
        }

        public Task<Result> Scan()
        {
            var text = NextScan;
            NextScan = null;
            return Task.FromResult(text == null ? null : new Result(text, null, null, BarcodeFormat.QR_CODE));
        }
    }
}

namespace ZXing.Net.Mobile.Android
{
    public static class PermissionsHandler
    {
        public static bool NeedsPermissionRequest(global::Android.Content.Context context) => false;

        public static Task<bool> RequestPermissionsAsync(global::Android.App.Activity activity) => Task.FromResult(true);

        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, global::Android.Content.PM.Permission[] grantResults)
        {
        }
    }
}
