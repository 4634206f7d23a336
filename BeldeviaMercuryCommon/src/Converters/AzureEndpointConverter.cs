/*
 * Reduces a blob endpoint URI to the first label of its host name, or to the full URI text if it
 * does not parse as absolute.
 */
using System;

namespace Beldevia.Mercury.Common.Converters
{
    public static class AzureEndpointConverter
    {
        public static string BlobEndpointToString(this Uri blobEndPoint)
        {
            string uri = blobEndPoint.ToString();

            if (Uri.TryCreate(uri, UriKind.Absolute, out Uri parsed))
            {
                string[] hostChunks = parsed.Host.Split('.');

                if (hostChunks.Length > 0)
                {
                    // A host of myaccount.blob.core.windows.net gives myaccount.
                    return hostChunks[0];
                }
            }

            return uri;
        }
    }
}
