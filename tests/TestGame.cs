using System;
using System.IO;
using System.Reflection;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Boots the game the way the host does, in a fresh data folder, and drives it with host commands.
    /// </summary>
    public static class TestGame
    {
        public static string dataDir { get; private set; }

        public static void Boot(string dir = null, int passedMinutes = 0)
        {
            Engine.Reset();
            foreach (Type type in typeof(GameMgr).Assembly.GetTypes())
            {
                Type baseType = type.BaseType;
                if (baseType != null && baseType.IsGenericType && baseType.GetGenericTypeDefinition() == typeof(TSingleton<>))
                {
                    baseType.GetField("s_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                }
            }
            GameMgr.s_HasShowRatePanel = false;

            dataDir = dir ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            if (passedMinutes > 0)
            {
                Engine.SetDataPath(dataDir);
                long then = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - passedMinutes * 60000L;
                PlayerPrefs.SetString("m_last_playsda", then.ToString());
            }
            Capture(() =>
            {
                Player.Program.Boot(dataDir);
                Player.Program.Wait(1);
            });
        }

        /// <summary>
        /// Runs host commands and returns what they printed; a button, toggle or field that a
        /// command names and that is missing or grey fails the test.
        /// </summary>
        public static string Run(params string[] lines)
        {
            string output = Capture(() =>
            {
                foreach (string line in lines)
                {
                    Player.Program.Run(line);
                }
            });
            Assert.DoesNotContain("not found: ", output);
            Assert.DoesNotContain("no button to click: ", output);
            return output;
        }

        /// <summary>
        /// Runs frames and returns what they printed; an exception the engine logged fails the test.
        /// </summary>
        private static string Capture(Action frames)
        {
            TextWriter old = Console.Out;
            TextWriter oldError = Console.Error;
            StringWriter output = new StringWriter();
            StringWriter errors = new StringWriter();
            Console.SetOut(output);
            Console.SetError(errors);
            try
            {
                frames();
            }
            finally
            {
                Console.SetOut(old);
                Console.SetError(oldError);
            }
            Assert.DoesNotContain("Exception", errors.ToString());
            return output.ToString();
        }

        public static string Screen()
        {
            return Run("screen");
        }

        public static BigInteger coins
        {
            get { return PlayerInfoMgr.GetDiamondCount(); }
        }
    }
}
