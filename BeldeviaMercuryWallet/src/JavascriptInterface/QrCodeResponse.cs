/*
 * Result of a QR code request, built through three factories that set the flags together: Success_
 * carries the id, and Canceled_ sets only Canceled.
 */
namespace Beldevia.Mercury.Wallet.JavascriptInterface
{
    public class QrCodeResponse : ISuccess, ICanceled
    {
        public string Id { get; set; }

        public bool Success { get; set; }

        public bool Canceled { get; set; }

        public static QrCodeResponse Canceled_() => new QrCodeResponse()
        {
            Id = null,
            Success = false,
            Canceled = true
        };
        
        public static QrCodeResponse Success_(string id) => new QrCodeResponse()
        {
            Id = id,
            Success = true,
            Canceled = false
        };

        /// <summary>
        /// Both flags false and no id is what sets an error apart from a cancellation.
        /// </summary>
        public static QrCodeResponse Error() => new QrCodeResponse()
        {
            Id = null,
            Success = false,
            Canceled = false
        };
    }
}
