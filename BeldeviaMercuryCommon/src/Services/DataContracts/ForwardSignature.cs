using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    /// <summary>
    /// Signature a country gives so that a carnet can be fetched through another country.
    /// </summary>
    [DataContract(Namespace = Consts.Ns)]
    public class ForwardSignature
    {
    }
}
