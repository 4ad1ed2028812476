using System;

namespace Lormero.Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var dataFolder = "./.lormero-data";
            // Stops one short of the end, so a trailing --data without a value is ignored; the
            // last --data given wins.
            for (int i = 0; i < args.Length - 1; i++)
            {
                if (args[i] == "--data")
                {
                    dataFolder = args[i + 1];
                }
            }

            var host = GameHost.Start(dataFolder);
            Console.WriteLine(GameContext.Current != null && GameContext.Current.Initialized
                ? $"started on {GameContext.Current.Id}"
                : "the game did not finish starting");
            host.Run(Console.In);
            return 0;
        }
    }
}
