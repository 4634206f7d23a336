/*
 * Builds and parses two kinds of string key. The first joins a carnet id and a GUID with a slash;
 * Combine and Parse reverse each other for it. The second joins a country and a customs territory
 * with an underscore; Combine and Extract reverse each other for it, as long as neither part
 * contains an underscore.
 */
using System;
using Beldevia.Mercury.Common.Services.DataContracts;

namespace Beldevia.Mercury.Wallet.Code
{
    public static class CombinedId
    {
        /// <summary>
        /// Each call makes a fresh GUID, so two calls for the same carnet give different ids.
        /// </summary>
        public static string Combine(long carnetId) => Combine(carnetId, Guid.NewGuid());

        public static string Combine(long carnetId, Guid itemId)
        {
            // The "N" format writes the GUID as 32 hex digits with no hyphens, so carnet 42 gives
            // "42/" and then 32 digits. Guid.TryParse in Parse accepts this form.
            return $"{carnetId}/{itemId:N}";
        }

        /// <summary>
        /// Returns false when id is null, when it does not split into exactly two parts on '/', or
        /// when either part fails to parse; on failure carnetId is 0 and itemId is Guid.Empty.
        /// </summary>
        public static bool Parse(string id, out long carnetId, out Guid itemId)
        {
            carnetId = 0;
            itemId = Guid.Empty;

            var splitted = id?.Split('/');
            if (splitted == null || splitted.Length != 2 || !long.TryParse(splitted[0], out carnetId) ||
                !Guid.TryParse(splitted[1], out itemId))
            {
                // long.TryParse may already have set carnetId when only the GUID part failed, so
                // it is reset here.
                carnetId = 0;
                return false;
            }

            return true;
        }

        public static string Combine(this CountryCustomsTerritory item)
        {
            if (item == null)
            {
                return null;
            }

            // A null part joins as an empty string, so ("FR", null) gives "FR_", which Extract
            // reads back with CustomsTerritory "" rather than null.
            return item.Country + "_" + item.CustomsTerritory;
        }

        public static CountryCustomsTerritory Extract(this string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }

            // Any count of underscores other than one yields null.
            var splitted = id.Split('_');
            if (splitted.Length != 2)
            {
                return null;
            }

            return new CountryCustomsTerritory
            {
                Country = splitted[0],
                CustomsTerritory = splitted[1]
            };
        }
    }
}
