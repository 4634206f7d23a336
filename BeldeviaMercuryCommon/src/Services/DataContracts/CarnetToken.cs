/*
 * Describes one token of a carnet, identified by its transaction type and index. Only those two
 * members must appear on the wire, and every other member is written even when it holds its
 * default value.
 */
using System;
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts {
    /// <summary>
    /// Represents a single token
    /// </summary>
    [DataContract(Namespace= "http://www.beldevia.ch/ns/EATA/1.0")]
    public class CarnetToken {
        [DataMember(Order = 1, IsRequired = true)]
        public TransactionType Type { get; set; }

        /// <summary>
        /// A byte, so an index can range from 0 to 255.
        /// </summary>
        [DataMember(Order = 2, IsRequired = true)]
        public byte Index { get; set; }

        [DataMember(Order = 3, IsRequired = false, EmitDefaultValue = true)]
        public string Code { get; set; }

        [DataMember(Order = 4, IsRequired = false, EmitDefaultValue = true)]
        public string Salt { get; set; }

        [DataMember(Order = 5, IsRequired = false, EmitDefaultValue = true)]
        public string DerivedKey { get; set; }

        [DataMember(Order = 6, IsRequired = false, EmitDefaultValue = true)]
        public byte Version { get; set; }

        [DataMember(Order = 7, IsRequired = false, EmitDefaultValue = true)]
        public string CancelationCode { get; set; }

        [DataMember(Order = 8, IsRequired = false, EmitDefaultValue = true)]
        public string CancelationHashCode { get; set; }

        /// <summary>
        /// Because EmitDefaultValue is set, false is still written, so a receiver sees an explicit
        /// false for Used and Reserved rather than a missing element.
        /// </summary>
        [DataMember(Order = 9, IsRequired = false, EmitDefaultValue = true)]
        public bool Used { get; set; }

        [DataMember(Order = 10, IsRequired = false, EmitDefaultValue = true)]
        public bool Reserved { get; set; }

        [DataMember(Order = 11, IsRequired = false, EmitDefaultValue = true)]
        public string ExtraInformations {get; set; }
    }
}
