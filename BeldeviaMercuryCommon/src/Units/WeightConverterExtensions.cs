/*
 * Convenience wrappers over IWeightConverter: a parse that throws, a nullable form of IsStandard,
 * a null-passing Unit, and Add overloads that convert two amounts into one unit and sum them.
 * TotalWeightConverter uses the nullable Unit and the decimal Add.
 */
using System;

namespace Beldevia.Mercury.Common.Units
{
    public static class WeightConverterExtensions
    {
        /// <summary>
        /// This two-string ArgumentOutOfRangeException constructor takes a parameter name and a
        /// message, so the raw input text becomes the exception message.
        /// </summary>
        public static WeightUnit ParseStandard(this IWeightConverter converter,
                                               string?                value)
        {
            if (!converter.IsStandard(value, out var result))
                throw new ArgumentOutOfRangeException(nameof(value), value);
            return result;
        }

        /// <summary>
        /// Returns null instead of false, so callers can test the result directly without an out
        /// variable.
        /// </summary>
        public static WeightUnit? IsStandard(this IWeightConverter converter,
                                             string?                value) =>
            converter.IsStandard(value, out var result) ? result : null;

        /// <summary>
        /// A null unit gives null instead of throwing.
        /// </summary>
        public static string? Unit(this IWeightConverter converter,
                                   WeightUnit?           value) =>
            value is null ? null : converter.Unit(value.Value);

        /// <summary>
        /// Both operands go through Convert into the destination unit before adding, so
        /// incompatible units throw there. Example: Add(Gram, 500, KiloGram, 2, KiloGram) gives 0.5
        /// + 2 = 2.5.
        /// </summary>
        public static float Add(this IWeightConverter converter,
                                WeightUnit            unit1,
                                float                 value1,
                                WeightUnit            unit2,
                                float                 value2,
                                WeightUnit            destinationUnit) =>
            converter.Convert(unit1, value1, destinationUnit) + converter.Convert(unit2, value2, destinationUnit);

        public static double Add(this IWeightConverter converter,
                                 WeightUnit            unit1,
                                 double                value1,
                                 WeightUnit            unit2,
                                 double                value2,
                                 WeightUnit            destinationUnit) =>
            converter.Convert(unit1, value1, destinationUnit) + converter.Convert(unit2, value2, destinationUnit);

        public static decimal Add(this IWeightConverter converter,
                                  WeightUnit            unit1,
                                  decimal               value1,
                                  WeightUnit            unit2,
                                  decimal               value2,
                                  WeightUnit            destinationUnit) =>
            converter.Convert(unit1, value1, destinationUnit) + converter.Convert(unit2, value2, destinationUnit);
    }
}
