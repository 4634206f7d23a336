/*
 * Declares checks over a list of customs territories for a user country at a given date. LoadInfos
 * reports through out flags whether the transaction is allowed and whether it is domestic.
 */
using Beldevia.Mercury.Common.Services;
using Beldevia.Mercury.Common.Services.DataContracts;
using System;
using System.Collections.Generic;

namespace Beldevia.Mercury.Common.CustomsTerritories
{
    public interface ICustomsTerritoryUtilities
    {
        void LoadInfos(ICollection<CustomsTerritory> customsTerritories, string userCountry, string carnetCustomsTerritory, string transactionCustomsTerritory, DateTime date,
            out bool allowed, out bool domestic);
        bool IsDomestic(ICollection<CustomsTerritory> customsTerritories, string userCountry, string customsTerritory, DateTime date);
    }
}
