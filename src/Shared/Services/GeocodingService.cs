/*
 * Turns a free-text address into a latitude and longitude by asking the configured geocoder over
 * HTTP. The constructor creates one HttpClient for the service's lifetime, and each
 * GeocodeAddressAsync call sends one GET request and keeps only the first match.
 */
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace DorlaBex.Shared.Services
{
    public class GeocodingService
    {
        private readonly HttpClient _httpClient;

        public GeocodingService(IConfiguration configuration)
        {
            _httpClient = new HttpClient();
            // The geocoder's address (Nominatim-style "search?format=json&q=...") comes from the
            // "GeocodingUrl" setting.
            _httpClient.BaseAddress = new Uri(configuration["GeocodingUrl"]);
        }

        public async Task<(double latitude, double longitude)> GeocodeAddressAsync(string address)
        {
            var response = await _httpClient.GetAsync($"search?format=json&q={Uri.EscapeDataString(address)}");
            response.EnsureSuccessStatusCode();

            var json = await response.Content.ReadAsStringAsync();
            dynamic[] data = JsonConvert.DeserializeObject<dynamic[]>(json);

            // A non-success status has already thrown at EnsureSuccessStatusCode, so an empty JSON
            // array here means no match, which throws InvalidOperationException.
            if (data.Length > 0)
            {
                // The invariant culture makes "52.52" parse as 52.52 even where the machine's
                // locale uses a decimal comma.
                double latitude = double.Parse(data[0].lat.ToString(), CultureInfo.InvariantCulture);
                double longitude = double.Parse(data[0].lon.ToString(), CultureInfo.InvariantCulture);
                return (latitude, longitude);
            }
            else
            {
                throw new InvalidOperationException("Address not found");
            }
        }
    }
}
