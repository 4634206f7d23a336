/*
 * Entry point that handles notification data while the app runs in the background.
 */
using Beldevia.Mercury.Common.Notifications;

namespace Beldevia.Mercury.Wallet
{
    public interface IBackgroundApp
    {
        void ProcessNotification(NotificationData data);
    }
}
