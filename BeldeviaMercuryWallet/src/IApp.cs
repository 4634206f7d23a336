/*
 * Contracts between the shared app core and the platform host. IApp receives lifecycle, push-token
 * and exception events and decides whether a URL loads. Through IAppDelegate, the host supplies
 * its version, QR scanning and file picking, and sends replies to calls by id.
 */
using System;
using System.Threading.Tasks;
using Beldevia.Mercury.Common.Services.DataContracts;
using Xamarin.Essentials;

namespace Beldevia.Mercury.Wallet
{
    public interface IApp : ISharedObject
    {
        IAppDelegate AppDelegate { set; }

        void PushTokenChanged(string token, DeviceOS os);

        void Closing();

        void Resuming();

        void SaveException(Exception exception);

        bool LoadingDone();

        void AfterVoucherAdd();

        bool CheckApkEnabled { get; }

        bool ShouldOverrideUrlLoading(string url);
    }

    public interface IAppDelegate
    {
        string AppVersion();

        Task<string> OpenQrCodeScanner();

        Task<FileResult> PickAndShow(PickOptions options);

        void Reply(int id, string data);
    }
}
