/*
 * Abstracts a certificate exposed by common name, subject and thumbprint, and as an
 * X509Certificate2 and an asymmetric key.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml.XPath;

namespace Beldevia.Mercury.Common.DigitalSignatures
{
    public interface ICertificate
    {
        string CommonName { get; }
        string Subject { get; }
        string Thumbprint { get; }

        X509Certificate2 X509Certificate2();
        AsymmetricAlgorithm AsymmetricAlgorithm();
    }
}
