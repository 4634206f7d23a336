using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Beldevia.Mercury.Common.Services.Clients;
using Beldevia.Mercury.Common.Services.Errors;
using Newtonsoft.Json;

namespace Beldevia.Mercury.Wallet.Impl
{
    /// <summary>
    /// JSON over HTTP: GET with the data flattened into the query, POST with the data as a JSON body,
    /// upload as multipart/form-data. A non-success reply whose body is a ServiceOperationFault throws
    /// FaultException&lt;ServiceOperationFault&gt;; any other non-success reply throws
    /// HttpRequestException. An empty body gives default(T).
    /// </summary>
    internal class WsClient : IWsClient
    {
        private static readonly HttpClient _httpClient = new HttpClient();
        private readonly Action _answered;

        /// <param name="answered">Called after each request that the server answered with success.</param>
        public WsClient(Action answered = null) => _answered = answered;

        public async Task<T> Get<T>(string url, object data)
        {
            using var request = new HttpRequestMessage(HttpMethod.Get, HttpGetUrlBuilder.Convert(url, data));
            return Read<T>(await Send(request));
        }

        public async Task Post(string url, object data)
        {
            using var request = new HttpRequestMessage(HttpMethod.Post, url) { Content = Json(data) };
            await Send(request);
        }

        public async Task<T> Post<T>(string url, object data)
        {
            using var request = new HttpRequestMessage(HttpMethod.Post, url) { Content = Json(data) };
            return Read<T>(await Send(request));
        }

        /// <summary>
        /// Sends the part "data" (the JSON text of data) and the part "file"; the stream is disposed
        /// with the request.
        /// </summary>
        public async Task<T> Upload<T>(string url, object data, string fileName, Stream fileStream, string fileContentType)
        {
            var file = new StreamContent(fileStream);
            if (!string.IsNullOrEmpty(fileContentType))
            {
                file.Headers.ContentType = MediaTypeHeaderValue.Parse(fileContentType);
            }

            var content = new MultipartFormDataContent();
            content.Add(Json(data), "data");
            content.Add(file, "file", fileName);

            using var request = new HttpRequestMessage(HttpMethod.Post, url) { Content = content };
            return Read<T>(await Send(request));
        }

        private static StringContent Json(object data)
            => new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json");

        private static T Read<T>(string body)
            => string.IsNullOrWhiteSpace(body) ? default : JsonConvert.DeserializeObject<T>(body);

        private async Task<string> Send(HttpRequestMessage request)
        {
            using var response = await _httpClient.SendAsync(request);
            var body = await response.Content.ReadAsStringAsync();
            if (!response.IsSuccessStatusCode)
            {
                var fault = ReadFault(body);
                if (fault != null)
                {
                    throw new FaultException<ServiceOperationFault>(fault, fault.ErrorMessage ?? fault.Code.ToString());
                }

                response.EnsureSuccessStatusCode();
            }

            _answered?.Invoke();
            return body;
        }

        /// <summary>
        /// Null when the body is not a JSON object with a "Code" member (the fault marks it required,
        /// so Json.NET refuses an object without it).
        /// </summary>
        private static ServiceOperationFault ReadFault(string body)
        {
            try
            {
                return string.IsNullOrWhiteSpace(body) ? null : JsonConvert.DeserializeObject<ServiceOperationFault>(body);
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }
}
