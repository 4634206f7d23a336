/*
 * Carries a pre-declaration in a reduced form. Its identifiers, type, index, status, customs
 * office and customs country are plain members, and its body is sent as the Data string alongside
 * the DerivedKey and SessionKey strings. Every member is required, so none can be left out of a
 * message.
 */
using System;
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = "http://www.contracts.example/ns/EATA/1.0")]
    public class PreDeclarationPublic
    {
        [DataMember(Order = 1, IsRequired = true)]
        public long CarnetId { get; set; }

        [DataMember(Order = 2, IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(Order = 3, IsRequired = true)]
        public TransactionType Type { get; set; }

        /// <summary>
        /// Index is a byte, holding 0 to 255, the same range as PreDeclaration.Index.
        /// </summary>
        [DataMember(Order = 4, IsRequired = true)]
        public byte Index { get; set; }

        [DataMember(Order = 5, IsRequired = true)]
        public PreDeclarationStatus Status { get; set; }

        [DataMember(Order = 6, IsRequired = true)]
        public string Data { get; set; }

        [DataMember(Order = 7, IsRequired = true)]
        public string CustomsOfficeCode { get; set; }

        [DataMember(Order = 8, IsRequired = true)]
        public string CustomsCountryId { get; set; }

        [DataMember(Order = 9, IsRequired = true)]
        public string DerivedKey { get; set; }

        [DataMember(Order = 10, IsRequired = true)]
        public string SessionKey { get; set; }
    }
}
