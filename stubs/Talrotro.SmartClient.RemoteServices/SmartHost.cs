// Stand-in for the terminal's smart-client host: the HFN proxy URL, from the setting TALROTRO_HFN_PROXY.
using System;

namespace Talrotro.SmartClient.RemoteServices
{
    public static class SmartHost
    {
        public static class ProxyUrls
        {
            /// <summary>The terminal's HTTP proxy; throws when the setting is absent, as when no terminal runs.</summary>
            public static string HFN
            {
                get
                {
                    string url = Environment.GetEnvironmentVariable("TALROTRO_HFN_PROXY");
                    if (string.IsNullOrEmpty(url))
                        throw new InvalidOperationException("No HFN proxy: TALROTRO_HFN_PROXY is not set");
                    return url;
                }
            }
        }
    }
}
