/*
 * Asynchronous web-service client: GET and POST with a data object, optionally typed results, and
 * upload of a file stream with its name and content type.
 */
using System.IO;
using System.Threading.Tasks;

namespace Beldevia.Mercury.Wallet.Impl
{
    public interface IWsClient
    {
        Task<T> Get<T>(string url, object data);

        Task Post(string url, object data);

        Task<T> Post<T>(string url, object data);

        Task<T> Upload<T>(string url, object data, string fileName, Stream fileStream, string fileContentType);
    }
}
