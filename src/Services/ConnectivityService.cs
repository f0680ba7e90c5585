/*
 * Reports whether the portal answers. It first reads the OS network-available flag, then sends a
 * HEAD request to the base URL through one static client whose timeout comes from settings. Any
 * HTTP response counts as online, while any thrown exception, including a timeout, counts as
 * offline.
 */
using System.Net.Http;
using System.Net.NetworkInformation;

namespace OgrenciYurduTakipMasaustu.Services
{
    /// <summary>
    /// Singleton HttpClient: her CheckAsync cagrisinda yeni HttpClient olusturmak
    /// socket tuketimine neden olabilir. Tek bir handler paylasiliyor.
    /// </summary>
    public class ConnectivityService
    {
        private static readonly HttpClient _client = CreateClient();

        private static HttpClient CreateClient()
        {
            var handler = new HttpClientHandler();
            return new HttpClient(handler)
            {
                Timeout = TimeSpan.FromSeconds(AppSettings.ConnectivityTimeoutSeconds)
            };
        }

        public async Task<bool> CheckAsync()
        {
            // With no network interface up, this returns false without sending any request.
            if (!NetworkInterface.GetIsNetworkAvailable())
                return false;

            if (string.IsNullOrWhiteSpace(AppSettings.BaseUrl) ||
                AppSettings.BaseUrl.StartsWith("CHANGE_ME"))
                return false;

            try
            {
                using var request = new HttpRequestMessage(HttpMethod.Head, AppSettings.BaseUrl);
                using var response = await _client.SendAsync(request);
                // The status code is not inspected, so a 404 or 500 still counts as reachable.
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
