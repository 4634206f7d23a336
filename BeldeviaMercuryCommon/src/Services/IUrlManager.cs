using Beldevia.Mercury.Common.Services.DataContracts;

namespace Beldevia.Mercury.Common.Services
{
    /// <summary>
    /// Resolves the endpoint address of each service. Country-based methods take a country id, so
    /// each country has its own NICS and customs endpoints.
    /// </summary>
    public interface IUrlManager
    {
        string Mercury();

        string MercuryProxy();

        /// <summary>
        /// Appelle le NICS du pays fournit en argument
        /// </summary>
        /// <param name="countryId"></param>
        /// <returns></returns>
        string NicsProxy(string countryId);

        /// <summary>
        /// Resolves per country in the same way as NicsProxy.
        /// </summary>
        string CustomsProxy(string countryId);

        string Monitoring();
    }
}
