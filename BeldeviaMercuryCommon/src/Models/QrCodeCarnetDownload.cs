/*
 * Pairs a carnet id with a PIN code string.
 */
namespace Beldevia.Mercury.Common.Models
{
    public class QrCodeCarnetDownload
    {
        public long CarnetId { get; set; }

        public string PinCode { get; set; }
    }
}
