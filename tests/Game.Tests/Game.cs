// Test helper: starts the game through the start's own host code, on empty PlayerPrefs in a file of its own.
using System.IO;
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
            var commands = new Commands();
            commands.Start(scene);
            return commands;
        }
    }
}
