namespace Beldevia.Mercury.Common.Units
{
    /// <summary>
    /// Converts between WeightUnit values and their text forms, and between quantities in different
    /// units. Weight and volume are kept apart: TypeFor gives each unit's UnitType, and
    /// StandardUnit gives the reference unit of a type. Normalize maps the spellings a user might
    /// type onto one text form, for example kg to Kg. IsValid and IsStandard parse free text and
    /// return the recognized unit through an out parameter; IsStandard returns false for a unit
    /// that is valid but not standard, such as litres. Convert has float, double and decimal
    /// overloads so the result keeps the caller's numeric type; use the decimal overload to avoid
    /// binary rounding. For example, converting 1500 from Gram to KiloGram gives 1.5.
    /// </summary>
    public interface IWeightConverter
    {
        /// <summary>
        /// Retourne le type d'unité à partir de son type
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        UnitType TypeFor(WeightUnit value);

        /// <summary>
        /// Retourne l'unité standard pour un type d'unité
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        WeightUnit StandardUnit(UnitType type);

        /// <summary>
        /// Vérifie si la valeur passée est une unité valide
        /// </summary>
        /// <param name="value"></param>
        /// <param name="unit"></param>
        /// <returns></returns>
        bool IsValid(string value, out string unit);

        /// <summary>
        /// Vérifie si la valeur passée est l'unité standard Mercury (les litres ne sont pas stantards par exemple)
        /// </summary>
        /// <param name="value"></param>
        /// <param name="unit"></param>
        /// <returns></returns>
        bool IsStandard(string value, out WeightUnit unit);

        /// <summary>
        /// Retourne le texte pour une unité
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        string Unit(WeightUnit value);

        /// <summary>
        /// Retourne le texte pour une unité : kg => Kg, kilo-gram => Kg, ...
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        string Normalize(string value);

        /// <summary>
        /// Convertit une valeur d'une unité à une autre
        /// </summary>
        /// <param name="sourceUnit"></param>
        /// <param name="source"></param>
        /// <param name="destinationUnit"></param>
        /// <returns></returns>
        float Convert(WeightUnit sourceUnit, float source, WeightUnit destinationUnit);

        /// <summary>
        /// Convertit une valeur d'une unité à une autre
        /// </summary>
        /// <param name="sourceUnit"></param>
        /// <param name="source"></param>
        /// <param name="destinationUnit"></param>
        /// <returns></returns>
        double Convert(WeightUnit sourceUnit, double source, WeightUnit destinationUnit);

        /// <summary>
        /// Convertit une valeur d'une unité à une autre
        /// </summary>
        /// <param name="sourceUnit"></param>
        /// <param name="source"></param>
        /// <param name="destinationUnit"></param>
        /// <returns></returns>
        decimal Convert(WeightUnit sourceUnit, decimal source, WeightUnit destinationUnit);
    }
}
