// Stand-in for the terminal's SCIF port lookup: the local service port from the setting TALROTRO_SC_PORT (default 8290).
using System;

namespace Talrotro.SCIF
{
    public class SCPortFactory
    {
        public const int DefaultPort = 8290;

        private SCPortFactory(int value)
        {
            Value = value;
        }

        public int Value { get; private set; }

        public static SCPortFactory Factory()
        {
            int port;
            return new SCPortFactory(int.TryParse(Environment.GetEnvironmentVariable("TALROTRO_SC_PORT"), out port) ? port : DefaultPort);
        }
    }
}
