// The start: the host's part of the game (the build list and each scene's contents, in Scenes.cs), then the frame loop
// driven by commands typed on standard input, one a line.
using System;

namespace Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            // The game's online check opens a fixed web address: without a proxy setting it goes to the stand-in server, which answers it.
            if (Environment.GetEnvironmentVariable("http_proxy") == null)
                System.Net.WebRequest.DefaultWebProxy = new System.Net.WebProxy("http://127.0.0.1:" + StandIn.ServerClient.Port);
            var commands = new Commands();
            Console.WriteLine(commands.Start());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "quit") break;
                var answer = commands.Run(line);
                if (answer.Length > 0) Console.WriteLine(answer);
                if (UnityEngine.Application.Quitting) break; // the game quit (the exit window's confirm)
            }
        }
    }
}
