/*
 * One transit stop on a travel: its location, its transport, an in index and an out index, an
 * approval flag for each, and a read-only flag.
 */
using Beldevia.Mercury.Common.Models;

namespace Beldevia.Mercury.Wallet.Models
{
    public class WalletTransit
    {
        public string ViaId { get; set; }
        public string ViaLocation { get; set; }
        public MeanOfTransport Transport { get; set; }

        public byte InIndex { get; set; }
        public byte OutIndex { get; set; }

        public bool InCodeApproved { get; set; }
        public bool OutCodeApproved { get; set; }

        public bool TransitReadOnly { get; set; }
    }
}
