// Stand-in for the game's remote-config server (not rebuilt): a small HTTP server on 127.0.0.1 serving one body on any path.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ConfigServer
{
    /// <summary>Answers every GET on any path with Body (application/json) and Status. Body/Status may change while running.</summary>
    public class ConfigHttpServer
    {
        TcpListener _listener;
        Thread _thread;

        public string Body;
        public int Status;
        /// <summary>Number of requests answered.</summary>
        public int Hits;

        public ConfigHttpServer(string body, int status = 200) { Body = body; Status = status; }

        public static ConfigHttpServer FromFile(string jsonPath) { return new ConfigHttpServer(File.ReadAllText(jsonPath)); }

        public string BaseUrl { get; private set; }

        /// <summary>Starts listening (port 0 picks a free port) and returns the base URL, e.g. "http://127.0.0.1:5123/".</summary>
        public string Start(int port = 0)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            BaseUrl = "http://127.0.0.1:" + ((IPEndPoint)_listener.LocalEndpoint).Port + "/";
            _thread = new Thread(Serve) { IsBackground = true, Name = "ConfigHttpServer" };
            _thread.Start();
            return BaseUrl;
        }

        public void Stop()
        {
            _listener?.Stop();
            _thread?.Join(1000);
            _listener = null;
            _thread = null;
        }

        void Serve()
        {
            var listener = _listener;
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; } // stopped
                using (client)
                using (var stream = client.GetStream())
                {
                    try
                    {
                        ReadHeaders(stream);
                        var body = Encoding.UTF8.GetBytes(Body ?? "");
                        var head = "HTTP/1.1 " + Status + " " + (Status < 400 ? "OK" : "Error") + "\r\n" +
                                   "Content-Type: application/json; charset=utf-8\r\nContent-Length: " + body.Length +
                                   "\r\nConnection: close\r\n\r\n";
                        var h = Encoding.ASCII.GetBytes(head);
                        stream.Write(h, 0, h.Length);
                        stream.Write(body, 0, body.Length);
                        Interlocked.Increment(ref Hits);
                    }
                    catch (IOException) { }
                }
            }
        }

        static void ReadHeaders(NetworkStream stream)
        {
            int matched = 0, b;
            while (matched < 4 && (b = stream.ReadByte()) >= 0)
                matched = b == (matched % 2 == 0 ? '\r' : '\n') ? matched + 1 : (b == '\r' ? 1 : 0);
        }
    }
}
