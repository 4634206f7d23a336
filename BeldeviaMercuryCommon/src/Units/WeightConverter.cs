/*
 * Recognizes unit spellings and converts amounts between gram, kilogram and tonne, with litre as a
 * separate volume class. Each unit maps to a type, weight or volume, and each type to a standard
 * unit (kilogram or litre). Conversions are allowed only within one type. Three Convert overloads
 * share the same factor table for float, double and decimal. TotalWeightConverter relies on
 * IsStandard, TypeFor, StandardUnit, Unit and Normalize.
 */
using System;

namespace Beldevia.Mercury.Common.Units
{
    public class WeightConverter : IWeightConverter
    {
        /// <summary>
        /// Gram, kilogram and tonne share the weight type and litre alone is volume. Any other enum
        /// value throws, which also makes the float and double Convert reject it.
        /// </summary>
        public UnitType TypeFor(WeightUnit value) =>
            value switch
            {
                WeightUnit.Gram or WeightUnit.KiloGram or WeightUnit.Tonne => UnitType.Weight,
                WeightUnit.Litter => UnitType.Volume,
                _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
            };

        /// <summary>
        /// Gives the unit that sums of a type are kept in: kilogram for weight, litre for volume.
        /// </summary>
        public WeightUnit StandardUnit(UnitType type) =>
            type switch
            {
                UnitType.Weight => WeightUnit.KiloGram,
                UnitType.Volume => WeightUnit.Litter,
                _ => throw new ArgumentOutOfRangeException(nameof(type), type, null)
            };

        /// <summary>
        /// Only trims and checks the length against 1 to 10 characters; the text need not be a
        /// known unit. "  kg " gives true with "kg". A blank string trims to length 0 and gives
        /// false with null.
        /// </summary>
        public bool IsValid(string? value,
                            out string? unit)
        {
            unit = value?.Trim();
            if (unit is not null && unit.Length is >= 1 and <= 10)
                return true;

            unit = null;
            return false;
        }

        /// <summary>
        /// Trims, lowercases and matches a fixed alias list, so " KG" and "Kilogram" both give
        /// KiloGram. Null or an unknown spelling returns false, with result set to the enum's
        /// default value.
        /// </summary>
        public bool IsStandard(string? value,
                               out WeightUnit result)
        {
            value = value?.Trim();
            switch (value?.ToLower())
            {
                case "gr":
                case "gram":
                case "g":
                    result = WeightUnit.Gram;
                    return true;
                case "kg":
                case "kilogram":
                    result = WeightUnit.KiloGram;
                    return true;
                case "tonne":
                case "t":
                    result = WeightUnit.Tonne;
                    return true;
                case "lt":
                case "litter":
                case "l":
                    result = WeightUnit.Litter;
                    return true;
                default:
                    result = default;
                    return false;
            }
        }

        /// <summary>
        /// A known spelling comes back as its short symbol ("Gram" becomes "g"). Unknown text comes
        /// back exactly as passed, untrimmed.
        /// </summary>
        public string? Normalize(string? value) => IsStandard(value, out var weightUnit) ? Unit(weightUnit) : value;

        /// <summary>
        /// Reverse of IsStandard for the canonical symbols g, kg, t and l; an undefined value
        /// throws.
        /// </summary>
        public string? Unit(WeightUnit value) =>
            value switch
            {
                WeightUnit.Gram => "g",
                WeightUnit.KiloGram => "kg",
                WeightUnit.Tonne => "t",
                WeightUnit.Litter => "l",
                _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
            };

