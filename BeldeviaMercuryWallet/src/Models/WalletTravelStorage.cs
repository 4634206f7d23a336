/*
 * Wraps a travel for storage on the device, with approval flags for its start and end and two
 * usage flags.
 */
using System;
using Newtonsoft.Json;

namespace Beldevia.Mercury.Wallet.Models
{
    public class WalletTravelStorage
    {
        /// <summary>
        /// Taken from the travel and not serialised by Json.NET, so after loading it comes from
        /// Travel again; with no travel it is Guid.Empty.
        /// </summary>
        [JsonIgnore]
        public Guid Id => Travel?.Id ?? Guid.Empty;

        public bool FromApproved { get; set; }
        public bool ToApproved { get; set; }

        public WalletTravel Travel { get; set; }

        public bool FullUsed { get; set; }
        public bool PartialUsed { get; set; }
    }
}
