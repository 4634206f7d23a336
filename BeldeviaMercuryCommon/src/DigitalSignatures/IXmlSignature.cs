/*
 * Creates, signs and checks XML documents. SignDocumentInline returns nothing while SignDocument
 * returns a document, and the checks take either one document or a document plus a separate
 * signature, against a given CA certificate.
 */
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace Beldevia.Mercury.Common.DigitalSignatures
{
    public interface IXmlSignature
    {
        IXmlDocument CreateDocument();

        void SignDocumentInline(IXmlDocument document, ICertificate certificate);
        IXmlDocument SignDocument(IXmlDocument document, ICertificate certificate);

        ICheckResult Check(IXmlDocument document, ICertificate ca);
        ICheckResult Check(IXmlDocument document, IXmlDocument signature, ICertificate ca);
    }
}
