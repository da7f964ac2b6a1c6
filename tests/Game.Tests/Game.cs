// Test helpers: start the game through the start's own host code, on empty PlayerPrefs in a file of its own; a second game process.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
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
            // As a new game process: no PlayFab login yet, no chat sign-in under way, no match played or chosen.
            typeof(UserInfo).GetProperty("ID").SetValue(null, null);
            typeof(ELVONOInitializer).GetField("_isInitializing", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            BoostersInfo.ClearInfo();
            MatchManager.MatchIsPlayed = MatchManager.BallCanBeHit = false;
            foreach (var field in typeof(MatchInfo).GetFields(BindingFlags.Public | BindingFlags.Static))
                if (!field.IsLiteral && !field.IsInitOnly && !field.FieldType.IsGenericType) field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            var commands = new Commands();
            commands.Start(scene);
            return commands;
        }

        /// <summary>Runs frames until the condition holds (the stand-in server's replies take real time); fails when it never does.</summary>
        public static void Until(Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            while (!done() && clock.ElapsedMilliseconds < 5000)
            {
                Thread.Sleep(1);
                EngineHost.Step();
            }
            Assert.True(done(), string.Join("\n", Host.Commands.Texts()));
        }
    }

    /// <summary>A second game process, the start, on the test's server with PlayerPrefs of its own, fed typed commands.</summary>
    public sealed class SecondGame : IDisposable
    {
        public readonly string Prefs = Path.Combine(Path.GetTempPath(), "game-tests-bob.txt");
        readonly Process process;

        public SecondGame(StandInServer.Server server, string facebookUser = null)
        {
            File.Delete(Prefs);
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "GameStart.dll"))
            {
                RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false
            };
            start.Environment["GAME_SERVER_PORT"] = server.Port.ToString();
            start.Environment["GAME_PREFS"] = Prefs;
            start.Environment["GAME_FB_USER"] = facebookUser;
            start.Environment["http_proxy"] = "http://127.0.0.1:" + server.Port;
            process = Process.Start(start);
            process.StandardOutput.ReadLine();
        }

        public void Dispose()
        {
            process.Kill();
            process.WaitForExit();
        }

        /// <summary>One typed command and what it printed (up to the answer to an unknown command).</summary>
        public string Run(string command)
        {
            process.StandardInput.WriteLine(command);
            process.StandardInput.WriteLine("end");
            var answer = "";
            for (string line; (line = process.StandardOutput.ReadLine()) != "unknown command: end";) answer += line + "\n";
            return answer;
        }

        /// <summary>Both games play on, a frame at a time, until the condition holds: the server's messages take real time.</summary>
        public void Until(Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            while (!done() && clock.ElapsedMilliseconds < 15000) Frame();
            Assert.True(done(), string.Join("\n", Host.Commands.Texts()) + "\n--- second game:\n" + Run("screen") + PhotonNetwork.room?.name + " " + UserInfo.ID + " " + string.Join(",", EngineHost.Exceptions.Select(e => e.Message)));
        }

        public void Frame()
        {
            EngineHost.Step();
            Run("wait 0.02");
        }
    }

    /// <summary>A test that plays against the stand-in server: started in the test process on a free port, stopped after.</summary>
    public abstract class ServerTest : IDisposable
    {
        protected readonly StandInServer.Server server = new StandInServer.Server();

        protected ServerTest()
        {
            server.Start(0);
            StandIn.ServerClient.Port = server.Port;
            StandIn.ServerClient.Reset();
        }

        public virtual void Dispose()
        {
            StandIn.ServerClient.Reset();
            server.Stop();
        }
    }
}
