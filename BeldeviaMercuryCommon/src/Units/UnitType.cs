/*
 * Unit categories, weight or volume, with no member at 0.
 */
namespace Beldevia.Mercury.Common.Units
{
    public enum UnitType
    {
        Weight = 1,
        Volume = 2
    }
}
