namespace Beldevia.Mercury.Common.Services.DataContracts
{
    /// <summary>
    /// Country together with CustomsTerritory identifies one territory; an empty CustomsTerritory
    /// means the country's default territory.
    /// </summary>
    public interface ICustomsTerritoryRelated
    {
        string Country { get; set; }

        /// <summary>
        /// Territoire douanier rattaché au pays
        /// (par ex Pilar en Espagne, Tierra del Fuego en Argentine, ...)
        /// Vide si c'est le territoire par défault
        /// </summary>
        string CustomsTerritory { get; set; }
    }
}
