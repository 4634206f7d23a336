/*
 * Serializable enum of a monitored transaction's state.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = "http://www.beldevia.ch/ns/EATA/1.0")]
    public enum MonitoringTransactionStatus
    {
        /// <summary>
        /// Defined is 0, the default; Error stands apart at 99 from the run of 0 to 2.
        /// </summary>
        [EnumMember]
        Defined = 0,

        [EnumMember]
        Used = 1,

        [EnumMember]
        Skipped = 2,

        [EnumMember]
        Error = 99,
    }
}
