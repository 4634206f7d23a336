namespace Beldevia.Mercury.Common.Services
{
    /// <summary>
    /// Client of a country's customs service, at IUrlManager.CustomsProxy(countryId).
    /// </summary>
    public interface ICustomsProxy
    {
    }
}
