/*
 * Exposes a single root certificate alongside an array of root certificates.
 */
using System.Security.Cryptography.X509Certificates;

namespace Beldevia.Mercury.Common.DigitalSignatures
{
    public interface ICertificateAuthority
    {
        ICertificate RootCertificate { get; }

        ICertificate[] RootCertificates { get;  }
    }
}
