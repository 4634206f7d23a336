// Stand-in for the Firebase Messaging binding and the Gms task await it needs: FirebaseMessaging
// hands out the device's current push token (the host sets a new one when it rotates), and the
// FirebaseMessagingService / RemoteMessage pair the host uses to deliver a push message.
using System.Collections.Generic;
using Android.App;

namespace Android.Gms.Tasks
{
    public class Task : Java.Lang.Object
    {
        internal Task(System.Threading.Tasks.Task<Java.Lang.Object> result) => Result = result;

        internal System.Threading.Tasks.Task<Java.Lang.Object> Result { get; }
    }
}

namespace Android.Gms.Extensions
{
    public static class TasksExtensions
    {
        public static System.Runtime.CompilerServices.TaskAwaiter<Java.Lang.Object> GetAwaiter(this Android.Gms.Tasks.Task task) =>
            task.Result.GetAwaiter();
    }
}

namespace Firebase.Messaging
{
    public class FirebaseMessaging
    {
        public static FirebaseMessaging Instance { get; } = new FirebaseMessaging();

        /// <summary>Host: the token this device holds now.</summary>
        public string Token { get; set; } = "standin-push-token-1";

        public Android.Gms.Tasks.Task GetToken() =>
            new Android.Gms.Tasks.Task(System.Threading.Tasks.Task.FromResult<Java.Lang.Object>(new Java.Lang.String(Token)));
    }

    public class FirebaseMessagingService : Service
    {
        public virtual void OnMessageReceived(RemoteMessage message)
        {
        }

        public virtual void OnNewToken(string token)
        {
        }
    }

    public class RemoteMessage
    {
        private RemoteMessage(IDictionary<string, string> data) => Data = data;

        public IDictionary<string, string> Data { get; }

        public class Builder
        {
            private IDictionary<string, string> _data = new Dictionary<string, string>();

            public Builder(string to)
            {
            }

            public Builder SetData(IDictionary<string, string> data)
            {
                _data = new Dictionary<string, string>(data);
                return this;
            }

            public RemoteMessage Build() => new RemoteMessage(_data);
        }
    }
}
