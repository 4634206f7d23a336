/*
 * Service contract with three operations: pushing a new transaction, and ordering extra sets or a
 * replacement for a carnet identified by its long id.
 */
using System.ServiceModel;
using Beldevia.Mercury.Common.Services.DataContracts;
using Beldevia.Mercury.Common.Services.Errors;

namespace Beldevia.Mercury.Common.Services
{
    /// <summary>
    /// Service depuis NICS
    /// </summary>
    [ServiceContract(Namespace = "http://www.beldevia.ch/ns/EATA/1.0")]
    public interface INics
    {
        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        void NewTransaction(Transaction transaction);

        /// <summary>
        /// Takes an order id and a separate count for each set kind, nbExpReimp, nbImpReexp and
        /// nbTransit.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        void OrderSets(long carnetId, string orderId, int nbExpReimp, int nbImpReexp, int nbTransit);

        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        void OrderRemplacement(long carnetId);
    }
}
