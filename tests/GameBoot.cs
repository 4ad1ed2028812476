using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Lormero.Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Lormero.Tests
{
    /// <summary>
    /// Boots the game through the host's own start code on a new temporary data folder.
    /// </summary>
    public static class GameBoot
    {
        public static string NewDataFolder() => Path.Combine(Path.GetTempPath(), "lormero-test-" + Guid.NewGuid().ToString("N"));

        public static GameHost Start(string dataFolder = null)
        {
            WaitForSaveWritten(dataFolder);
            PlayerLoop.Reset();
            ResetStatics();
            var host = GameHost.Start(dataFolder ?? NewDataFolder());
            Assert.True(GameContext.Current != null && GameContext.Current.Initialized, "the game did not finish starting");
            return host;
        }

        /// <summary>
        /// Waits until the save write under way in the folder (a flush on pause runs on the thread pool) has ended:
        /// the writer holds the file until then.
        /// </summary>
        public static void WaitForSaveWritten(string dataFolder)
        {
            var file = Path.Combine(dataFolder ?? "", Persistence.GameSaveFileName);
            for (int i = 0; i < 10000 && dataFolder != null && File.Exists(file); i++)
            {
                try
                {
                    using (File.Open(file, FileMode.Open, FileAccess.Read, FileShare.None))
                    {
                        return;
                    }
                }
                catch (IOException)
                {
                    System.Threading.Thread.Sleep(1);
                }
            }
        }

        /// <summary>
        /// Sets the game's statics back to how a new process has them: every static of a type with no static
        /// initializer to its default (lazy singletons holding torn-down objects, Current, static events), those of
        /// ApplicationSession (its one initialized field is read-only), and the settings cache of Persistence.
        /// </summary>
        private static void ResetStatics()
        {
            const BindingFlags Statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            foreach (var type in typeof(GameSession).Assembly.GetTypes().Where(t => (t.TypeInitializer == null || t == typeof(ApplicationSession)) && !t.ContainsGenericParameters))
            {
                foreach (var field in type.GetFields(Statics).Where(f => !f.IsLiteral && !f.IsInitOnly))
                {
                    field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                }
            }
            typeof(Persistence).GetField("SettingsCache", Statics).SetValue(null, null);
        }
    }
}
