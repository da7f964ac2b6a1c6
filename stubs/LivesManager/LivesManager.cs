// Stand-in for ExaGames' Lives Manager: the player's lives, one back each refill period up to the maximum, and timed unlimited lives, kept in PlayerPrefs; slots and periods from the game's LMConfig.
// The lives are the game's Lives balance (the key StoreManager credits bought and ad lives to), so those lives count here.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace ExaGames.Common
{
    public class LivesManager : MonoBehaviour
    {
        const string LivesKey = "com.outlinegames.unibill.currencies.Lives.balance", RecoveryKey = "LivesManager.RecoveryStart", UnlimitedKey = "LivesManager.UnlimitedUntil";
        static readonly DateTime processStart = DateTime.UtcNow;
        static Type config;

        public static LivesManager Instance { get; private set; }

        // LMConfig (src/LMConfig.cs) is in the game's assembly, which this one cannot reference: it is read by name.
        static int Config(string name, int fallback)
        {
            config = config ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType("LMConfig")).FirstOrDefault(t => t != null);
            return config?.GetField(name)?.GetValue(null) is int v ? v : fallback;
        }

        // The wall clock at the process's start plus the simulated time since, so that waiting in the game refills lives.
        static DateTime Now => processStart.AddSeconds(Time.realtimeSinceStartup);

        static DateTime ReadTime(string key) =>
            long.TryParse(PlayerPrefs.GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out var ticks) ? new DateTime(ticks, DateTimeKind.Utc) : Now;
        static void WriteTime(string key, DateTime time) => PlayerPrefs.SetString(key, time.Ticks.ToString(CultureInfo.InvariantCulture));

        public int MaxLives => Config("BASIC_LIFE_SLOTS", 9);

        public int Lives
        {
            get
            {
                int lives = PlayerPrefs.GetInt(LivesKey, MaxLives);
                if (lives >= MaxLives) { PlayerPrefs.DeleteKey(RecoveryKey); return MaxLives; } // raised to full elsewhere: no refill runs
                var start = ReadTime(RecoveryKey);
                if (start > Now) start = Now;
                int period = Config("REFILL_LIFE_SECONDS", 600), back = (int)((Now - start).TotalSeconds / period);
                if (back > 0 || !PlayerPrefs.HasKey(RecoveryKey)) SetLives(lives + back, start.AddSeconds((double)back * period));
                return Math.Min(MaxLives, lives + back);
            }
        }

        // Below the maximum the refill clock runs from recoveryStart (from now if it was not running); at the maximum it stops.
        void SetLives(int lives, DateTime? recoveryStart = null)
        {
            lives = Math.Clamp(lives, 0, MaxLives);
            if (lives >= MaxLives) PlayerPrefs.DeleteKey(RecoveryKey);
            else if (recoveryStart != null) WriteTime(RecoveryKey, recoveryStart.Value);
            else if (!PlayerPrefs.HasKey(RecoveryKey)) WriteTime(RecoveryKey, Now);
            PlayerPrefs.SetInt(LivesKey, lives);
        }

        bool Unlimited => PlayerPrefs.HasKey(UnlimitedKey) && Now < ReadTime(UnlimitedKey);

        void Awake() => Instance = this;

        // While unlimited lives last, a play costs nothing.
        public bool ConsumeLife()
        {
            if (Unlimited) return true;
            int lives = Lives;
            if (lives <= 0) return false;
            SetLives(lives - 1);
            return true;
        }

        public void GiveOneLife() => SetLives(Lives + 1);
        public void GiveXLife(int amount) => SetLives(Lives + amount);
        public void FillLives() => SetLives(MaxLives);
        public void refillAllLives() => FillLives();

        public void getUnlimitedLives()
        {
            FillLives();
            WriteTime(UnlimitedKey, Now.AddSeconds(Config("UNLIMITED_LIVES_SECONDS", 2 * 60 * 60)));
        }
    }
}
