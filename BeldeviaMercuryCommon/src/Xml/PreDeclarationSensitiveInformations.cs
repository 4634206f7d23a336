/*
 * Plain data holder with no logic of its own. It groups a carnet id, the arrival date and
 * transport details, representative details, two permission flags, a transaction code and
 * attachment ids.
 */
using System;
using Beldevia.Mercury.Common.Services.DataContracts;

namespace Beldevia.Mercury.Common.Xml
{
    public class PreDeclarationSensitiveInformations
    {
        public Guid Id { get; set; }
        public long CarnetId { get; set; }
        public DateTime ArrivalDate { get; set; }
        public TransportMode TransportMode { get; set; }
        public string ShipmentNumber { get; set; }
        public MeanOfTransport MeanOfTransport { get; set; }
        public string Identification { get; set; }
        public string RepresentativeName { get; set; }
        public string RepresentativeEORID { get; set; }
        public string RepresentativeCity { get; set; }
        public string RepresentativeCountryId { get; set; }
        public bool AllowOnlyPreNotif { get; set; }
        public bool AllowAutomaticTransaction { get; set; }
        public string TransactionCode { get; set; }
        /// <summary>
        /// Stays null, not an empty array, until it is assigned.
        /// </summary>
        public long[] AttachmentIds { get; set; }
    }
}
