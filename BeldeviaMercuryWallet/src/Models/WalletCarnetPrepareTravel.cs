/*
 * Result returned when a travel is prepared for a carnet. Success and ErrorMessage fulfil
 * ISuccessErrorMessage and ISuccess, and the other properties carry the carnet id and number, the
 * previous country, the allowed, transit and domestic country lists and two transit flags.
 * WalletTravel keeps one in Carnet.
 */
using System.Collections.Generic;
using Beldevia.Mercury.Wallet.JavascriptInterface;

namespace Beldevia.Mercury.Wallet.Models
{
    public class WalletCarnetPrepareTravel : ISuccessErrorMessage, ISuccess
    {
        public bool Success { get; set; }
        public string ErrorMessage { get; set; }
        public long Id { get; set; }
        public string Number { get; set; }
        public string PreviousCountry { get; set; }
        public ICollection<WalletCountry> AllowedCountries { get; set; }
        public ICollection<WalletCountry> TransitCountries { get; set; }
        public ICollection<string> DomesticCountries { get; set; }
        public bool TransitPossible { get; set; }
        public bool TransitRemaining { get; set; }
    }
}
