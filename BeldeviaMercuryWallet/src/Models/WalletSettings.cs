/*
 * Device settings: an update flag, a country id, the device record and a string-to-string map of
 * other device ids.
 */
using System.Collections.Generic;
using Beldevia.Mercury.Common.Services.DataContracts;

namespace Beldevia.Mercury.Wallet.Models
{
    public class WalletSettings
    {
        public bool NeedUpdate { get; set; }
        public string CountryId { get; set; }
        public Device Device { get; set; }
        public IDictionary<string, string> OtherDeviceIds { get; set; }
    }
}
