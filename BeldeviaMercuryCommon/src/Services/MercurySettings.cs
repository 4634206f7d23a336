using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services
{
    /// <summary>
    /// Settings of the Mercury service.
    /// </summary>
    [DataContract(Namespace = Consts.Ns)]
    public class MercurySettings
    {
    }

    /// <summary>
    /// Parameters of a settings request to the Mercury service.
    /// </summary>
    [DataContract(Namespace = Consts.Ns)]
    public class MercurySettingsParameters
    {
    }
}
