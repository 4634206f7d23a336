/*
 * Receives Firebase messaging events. Incoming message data is parsed into notification data and
 * passed to the background app, and each refreshed push token is reported to the app as an Android
 * token.
 */
using Android.App;
using Firebase.Messaging;
using Beldevia.Mercury.Common.Notifications;

namespace Beldevia.Mercury.Wallet.Droid
{
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    [Service(Exported = false)]
    public class AppFirebaseMessagingService : FirebaseMessagingService
    {
        public override void OnMessageReceived(RemoteMessage message)
        {
            var data = NotificationData.Parse(message.Data);

            // A null parse result is dropped, so payloads the parser rejects trigger no
            // processing.
            if (data != null)
            {
                App.BackgroundApp.ProcessNotification(data);
            }
        }

        public override void OnNewToken(string token)
        {
            base.OnNewToken(token);
            App.Instance.PushTokenChanged(token, Common.Services.DataContracts.DeviceOS.Android);
        }
    }
}
