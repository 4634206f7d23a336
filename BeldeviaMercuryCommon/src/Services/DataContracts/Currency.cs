using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts {
    /// <summary>
    /// Represents a currency
    /// </summary>
    [DataContract(Namespace= "http://www.beldevia.ch/ns/EATA/1.0")]
    public class Currency {
        /// <summary>
        /// Iso currency Code
        /// </summary>
        [DataMember(Order = 1, IsRequired = true)]
        public string Id {get; set;}

        /// <summary>
        /// Name of the currency
        /// </summary>
        [DataMember(Order = 2, IsRequired = true)]
        public string Name {get; set;}
    }
}
