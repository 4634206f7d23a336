/*
 * Maps a notification to string pairs and back. Serialize stores CarnetId and the integer value of
 * Type under their property names, and Parse reads those same keys, so the key names form the
 * format.
 */
using System.Collections.Generic;

namespace Beldevia.Mercury.Common.Notifications
{
    public class NotificationData
    {
        public long CarnetId { get; set; }
        public NotificationType Type { get; set; }

        public IReadOnlyDictionary<string, string> Serialize()
        {
            return new Dictionary<string, string>
            {
                { nameof(CarnetId), CarnetId.ToString() },
                { nameof(Type), ((int)Type).ToString() }
            };
        }

        public static NotificationData Parse(IDictionary<string, string> data)
        {
            // A null or empty map gives null. Otherwise a missing key or non-integer text throws,
            // and any integer is cast to Type without a check.
            return data == null || data.Count <= 0
                ? null
                : new NotificationData
                {
                    Type = (NotificationType)int.Parse(data[nameof(Type)]),
                    CarnetId = long.Parse(data[nameof(CarnetId)]),
                };
        }
    }
}
