/*
 * Factory contract returning a client for each service interface from an endpoint url, a username
 * and a password; longTimeout is optional and false unless a caller sets it.
 */
using Beldevia.Mercury.Common.Services;

namespace Beldevia.Mercury.Common.Services.ServiceClients
{
    public interface IClientFactory
    {
        IMercury Mercury(string url, string username, string password, bool longTimeout = false);

        IMercuryProxy MercuryProxy(string url, string username, string password, bool longTimeout = false);

        INics Nics(string url, string username, string password, bool longTimeout = false);

        INicsProxy NicsProxy(string url, string username, string password, bool longTimeout = false);

        ICustomsProxy CustomsProxy(string url, string username, string password, bool longTimeout = false);
    }
}
