/*
 * Pairs a carnet id with a country string; both are required, so reading fails when either element
 * is absent.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = Constants.SchemaVersion10)]
    public class SmartphoneUserCarnets
    {
        [DataMember(Order = 1, IsRequired = true)]
        public long CarnetId { get; set; }

        [DataMember(Order = 2, IsRequired = true)]
        public string Country { get; set; }
    }
}
