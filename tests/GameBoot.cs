using System;
using System.IO;
using Lormero.Host;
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
            var host = GameHost.Start(dataFolder ?? NewDataFolder());
            Assert.True(GameContext.Current != null && GameContext.Current.Initialized, "the game did not finish starting");
            return host;
        }
    }
}
