// Test helper: starts the game through the start's own host code, on empty PlayerPrefs in a file of its own.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public static class Game
    {
        public static Commands Start(string scene = Scenes.First)
        {
            PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt");
            File.Delete(PlayerPrefs.FilePath);
            // The online check's fixed address goes to the test's stand-in server, as http_proxy sends it in the start.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + StandIn.ServerClient.Port);
            // As a new game process: no PlayFab login yet, no chat sign-in under way.
            typeof(UserInfo).GetProperty("ID").SetValue(null, null);
            typeof(ELVONOInitializer).GetField("_isInitializing", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            var commands = new Commands();
            commands.Start(scene);
            return commands;
        }

        /// <summary>Runs frames until the condition holds: the stand-in server's replies take real time.</summary>
        public static void Until(Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            while (!done() && clock.ElapsedMilliseconds < 5000)
            {
                Thread.Sleep(1);
                EngineHost.Step();
            }
        }
    }
}
