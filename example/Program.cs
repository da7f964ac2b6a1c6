// The start: the host's part of the game (the build list and each scene's contents, in Scenes.cs), then the frame loop
// driven by commands typed on standard input, one a line.
using System;

namespace Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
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
