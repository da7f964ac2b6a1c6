// Stand-in for the web: the loopback HTTP responder that the game's online check (http://www.google.com) reaches through http_proxy.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace StandInServer
{
    public static class Http
    {
        static readonly Regex requestLine = new Regex(@"^(GET|HEAD|POST|PUT|DELETE|OPTIONS|PATCH|CONNECT) \S+ HTTP/1\.[01]$");

        public static bool IsRequestLine(string line) => requestLine.IsMatch(line);

        // Any request, proxied (GET http://host/ HTTP/1.1) or not, gets 200 "ok"; CONNECT gets 200 and is closed.
        // Nothing is ever fetched from elsewhere.
        public static void Answer(string first, StreamReader reader, TcpClient client)
        {
            try
            {
                string method = first.Substring(0, first.IndexOf(' '));
                client.ReceiveTimeout = 5000;
                for (string h = reader.ReadLine(); !string.IsNullOrEmpty(h); h = reader.ReadLine()) { }
                string answer = method == "CONNECT"
                    ? "HTTP/1.1 200 Connection established\r\n\r\n"
                    : "HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: 2\r\nConnection: close\r\n\r\n" + (method == "HEAD" ? "" : "ok");
                var bytes = Encoding.ASCII.GetBytes(answer);
                var stream = client.GetStream();
                stream.Write(bytes, 0, bytes.Length);
                stream.Flush();
                client.Client.Shutdown(SocketShutdown.Send);
                // Drain whatever the client still sends (a body) until it closes, so closing never resets the answer.
                var sink = new byte[4096];
                while (method != "CONNECT" && stream.Read(sink, 0, sink.Length) > 0) { }
            }
            catch (Exception) { }
            finally { client.Close(); }
        }
    }
}
