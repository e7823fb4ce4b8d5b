// Replacement for the game's time server: a small HTTP server on 127.0.0.1 that answers a GET of
// .../content/3DGeoQuiz/index.php with this machine's clock as "day/month/year/hours/minutes". The
// game's URLs stay as they are; the HTTP_PROXY setting points them here (it accepts requests in
// proxy form). Anything else gets 404; a CONNECT (https) gets 502.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace EngineStandIn
{
    public sealed class TimeServer : IDisposable
    {
        readonly TcpListener listener;
        public int Port { get; }

        /// <summary>Starts listening on 127.0.0.1 (port 0 takes a free one).</summary>
        public TimeServer(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Task.Run(Serve);
        }

        public static string Answer(DateTime now) { return now.Day + "/" + now.Month + "/" + now.Year + "/" + now.Hour + "/" + now.Minute; }

        async Task Serve()
        {
            while (true)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Reply(client));
            }
        }

        static void Reply(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            {
                var reader = new StreamReader(stream, Encoding.ASCII);
                string request = reader.ReadLine() ?? string.Empty;
                while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                string[] parts = request.Split(' ');
                string status = "404 Not Found", body = "not found";
                if (parts[0] == "CONNECT") { status = "502 Bad Gateway"; body = "no tunnels"; }
                else if (parts[0] == "GET" && parts.Length > 1 && parts[1].Split('?')[0].EndsWith("/content/3DGeoQuiz/index.php"))
                {
                    status = "200 OK";
                    body = Answer(DateTime.Now);
                }
                byte[] b = Encoding.UTF8.GetBytes(body);
                byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: text/plain\r\nContent-Length: " + b.Length + "\r\nConnection: close\r\n\r\n");
                stream.Write(head, 0, head.Length);
                stream.Write(b, 0, b.Length);
            }
        }

        public void Dispose() { listener.Stop(); }
    }
}
