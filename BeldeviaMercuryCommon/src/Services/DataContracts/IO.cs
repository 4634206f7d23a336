using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    /// <summary>
    /// An issuing organisation of an NGO.
    /// </summary>
    [DataContract(Namespace = "http://www.contracts.example/ns/EATA/1.0")]
    public class IO : Organisation
    {
    }
}
