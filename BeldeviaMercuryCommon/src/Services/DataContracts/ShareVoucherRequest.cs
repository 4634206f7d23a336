/*
 * Requests a share voucher for one travel on a carnet, identified by carnet id, travel id and code
 * type. TransitIndex is nullable and optional, so a null value is written as nil and an absent one
 * deserializes to null.
 */
using System;
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = "http://www.contracts.example/ns/EATA/1.0")]
    public class ShareVoucherRequest
    {
        [DataMember(Order = 1, IsRequired = true)]
        public long CarnetId { get; set; }
        [DataMember(Order = 2, IsRequired = true)]
        public Guid TravelId { get; set; }
        [DataMember(Order = 3, IsRequired = true)]
        public ShareVoucherCodeType CodeType { get; set; }
		[DataMember(Order = 4, IsRequired = false, EmitDefaultValue = true)]
		public byte? TransitIndex { get; set; }
	}
}
