using System;
using Talrotro.StandIn;

namespace Talrotro.OfficeTools.DataModel.Tests
{
    /// <summary>The stand-in on a free port as the terminal's HFN proxy (TALROTRO_HFN_PROXY), restored on Dispose.</summary>
    public sealed class HfnStandIn : IDisposable
    {
        private readonly StandInServer server = StandInServer.Start();
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the value from
        /// before it is overwritten.
        /// </summary>
        private readonly string previous = Environment.GetEnvironmentVariable("TALROTRO_HFN_PROXY");

        public HfnStandIn()
        {
            Environment.SetEnvironmentVariable("TALROTRO_HFN_PROXY", "http://127.0.0.1:" + server.Port + "/");
        }

        public StandInServer Server
        {
            get { return server; }
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("TALROTRO_HFN_PROXY", previous);
            server.Dispose();
        }
    }
}
