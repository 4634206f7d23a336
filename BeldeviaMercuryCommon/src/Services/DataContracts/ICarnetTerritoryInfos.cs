/*
 * Domestic and foreign territory lists held side by side.
 */
using System;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    public interface ICarnetTerritoryInfos
    {
        /// <summary>
        /// Obsolete in favor of DomesticCustomsTerritories, whose CustomsTerritoryElement entries
        /// take the place of plain Country entries; ForeignCountries likewise gives way to
        /// ForeignCustomsTerritories.
        /// </summary>
        [Obsolete("DomesticCustomsTerritories")]
        Country[] DomesticCountries { get; set; }

        [Obsolete("ForeignCustomsTerritories")]
        Country[] ForeignCountries { get; set; }

        CustomsTerritoryElement[] DomesticCustomsTerritories { get; set; }

        CustomsTerritoryElement[] ForeignCustomsTerritories { get; set; }
    }
}
