/*
 * Reads the app's version name and code from the package manager, choosing the call that suits the
 * running Android version. Any failure is recorded and yields code -1 with the exception message
 * as the name.
 */
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Beldevia.Mercury.Wallet.Droid;

public static class VersionExtensions
{
    public static void LoadVersion(this Context context, out string versionName, out long versionCode)
    {
        try
        {
            // Android 13 and later use the flags-object overload, while earlier versions pass
            // plain integer flags.
            PackageInfo packageInfo = Build.VERSION.SdkInt >= BuildVersionCodes.Tiramisu ? (context.PackageManager?.GetPackageInfo(context.PackageName ?? string.Empty, PackageManager.PackageInfoFlags.Of(0L))) : (context.PackageManager?.GetPackageInfo(context.PackageName ?? string.Empty, 0));

            // From Android 9 the long version code is read. A missing package info gives code 0
            // and a null name.
            versionCode = Build.VERSION.SdkInt >= BuildVersionCodes.P ? (packageInfo?.LongVersionCode ?? 0) : (packageInfo?.VersionCode ?? 0);
            versionName = packageInfo?.VersionName;
        }
        catch (Exception exception)
        {
            App.Instance.SaveException(exception);
            versionCode = -1;
            versionName = exception.Message;
        }
    }
}
