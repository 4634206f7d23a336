/*
 * Describes one monitoring scenario as a data contract: an identifier and a country code are
 * required, while the carnet number, carnet details, travel type, travels, contact and items are
 * optional. The serializer writes members in ascending Order, so the numbers fix the XML element
 * sequence and need not be contiguous.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = "http://www.contracts.example/ns/EATA/1.0")]
    public class MonitoringScenario
    {
        [DataMember(Order = 1, IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(Order = 2, IsRequired = true)]
        public string CountryId { get; set; }

        [DataMember(Order = 3, IsRequired = false)]
        public string CarnetNumber { get; set; }

        [DataMember(Order = 4, IsRequired = false)]
        public CarnetInfos CarnetInfos { get; set; }

        /// <summary>
        /// TravelType is a byte, holding 0 to 255, and is written even when unset, as 0.
        /// </summary>
        [DataMember(Order = 6, IsRequired = false)]
        public byte TravelType { get; set; }

        /// <summary>
        /// When the Travels element is absent, the list stays null after deserialization rather
        /// than becoming empty.
        /// </summary>
        [DataMember(Order = 7, IsRequired = false)]
        public List<MonitoringScenarioTransaction> Travels { get; set; }

        [DataMember(Order = 8, IsRequired = false)]
        public Contact Contact { get; set; }

        [DataMember(Order = 9, IsRequired = false)]
        public List<Item> Items { get; set; }
    }
}
