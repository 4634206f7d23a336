/*
 * Pairs content with its signature as two required strings. Deserializing a message without either
 * element throws a SerializationException.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = "http://www.contracts.example/ns/EATA/1.0")]
    public class SignedTransaction
    {
        [DataMember(Order = 1, IsRequired = true)]
        public string Content { get; set; }

        [DataMember(Order = 2, IsRequired = true)]
        public string Signature { get; set; }
    }
}
