/*
 * Declares the abstract base for organisation data contracts, holding a code, name, address lines,
 * zip, city, contact channels, logo, language, and activation and archive flags. Because the class
 * is abstract, only derived contracts are serialized. The serializer writes these base members
 * before any members a derived class adds. Only Code and Name are required.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = "http://www.contracts.example/ns/EATA/1.0")]
    public abstract class Organisation
    {
        /// <summary>
        /// Code and Name share order 1, and the serializer breaks such ties alphabetically, so Code
        /// is written before Name.
        /// </summary>
        [DataMember(Order = 1, IsRequired = true, EmitDefaultValue = true)]
        public string Code { get; set; }

        [DataMember(Order = 1, IsRequired = true, EmitDefaultValue = true)]
        public string Name { get; set; }

        [DataMember(Order = 3, IsRequired = false, EmitDefaultValue = true)]
        public string Address1 { get; set; }

        [DataMember(Order = 4, IsRequired = false, EmitDefaultValue = true)]
        public string Address2 { get; set; }

        [DataMember(Order = 5, IsRequired = false, EmitDefaultValue = true)]
        public string Zip { get; set; }

        [DataMember(Order = 6, IsRequired = false, EmitDefaultValue = true)]
        public string City { get; set; }

        [DataMember(Order = 7, IsRequired = false, EmitDefaultValue = true)]
        public string Phone { get; set; }

        [DataMember(Order = 8, IsRequired = false, EmitDefaultValue = true)]
        public string Fax { get; set; }

        [DataMember(Order = 9, IsRequired = false, EmitDefaultValue = true)]
        public string Email { get; set; }

        [DataMember(Order = 10, IsRequired = false, EmitDefaultValue = true)]
        public string Website { get; set; }

        [DataMember(Order = 11, IsRequired = false, EmitDefaultValue = true)]
        public File Logo { get; set; }

        [DataMember(Order = 12, IsRequired = false, EmitDefaultValue = true)]
        public string Language { get; set; }

        /// <summary>
        /// IsActivated and IsArchived are optional non-nullable flags, so a message lacking them
        /// deserializes to false.
        /// </summary>
        [DataMember(Order = 13, IsRequired = false, EmitDefaultValue = true)]
        public bool IsActivated { get; set; }

        [DataMember(Order = 14, IsRequired = false, EmitDefaultValue = true)]
        public bool IsArchived { get; set; }
    }
}
