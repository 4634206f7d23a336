/*
 * Checks a certificate against three roles, returning the associated country through an out
 * parameter.
 */
namespace Beldevia.Mercury.Common.DigitalSignatures
{
    public interface ICertificateValidator
    {
        bool IsValidNgo(ICertificate certificate, out string country);
        bool IsValidIo(ICertificate certificate, out string country);
        bool IsValidCustoms(ICertificate certificate, out string country);
    }
}
