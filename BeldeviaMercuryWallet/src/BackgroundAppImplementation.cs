/*
 * Handles background notifications: a TriggerUpdate adds its carnet id to the refresh queue, while
 * a null payload or any other type is ignored.
 */
using System;
using System.Runtime.CompilerServices;
using Beldevia.Mercury.Common.Notifications;
using Beldevia.Mercury.Wallet.Api;

namespace Beldevia.Mercury.Wallet
{
    public class BackgroundAppImplementation : IBackgroundApp
    {
        public void ProcessNotification(NotificationData data)
        {
            if (data is null)
            {
                return;
            }

            if (data.Type is NotificationType.TriggerUpdate)
            {
                App.RefreshCarnetsManager.Add(data.CarnetId);
            }
        }
    }
}
