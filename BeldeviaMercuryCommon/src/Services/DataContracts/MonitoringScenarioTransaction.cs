/*
 * Holds one entry of a scenario's travel list: its index, its country code and its carnet token.
 * All three are required, so XML lacking any of them fails to deserialize with a
 * SerializationException.
 */
using System;
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = "http://www.contracts.example/ns/EATA/1.0")]
    public class MonitoringScenarioTransaction
    {
        [DataMember(Order = 1, IsRequired = true)]
        public int Index { get; set; }

        [DataMember(Order = 2, IsRequired = true)]
        public string CountryId { get; set; }

        [DataMember(Order = 3, IsRequired = true)]
        public CarnetToken CarnetToken { get; set; }
    }
}
