/*
 * Weight totals for a carnet or a list of items, returned as a nullable decimal plus a unit string
 * through out parameters.
 */
using System.Collections.Generic;
using Beldevia.Mercury.Common.Services.DataContracts;

namespace Beldevia.Mercury.Common.Units
{
    public interface ITotalWeightConverter
    {
        void Load(Carnet carnet, out decimal? totalWeight, out string totalWeightUnit);

        void Sum(IEnumerable<Item> items, out decimal? totalWeight, out string totalWeightUnit);
    }
}
