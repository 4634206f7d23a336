/*
 * Data contract carrying a language, scope, key and value, all required and serialized in their
 * Order sequence.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{

    /// <summary>
    /// The namespace forms part of the contract's XML names, so serialized data depends on it.
    /// </summary>
    [DataContract(Namespace = "http://www.mercury-vendor.example/ns/EATA/1.0")]
    public class DictionaryEntry
    {

        [DataMember(Order = 1, IsRequired = true)]
        public string Language { get; set; }

        [DataMember(Order = 2, IsRequired = true)]
        public string Scope { get; set; }

        [DataMember(Order = 3, IsRequired = true)]
        public string Key { get; set; }

        [DataMember(Order = 4, IsRequired = true)]
        public string Value { get; set; }

    }
}
