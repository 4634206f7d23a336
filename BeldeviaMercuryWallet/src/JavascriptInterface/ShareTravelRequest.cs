/*
 * Identifies a travel within a carnet to share, with the voucher code type and an optional transit
 * index.
 */
using System;
using Beldevia.Mercury.Common.Services.DataContracts;

namespace Beldevia.Mercury.Wallet.JavascriptInterface
{
    public class ShareTravelRequest
    {
        public long CarnetId { get; set; }

        public Guid TravelId { get; set; }

        public ShareVoucherCodeType CodeType { get; set; }

        public byte? TransitIndex { get; set; }
    }
}
