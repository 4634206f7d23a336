/*
 * Describes a signature check outcome: a success flag, the certificate involved, and an error code
 * with a description. Error codes start at 1, with Other fixed at 255.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Beldevia.Mercury.Common.DigitalSignatures
{
    public enum CheckResultError : byte
    {
        BadSignature = 1,
        KeyInfoNotFound,
        CertificateNotFound,
        CertificateChainFail,
        BadCa,
        Other = 255,
    }

    public interface ICheckResult
    {
        bool Success { get; }
        ICertificate Certificate { get; }
        CheckResultError Error { get; }
        string ErrorDescription { get; }
    }
}