        /// <summary>
        /// The type check runs first, so litre to kilogram throws ArgumentException, while litre to
        /// litre passes the check and returns at the identity test. Because of that identity test,
        /// the litre case never reaches the switch. Example: 2500 g to tonne divides by 1000000 and
        /// gives 0.0025.
        /// </summary>
        public float Convert(WeightUnit sourceUnit,
                             float      source,
                             WeightUnit destinationUnit)
        {
            if (TypeFor(sourceUnit) != TypeFor(destinationUnit))
                throw new ArgumentException("Units are not compatibles");
            if (sourceUnit == destinationUnit) return source;
            return sourceUnit switch
                   {
                       WeightUnit.Gram => destinationUnit switch
                                          {
                                              WeightUnit.KiloGram => source / 1000,
                                              WeightUnit.Tonne => source / (1000 * 1000),
                                              _ => throw new ArgumentOutOfRangeException(nameof(destinationUnit),
                                                   destinationUnit, null)
                                          },
                       WeightUnit.KiloGram => destinationUnit switch
                                              {
                                                  WeightUnit.Gram => source * 1000,
                                                  WeightUnit.Tonne => source / 1000,
                                                  _ => throw new
                                                           ArgumentOutOfRangeException(nameof(destinationUnit),
                                                            destinationUnit, null)
                                              },
                       WeightUnit.Tonne => destinationUnit switch
                                           {
                                               WeightUnit.Gram => source * 1000 * 1000,
                                               WeightUnit.KiloGram => source * 1000,
                                               _ => throw new ArgumentOutOfRangeException(nameof(destinationUnit),
                                                    destinationUnit, null)
                                           },
                       _ => throw new ArgumentOutOfRangeException(nameof(sourceUnit), sourceUnit, null)
                   };
        }

        /// <summary>
        /// Same rules and factors as the float overload, in double precision.
        /// </summary>
        public double Convert(WeightUnit sourceUnit,
                              double     source,
                              WeightUnit destinationUnit)
        {
            if (TypeFor(sourceUnit) != TypeFor(destinationUnit))
                throw new ArgumentException("Units are not compatibles");
            if (sourceUnit == destinationUnit) return source;
            return sourceUnit switch
                   {
                       WeightUnit.Gram => destinationUnit switch
                                          {
                                              WeightUnit.KiloGram => source / 1000,
                                              WeightUnit.Tonne => source / (1000 * 1000),
                                              _ => throw new ArgumentOutOfRangeException(nameof(destinationUnit),
                                                   destinationUnit, null)
                                          },
                       WeightUnit.KiloGram => destinationUnit switch
                                              {
                                                  WeightUnit.Gram => source * 1000,
                                                  WeightUnit.Tonne => source / 1000,
                                                  _ => throw new
                                                           ArgumentOutOfRangeException(nameof(destinationUnit),
                                                            destinationUnit, null)
                                              },
                       WeightUnit.Tonne => destinationUnit switch
                                           {
                                               WeightUnit.Gram => source * 1000 * 1000,
                                               WeightUnit.KiloGram => source * 1000,
                                               _ => throw new ArgumentOutOfRangeException(nameof(destinationUnit),
                                                    destinationUnit, null)
                                           },
                       _ => throw new ArgumentOutOfRangeException(nameof(sourceUnit), sourceUnit, null)
                   };
        }

        /// <summary>
        /// Here the identity test comes before the type check, so equal units return the source
        /// even for an enum value TypeFor would reject, whereas the float and double overloads
        /// throw for it. Decimal keeps small results exact: 1 g to tonne gives 0.000001.
        /// </summary>
        public decimal Convert(WeightUnit sourceUnit,
                               decimal    source,
                               WeightUnit destinationUnit)
        {
            if (sourceUnit == destinationUnit) return source;
            if (TypeFor(sourceUnit) != TypeFor(destinationUnit))
                throw new ArgumentException("Units are not compatibles");
            return sourceUnit switch
                   {
                       WeightUnit.Gram => destinationUnit switch
                                          {
                                              WeightUnit.KiloGram => source / 1000,
                                              WeightUnit.Tonne => source / (1000 * 1000),
                                              _ => throw new ArgumentOutOfRangeException(nameof(destinationUnit),
                                                   destinationUnit, null)
                                          },
                       WeightUnit.KiloGram => destinationUnit switch
                                              {
                                                  WeightUnit.Gram => source * 1000,
                                                  WeightUnit.Tonne => source / 1000,
                                                  _ => throw new
                                                           ArgumentOutOfRangeException(nameof(destinationUnit),
                                                            destinationUnit, null)
                                              },
                       WeightUnit.Tonne => destinationUnit switch
                                           {
                                               WeightUnit.Gram => source * 1000 * 1000,
                                               WeightUnit.KiloGram => source * 1000,
                                               _ => throw new ArgumentOutOfRangeException(nameof(destinationUnit),
                                                    destinationUnit, null)
                                           },
                       _ => throw new ArgumentOutOfRangeException(nameof(sourceUnit), sourceUnit, null)
                   };
        }
    }
}
