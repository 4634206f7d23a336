/*
 * Units numbered 1 to 4 with no member at 0, so default(WeightUnit) names none of them.
 */
namespace Beldevia.Mercury.Common.Units
{
    public enum WeightUnit
    {
        Gram = 1,
        KiloGram = 2,
        Tonne = 3,
        Litter = 4
    }
}
