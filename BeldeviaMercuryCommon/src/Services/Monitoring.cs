using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services
{
    /// <summary>
    /// State a monitorable service reports.
    /// </summary>
    [DataContract(Namespace = Consts.Ns)]
    public class Monitoring
    {
    }
}
