/*
 * Works out a carnet's total weight and its unit text. An explicit total on the carnet wins;
 * otherwise the goods items are converted into one standard unit, summed, rescaled to a readable
 * unit and rounded. Recognizing units, classing them as weight or volume, and converting all go
 * through the injected IWeightConverter. A result is null/null when it cannot be computed.
 */
using System;
using System.Collections.Generic;
using Beldevia.Mercury.Common.Services.DataContracts;

namespace Beldevia.Mercury.Common.Units
{
    public class TotalWeightConverter : ITotalWeightConverter
    {
        private readonly IWeightConverter _weightConverter;
        public TotalWeightConverter(IWeightConverter weightConverter) => _weightConverter = weightConverter;

        /// <summary>
        /// Example: TotalWeight 0 with unit "kg" fails the positive check, so the items are summed
        /// instead.
        /// </summary>
        public void Load(Carnet carnet,
                         out decimal? totalWeight,
                         out string? totalWeightUnit)
        {
            if (carnet.TotalWeightUnit is not null && carnet.TotalWeight.HasValue && carnet.TotalWeight.Value > 0)
            {
                totalWeight = carnet.TotalWeight.Value;
                // The explicit value is returned as is, with no rescaling or rounding. Normalize
                // turns a known spelling such as "KG" into "kg" and passes unknown text through.
                totalWeightUnit = _weightConverter.Normalize(carnet.TotalWeightUnit);
            }
            else
            {
                // GeneralList may be null; it then sums as an empty list, to no weight.
                Sum(carnet.GeneralList ?? Array.Empty<Item>(), out totalWeight, out totalWeightUnit);
            }
        }

        /// <summary>
        /// Items with no weight are skipped. The first weighted item fixes whether the total is a
        /// weight (kept in kilograms) or a volume (kept in litres).
        /// </summary>
        public void Sum(IEnumerable<Item> items,
                                       out decimal? totalWeight,
                                       out string? totalWeightUnit)
        {
            const Int32 kilo = 1000;
            UnitType? unitType = default;
            WeightUnit? unit = default;
            totalWeight = 0m;

            foreach (var item in items)
                if (item.Weight is not null)
                {
                    // One weighted item with an unrecognized unit text abandons the whole sum, and
                    // both outputs become null.
                    if (!_weightConverter.IsStandard(item.WeightUnit, out var inputUnit))
                    {
                        totalWeightUnit = null;
                        totalWeight = default;

                        return;
                    }

                    var currentType = _weightConverter.TypeFor(inputUnit);

                    if (unitType is null)
                    {
                        unitType = currentType;
                        unit = _weightConverter.StandardUnit(currentType);
                    } else if (unitType != currentType)
                    {
                        totalWeightUnit = null;
                        totalWeight = default;

                        return;
                    }

                    // Adds the running total to this item's weight, converted into the standard
                    // unit. Example: a running 2 kg plus 500 g gives 2.5 kg.
                    totalWeight = _weightConverter.Add(unit.Value, totalWeight.Value, inputUnit, item.Weight.Value,
                                                       unit.Value);
                }

            // The unit is set only once a weighted item has been seen, so when no weighted item
            // exists the result is null/null rather than 0.
            if (totalWeight is null || unit is null)
            {
                totalWeight = null;
                totalWeightUnit = null;
                return;
            }

            // Calculate more readable numbers units
            if (unit == WeightUnit.KiloGram)
            {
                // Example: 2500 kg becomes 2.5 t, and 0.25 kg becomes 250 g; volumes in litres are
                // never rescaled.
                if (totalWeight.Value >= kilo)
                {
                    totalWeight = totalWeight / kilo;
                    unit = WeightUnit.Tonne;
                } else if (totalWeight.Value < 1)
                {
                    totalWeight = totalWeight * kilo;
                    unit = WeightUnit.Gram;
                }
            }

            // Rounding comes after rescaling, so 1234.567 kg becomes 1.234567 t and then 1.23 t.
            // decimal.Round with no mode rounds halves to the even digit.
            totalWeight = decimal.Round(totalWeight.Value, 2);
            totalWeightUnit = _weightConverter.Unit(unit);
        }
    }
}
