// The stand-in for the terminal's services: a small HTTP server on 127.0.0.1 that is both the HFN proxy the BASV
// clients post through and the local web service. Each service registers a handler for the path prefix it answers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Talrotro.StandIn
{
    /// <summary>What a handler answers: a status, a content type and a body.</summary>
    public class StandInResponse
    {
        public StandInResponse(int status, string contentType, byte[] body)
        {
            Status = status;
            ContentType = contentType;
            Body = body;
        }

        public StandInResponse(int status, string contentType, string body)
            : this(status, contentType, Encoding.UTF8.GetBytes(body))
        {
        }

        public int Status { get; private set; }

        public string ContentType { get; private set; }

        public byte[] Body { get; private set; }
    }

    /// <summary>One request as the stand-in read it; Path is the URL's path whether the client sent it to a proxy or not.</summary>
    public class StandInRequest
    {
        public string Method { get; set; }

        public string Path { get; set; }

        public Dictionary<string, string> Headers { get; set; }

        public byte[] Body { get; set; }
    }

    /// <summary>A service of the stand-in: registers the paths it answers.</summary>
    public interface IStandInService
    {
        void Register(StandInServer server);
    }

    public class StandInServer : IDisposable
    {
        private readonly TcpListener listener;
        private readonly List<KeyValuePair<string, Func<StandInRequest, StandInResponse>>> handlers =
            new List<KeyValuePair<string, Func<StandInRequest, StandInResponse>>>();

        /// <summary>Listens on 127.0.0.1 at <paramref name="port"/>, or at a free port when it is 0.</summary>
        public StandInServer(int port, string dataDirectory)
        {
            DataDirectory = dataDirectory;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            RegisterServices();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        /// <summary>A stand-in on a free port with the data shipped beside this assembly (where it was loaded from, not a shadow copy).</summary>
        public static StandInServer Start()
        {
            return new StandInServer(0, Path.Combine(Path.GetDirectoryName(new Uri(typeof(StandInServer).Assembly.CodeBase).LocalPath), "Data"));
        }

        public int Port { get; private set; }

        public string DataDirectory { get; private set; }

        /// <summary>Answers requests whose path starts with <paramref name="pathPrefix"/> (case ignored).</summary>
        public void Register(string pathPrefix, Func<StandInRequest, StandInResponse> handler)
        {
            handlers.Add(new KeyValuePair<string, Func<StandInRequest, StandInResponse>>(pathPrefix, handler));
        }

        public void Dispose()
        {
            listener.Stop();
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8290;
            using (var server = new StandInServer(port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data")))
            {
                Console.WriteLine("Stand-in listening on 127.0.0.1:{0}; Ctrl+C stops it.", server.Port);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        /// <summary>Every service of the stand-in (each an <see cref="IStandInService"/> of this assembly) registers its paths.</summary>
        private void RegisterServices()
        {
            foreach (Type type in typeof(StandInServer).Assembly.GetTypes())
            {
                if (typeof(IStandInService).IsAssignableFrom(type) && !type.IsInterface)
                    ((IStandInService)Activator.CreateInstance(type)).Register(this);
            }
        }

        private void Accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Serve(client));
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                StandInResponse response;
                try
                {
                    StandInRequest request = Read(stream);
                    var handler = handlers.Find(h => request.Path.StartsWith(h.Key, StringComparison.OrdinalIgnoreCase));
                    response = handler.Value == null
                        ? new StandInResponse(404, "text/plain", "No stand-in service at " + request.Path)
                        : handler.Value(request);
                }
                catch (Exception e)
                {
                    response = new StandInResponse(500, "text/plain", e.ToString());
                }
                byte[] head = Encoding.ASCII.GetBytes(string.Format(
                    "HTTP/1.1 {0} {1}\r\nContent-Type: {2}\r\nContent-Length: {3}\r\nConnection: close\r\n\r\n",
                    response.Status, response.Status == 200 ? "OK" : "Error", response.ContentType, response.Body.Length));
                stream.Write(head, 0, head.Length);
                stream.Write(response.Body, 0, response.Body.Length);
            }
        }

        private static StandInRequest Read(NetworkStream stream)
        {
            string[] requestLine = ReadLine(stream).Split(' ');
            var request = new StandInRequest { Method = requestLine[0], Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) };
            Uri absolute;
            request.Path = Uri.TryCreate(requestLine[1], UriKind.Absolute, out absolute) ? absolute.AbsolutePath : requestLine[1];
            for (string line = ReadLine(stream); line.Length > 0; line = ReadLine(stream))
            {
                int colon = line.IndexOf(':');
                request.Headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
            }
            string value;
            if (request.Headers.TryGetValue("Expect", out value) && value.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
            {
                byte[] proceed = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                stream.Write(proceed, 0, proceed.Length);
            }
            var body = new MemoryStream();
            if (request.Headers.TryGetValue("Transfer-Encoding", out value) && value.Equals("chunked", StringComparison.OrdinalIgnoreCase))
            {
                for (int size = Convert.ToInt32(ReadLine(stream).Split(';')[0], 16); size > 0; size = Convert.ToInt32(ReadLine(stream).Split(';')[0], 16))
                {
                    Copy(stream, body, size);
                    ReadLine(stream);
                }
                ReadLine(stream);
            }
            else if (request.Headers.TryGetValue("Content-Length", out value))
            {
                Copy(stream, body, int.Parse(value));
            }
            request.Body = body.ToArray();
            return request;
        }

        private static void Copy(Stream from, Stream to, int count)
        {
            var buffer = new byte[count];
            for (int read = 0, n; read < count; read += n)
            {
                n = from.Read(buffer, read, count - read);
                if (n == 0)
                    throw new EndOfStreamException();
            }
            to.Write(buffer, 0, count);
        }

        private static string ReadLine(Stream stream)
        {
            var line = new StringBuilder();
            for (int b = stream.ReadByte(); b != '\n'; b = stream.ReadByte())
            {
                if (b < 0)
                    throw new EndOfStreamException();
                if (b != '\r')
                    line.Append((char)b);
            }
            return line.ToString();
        }
    }
}
