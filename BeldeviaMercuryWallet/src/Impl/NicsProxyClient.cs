/*
 * Sends each wallet operation to the server of the country named in the call and returns its typed
 * reply. Every public method builds its URL through Url, which also stores the country in an
 * async-local value. The WsClient callback set up in the constructor copies that value into the
 * last-country field, so that LogJsExceptionAsync can reach a server without a country of its own.
 * The anonymous objects' property names become the server's parameter names, so renaming one
 * changes the request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Beldevia.Mercury.Wallet.Impl
{
    // Inside the namespace, so that these names win over the wallet's own types of the same name
    // (Beldevia.Mercury.Wallet.WalletCarnet, ...).
    using Beldevia.Mercury.Common.Services;
    using Beldevia.Mercury.Common.Services.DataContracts;
    using WalletCarnet = Beldevia.Mercury.Common.Services.DataContracts.WalletCarnet;

    /// <summary>
    /// Client of the wallet operations of INicsProxy, one NICS per country: POST &lt;base&gt;/&lt;operation&gt;
    /// with a JSON object of the operation's parameters for the operations that take a Device, GET
    /// with the parameters in the query for the others. The base is IUrlManager.NicsProxy(countryId),
    /// or &lt;MERCURY_NICS_URL&gt;/&lt;countryId&gt; when that environment variable is set.
    /// </summary>
    public class NicsProxyClient
    {
        public const string NicsUrlVariable = "MERCURY_NICS_URL";

        private readonly IUrlManager _urlManager;
        private readonly IWsClient _wsClient;
        /// <summary>The country of the call in this flow; it becomes the last one when its NICS answers.</summary>
        private readonly AsyncLocal<string> _callCountryId = new AsyncLocal<string>();
        /// <summary>
        /// Shared by every flow. Written only by the WsClient callback and read only by
        /// LogJsExceptionAsync; it stays null until that callback has run.
        /// </summary>
        private string _lastCountryId;

        public NicsProxyClient(IUrlManager urlManager)
        {
            _urlManager = urlManager;
            // Within a flow, the lambda reads the country that Url stored in that same flow, so
            // parallel calls to different countries each record their own country.
            _wsClient = new WsClient(() => _lastCountryId = _callCountryId.Value);
        }

        private string Url(string countryId, string operation)
        {
            if (countryId == null)
            {
                // Checked first, so a null country fails before the environment is read or the
                // async-local value is set.
                throw new ArgumentNullException(nameof(countryId));
            }

            // Read on every call, so a change to the variable applies from the next request.
            var nicsUrl = System.Environment.GetEnvironmentVariable(NicsUrlVariable);
            // Trailing slashes are trimmed before the country is appended; for example, "base//"
            // with country "ab" gives "base/ab".
            var baseUrl = string.IsNullOrEmpty(nicsUrl) ? _urlManager.NicsProxy(countryId) : $"{nicsUrl.TrimEnd('/')}/{countryId}";
            // Set only after the checks above, so a call that throws leaves the previous value in
            // place.
            _callCountryId.Value = countryId;
            return $"{baseUrl}/{operation}";
        }

        /// <summary>
        /// The device is not sent: the operation takes none.
        /// </summary>
        public Task<CountriesAndCustomsTerritories> CountriesAndCustomsTerritories(string countryId, Device device)
            => _wsClient.Get<CountriesAndCustomsTerritories>(Url(countryId, "CountriesAndCustomsTerritories"), new { });

        /// <summary>
        /// Not an INicsProxy operation. The call has no country, so the log goes to the NICS of the
        /// last country whose NICS answered.
        /// </summary>
        public Task LogJsExceptionAsync(string log, Device device)
            => _wsClient.Post(Url(_lastCountryId ?? throw new InvalidOperationException("No NICS called yet"), "LogJsException"), new { device, log });

        public Task<LoginResult> Login(string countryId, Device device, string userName, string password)
            => _wsClient.Post<LoginResult>(Url(countryId, "Login"), new { device, email = userName, password });

        public Task RegisterAsync(string countryId, Device device, Register register)
            => _wsClient.Post(Url(countryId, "RegisterWallet"), new { device, register });

        public Task<bool> ValidateSmsAsync(string countryId, Device device, string code)
            => _wsClient.Post<bool>(Url(countryId, "ValidateSms"), new { device, code });

        public Task ResendSmsAsync(string countryId, Device device)
            => _wsClient.Post(Url(countryId, "ResendSms"), new { device });

        public Task ChangePhoneAsync(string countryId, Device device, string newNumber)
            => _wsClient.Post(Url(countryId, "ChangePhone"), new { device, newNumber });

        /// <summary>
        /// A GET that sends no device, only the user name in the query under email.
        /// </summary>
        public Task<string> ResetPasswordSmsRequestAsync(string countryId, string userName)
            => _wsClient.Get<string>(Url(countryId, "ResetPasswordSmsRequest"), new { email = userName });

        /// <summary>
        /// Completes a reset with the token, the SMS code and the new password, and returns a
        /// Contact.
        /// </summary>
        public Task<Contact> ResetPasswordSmsResponseAsync(string countryId, Device device, string token, string code, string newPassword)
            => _wsClient.Post<Contact>(Url(countryId, "ResetPasswordSmsResponse"), new { device, token, code, newPassword });

        public Task UpdateContact(string countryId, Device device, Contact contact, string oldPassword, string newPassword)
            => _wsClient.Post(Url(countryId, "UpdateContact"), new { device, contact, oldPassword, newPassword });

        public Task UpdateDeviceAsync(string countryId, Device device)
            => _wsClient.Post(Url(countryId, "UpdateDevice"), new { device });

        public Task<Contact> GetContact(string countryId, Device device)
            => _wsClient.Post<Contact>(Url(countryId, "GetContact"), new { device });

        public Task<bool> CheckIfPhoneIsValidated(string countryId, Device device)
            => _wsClient.Post<bool>(Url(countryId, "CheckIfPhoneIsValidated"), new { device });

        public Task<PrepareTravelInfos> PrepareTravelAsync(string countryId, Device device, long carnetId)
            => _wsClient.Post<PrepareTravelInfos>(Url(countryId, "PrepareTravel"), new { device, carnetId });

        public Task<UpdateTravel> UpdateTravelAsync(string countryId, Device device, Travel travel)
            => _wsClient.Post<UpdateTravel>(Url(countryId, "UpdateTravel"), new { device, travel });

        public Task<ICollection<News>> WalletNews(string countryId, Device device)
            => _wsClient.Post<ICollection<News>>(Url(countryId, "WalletNews"), new { device });

        public Task DeleteAccount(string countryId, Device device)
            => _wsClient.Post(Url(countryId, "DeleteAccount"), new { device });

        /// <summary>
        /// Always asks for the whole help (no lastModificationDate).
        /// </summary>
        public Task<WalletHelpInfos> WalletHelp(string countryId, Device device)
            => _wsClient.Post<WalletHelpInfos>(Url(countryId, "WalletHelp"), new { device, lastModificationDate = (DateTime?)null });

        public Task<UpdatePreDeclaration> UpdatePreDeclaration(string countryId, Device device, PreDeclaration preDeclaration)
            => _wsClient.Post<UpdatePreDeclaration>(Url(countryId, "UpdatePreDeclaration"), new { device, preDeclaration });

        public Task DeletePreDeclaration(string countryId, Device device, long carnetId, Guid preDeclarationId)
            => _wsClient.Post(Url(countryId, "DeletePreDeclaration"), new { device, carnetId, preDeclarationId });

        /// <summary>
        /// The file travels as the multipart part "file", device and carnetId as the part "data";
        /// the stream is disposed once sent.
        /// </summary>
        public Task<WalletAttachment> UploadPreDeclarationFile(string countryId, Device device, long carnetId, string fileName, Stream stream, string contentType)
            => _wsClient.Upload<WalletAttachment>(Url(countryId, "UploadPreDeclarationFile"), new { device, carnetId }, fileName, stream, contentType);

        public Task<ICollection<CustomsOfficeElement>> GetCustoms(string countryId, Device device)
            => _wsClient.Post<ICollection<CustomsOfficeElement>>(Url(countryId, "GetCustoms"), new { device });

        public Task<WalletCarnet> RemoveTravelAsync(string countryId, Device device, long carnetId, Guid travelId)
            => _wsClient.Post<WalletCarnet>(Url(countryId, "RemoveTravel"), new { device, carnetId, travelId });

        public Task<ShareVoucherResult> ShareVoucherAsync(string countryId, Device device, ShareVoucherRequest request)
            => _wsClient.Post<ShareVoucherResult>(Url(countryId, "ShareVoucherFromWallet"), new { device, request });

        public Task<WalletCarnet> DownloadCarnet(string countryId, Device device, string carnetId, string pinCode, ForwardSignature forwardSignature = null)
            => _wsClient.Post<WalletCarnet>(Url(countryId, "DownloadCarnet"), new { device, carnetId, pinCode, forwardSignature });

        public Task<WalletCarnet> Refresh(string countryId, Device device, long carnetId)
            => _wsClient.Post<WalletCarnet>(Url(countryId, "Refresh"), new { device, carnetId });

        public Task DeleteCarnet(string countryId, Device device, long carnetId)
            => _wsClient.Post(Url(countryId, "DeleteCarnet"), new { device, carnetId });

        public Task<IList<SmartphoneUserCarnets>> GetSmartphoneUserCarnets(string countryId, Device device)
            => _wsClient.Post<IList<SmartphoneUserCarnets>>(Url(countryId, "GetSmartphoneUserCarnets"), new { device });

        public Task<byte[]> DownloadAttachment(string countryId, Device device, long carnetId, long attachmentId)
            => _wsClient.Post<byte[]>(Url(countryId, "DownloadAttachment"), new { device, carnetId, attachmentId });

        public Task<WalletCarnet> DownloadCarnetFromVoucher(string countryId, Device device, string voucherCountryId, string voucherId, ForwardSignature forwardSignature = null)
            => _wsClient.Post<WalletCarnet>(Url(countryId, "DownloadCarnetFromVoucher"), new { device, voucherCountryId, voucherId, forwardSignature });

        public Task<Apk> GetAvailableApk(string countryId)
            => _wsClient.Get<Apk>(Url(countryId, "GetAvailableApk"), new { });

        public Task AddOtherCountryCarnet(string countryId, Device device, long carnetId, string country)
            => _wsClient.Post(Url(countryId, "AddOtherCountryCarnet"), new { device, carnetId, country });

        public Task<ForwardSignature> AskOtherCountry(string countryId, Device device, string otherCountry)
            => _wsClient.Post<ForwardSignature>(Url(countryId, "AskOtherCountry"), new { device, otherCountry });

        public Task FromOtherCountry(string countryId, Device device, ForwardSignature forwardSignature)
            => _wsClient.Post(Url(countryId, "FromOtherCountry"), new { device, forwardSignature });

        public Task RemoveOtherCountryCarnet(string countryId, Device device, long carnetId, string country)
            => _wsClient.Post(Url(countryId, "RemoveOtherCountryCarnet"), new { device, carnetId, country });
    }
}
