// Stand-in server program: runs the online services (Photon relay, PlayFab, Facebook, chat) on 127.0.0.1 only.
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;

namespace StandInServer
{
    public static class Program
    {
        // Port: --port N, else env GAME_SERVER_PORT, else 7777.
        public static int PortSetting(string[] args)
        {
            for (int i = 0; i + 1 < args.Length; i++)
                if (args[i] == "--port") return int.Parse(args[i + 1]);
            string env = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
            return string.IsNullOrEmpty(env) ? 7777 : int.Parse(env);
        }

        public static int Main(string[] args)
        {
            var server = new Server();
            try { server.Start(PortSetting(args)); }
            catch (SocketException e) { Console.Error.WriteLine("StandInServer: cannot listen: " + e.Message); return 1; }
            var done = new ManualResetEventSlim();
            using var onInt = PosixSignalRegistration.Create(PosixSignal.SIGINT, c => { c.Cancel = true; done.Set(); });
            using var onTerm = PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; done.Set(); });
            Console.WriteLine("StandInServer listening on 127.0.0.1:" + server.Port);
            done.Wait();
            server.Stop();
            return 0;
        }
    }
}
