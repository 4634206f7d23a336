/*
 * Service contract with one probe, Monitor, which returns a Monitoring object and reports failures
 * as ServiceOperationFault; INicsProxy inherits it.
 */
using System.ServiceModel;
using Beldevia.Mercury.Common.Services.DataContracts;
using Beldevia.Mercury.Common.Services.Errors;

namespace Beldevia.Mercury.Common.Services
{
    [ServiceContract(Namespace = "http://www.beldevia.ch/ns/EATA/1.0")]
    public interface IMonitorable
    {
        [OperationContract]
        [FaultContract(typeof(ServiceOperationFault))]
        Monitoring Monitor();
    }
}
