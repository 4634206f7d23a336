using System;
using Beldevia.Mercury.Common.Services.DataContracts;

namespace Beldevia.Mercury.Wallet.Models
{
    /// <summary>
    /// A share link the server gave for one code of a travel, kept so it is reused.
    /// </summary>
    public class ShareVoucherStorage
    {
        public Guid TravelId { get; set; }
        public ShareVoucherCodeType CodeType { get; set; }
        public byte? TransitIndex { get; set; }
        public string Url { get; set; }
        public string Token { get; set; }
    }
}
