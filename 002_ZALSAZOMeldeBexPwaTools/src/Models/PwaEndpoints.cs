using Newtonsoft.Json;

namespace ZALSAZO.MeldeBex.PwaTools.Models
{
    public static class PwaEndpoints
    {
        private static Guid instanceID;

        public static Guid EndpointVersion { get; set; }
        public static string DefaultEndpointUrl { get; set; }
        public static string PwaJsonSettingUrl { get; set; }

        public static void SetInstanceID() => instanceID = Guid.NewGuid();

        public static Guid GetInstanceID() => instanceID;

        /// <summary>
        /// Reads the settings file, whose keys are endpoint versions and whose values are web app
        /// addresses; answers DefaultEndpointUrl when it has no address for EndpointVersion.
        /// </summary>
        public static string GetEndpointUrl()
        {
            try
            {
                using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
                var json = client.GetStringAsync(PwaJsonSettingUrl).GetAwaiter().GetResult();
                var endpoints = JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
                var url = endpoints?.FirstOrDefault(e => Guid.TryParse(e.Key, out var version) && version == EndpointVersion).Value;
                if (!string.IsNullOrWhiteSpace(url))
                {
                    return url;
                }
            }
            catch (Exception)
            {
                // The settings file can't be had or isn't such JSON: use the default.
            }

            return DefaultEndpointUrl;
        }
    }
}
