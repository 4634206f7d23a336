/*
 * The device identity sent with wallet calls. Only DeviceId is required, and each member's Order
 * fixes its position in the serialized form.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    /// <summary>
    /// Identifies the calling wallet on every wallet operation.
    /// </summary>
    [DataContract(Namespace = Consts.Ns)]
    public class Device
    {
        [DataMember(Order = 1, IsRequired = true)]
        public string DeviceId { get; set; }

        [DataMember(Order = 2, IsRequired = false)]
        public string Lang { get; set; }

        [DataMember(Order = 3, IsRequired = false)]
        public DeviceOS OS { get; set; }

        [DataMember(Order = 4, IsRequired = false)]
        public string PushId { get; set; }

        /// <summary>
        /// A plain bool, so a reply that omits this optional member deserializes it as false.
        /// </summary>
        [DataMember(Order = 5, IsRequired = false)]
        public bool PushNotification { get; set; }

        [DataMember(Order = 6, IsRequired = false)]
        public string PublicKey { get; set; }
    }
}
