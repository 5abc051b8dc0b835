using System;
using System.Linq;

namespace Play
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            string game = args.FirstOrDefault(a => !a.StartsWith("--"));
            int seed = 0;
            string platform = null;
            for (int i = 0; i < args.Length - 1; i++)
            {
                if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
                if (args[i] == "--platform") platform = args[i + 1];
            }
            if (game == null || !Host.Games.ContainsKey(game))
            {
                Console.WriteLine("usage: Play GAME [--seed N] [--platform NAME]; GAME is one of " + string.Join(", ", Host.Games.Keys));
                return 2;
            }
            var host = new Host(game, seed, platform);
            string line;
            while ((line = Console.ReadLine()) != null) host.Execute(line);
            return 0;
        }
    }
}
