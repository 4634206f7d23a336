/*
 * Service contract for reporting a monitoring scenario. LogStartScenario returns a Guid, and every
 * other operation except SendHearthBeat takes that Guid as scenarioId to tie its report to the
 * scenario. Each operation declares ServiceOperationFault as its fault type.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Beldevia.Mercury.Common.Services.DataContracts;
using Beldevia.Mercury.Common.Services.Errors;

namespace Beldevia.Mercury.Common.Services
{
    /// <summary>
    /// Service de monitoring
    /// Appelé par les proxy et Mercury pour rapporter les transactions effectuées
    /// </summary>
    [ServiceContract(Namespace = "http://www.beldevia.ch/ns/EATA/1.0")]
    public interface IMonitoringService
    {
        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        Guid LogStartScenario(MonitoringScenario scenario);

        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        bool LogBeginRecording(Guid scenarioId, long carnetId);

        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        bool LogCommitCarnet(Guid scenarioId, CarnetInfos infos);

        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        bool LogPreparedTransactions(Guid scenarioId, List<Transaction> transactions);

        /// <summary>
        /// statusMessage defaults to an empty string; C# inserts that default at the caller's
        /// compile site, so a caller that omits it sends an empty string.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        bool UpdateTransactionStatus(Guid scenarioId, Transaction transaction, MonitoringTransactionStatus status, string statusMessage = "");

        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        bool FinishScenario(Guid scenarioId, TimeSpan timeSpan);

        /// <summary>
        /// Not scoped to a scenario: it takes only a status and a message and returns nothing.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        void SendHearthBeat(MonitoringHeartBeatStatus status, string message);
    }
}
