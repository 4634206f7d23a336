/*
 * Holds process-wide shared instances of the app, background app and two managers, each built once
 * by static initializers, plus a settable version code and login flag.
 */
namespace Beldevia.Mercury.Wallet
{
    public static class App
    {
        public static IApp Instance { get; } = new AppImplementation();

        public static IBackgroundApp BackgroundApp { get; } = new BackgroundAppImplementation();

        public static IRefreshCarnetsManager RefreshCarnetsManager { get; } = new RefreshCarnetsManager();

        public static IDownloadVouchersManager DownloadVouchersManager { get; } = new DownloadVouchersManager();

        /// <summary>
        /// Stays zero until some caller assigns it.
        /// </summary>
        public static long VersionCode { get; set; }

        public static bool IsLoggedIn { get; set; } = false;
    }
}
