/*
 * Holds one transit point as a plain data object, which Newtonsoft.Json reads and writes under the
 * camelCase keys named in the JsonProperty attributes.
 */
using Newtonsoft.Json;
using Beldevia.Mercury.Common.Models;

namespace Beldevia.Mercury.Wallet.Models
{
    public class Transit
    {
        [JsonProperty("viaId")]
        public string ViaId { get; set; }
        [JsonProperty("viaLocation")]
        public string ViaLocation { get; set; }
        [JsonProperty("transport")]
        public MeanOfTransport Transport { get; set; }
        /// <summary>
        /// Both indexes are bytes, so each holds only 0 to 255.
        /// </summary>
        [JsonProperty("inIndex")]
        public byte InIndex { get; set; }
        [JsonProperty("outIndex")]
        public byte OutIndex { get; set; }
        [JsonProperty("inCodeApproved")]
        public bool InCodeApproved { get; set; }
        [JsonProperty("outCodeApproved")]
        public bool OutCodeApproved { get; set; }
    }
}
