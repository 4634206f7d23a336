/*
 * Serializable enum of heartbeat states, spaced by tens as 10, 20 and 30, with no member at 0.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = "http://www.beldevia.ch/ns/EATA/1.0")]
    public enum MonitoringHeartBeatStatus
    {
        [EnumMember]
        Started = 10,

        [EnumMember]
        Running = 20,

        [EnumMember]
        Stopping = 30
    }
}
