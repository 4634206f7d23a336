/*
 * Data contract that groups one carnet with its required array of transactions and optional
 * free-text extra information, serialized in that order.
 */
using System;
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = Consts.Ns)]
    public class CarnetBundle
    {
        [DataMember(Order = 1, IsRequired = true)]
        public Carnet Carnet { get; set; } = null!;

        [DataMember(Order = 2, IsRequired = true)]
        public Transaction[] Transactions { get; set; } = null!;
        
        [DataMember(Order = 3, IsRequired = false, EmitDefaultValue = true)]
        public String? ExtraInformations { get; set; }
    }
}
