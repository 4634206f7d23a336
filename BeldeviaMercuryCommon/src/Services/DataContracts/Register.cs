/*
 * Pairs a Contact with a password string. Both members are required with EmitDefaultValue = false,
 * so serializing a null for either one throws.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = "http://www.contracts.example/ns/EATA/1.0")]
    public class Register
    {
        [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 1)]
        public Contact Contact { get; set; }

        [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 2)]
        public string Password { get; set; }
    }
}
