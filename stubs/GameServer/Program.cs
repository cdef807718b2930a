// Stand-in for the game's server: the console program around GameServer.Stand (it holds no game rules).
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        // Usage: GameServer [port] [--guest-name NAME] [--guide N] [--map-progress N] [--facebook] [--ads] [--champion-type N]; the port defaults to GAME_SERVER_PORT,
        // then 9000 (NetSingletonInit.Port). --guide 30 --map-progress 2: the login data of a player past the guide (all menus open).
        // --facebook: the platform signs in with Facebook (the server screen shows the Facebook buttons); --ads: the main menu shows ads.
        // --champion-type N: the championship's type (1: one player queues alone; 2-4, 2 if not given: teams of that size).
        // The game server listens on port + 1. Stops on a "quit" line or Ctrl+C. Other lines: what the game server learns in
        // battles (Rows.Rewards.cs, Rows.Teams.cs): "treasure-found [USERID] MAPTYPE", "entrust-count [USERID] COUNT",
        // "pvp-win [USERID] TEAM" (no id: the players on line).
        public static int Main(string[] args)
        {
            int port = 9000;
            string env = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
            if (!string.IsNullOrEmpty(env))
            {
                port = int.Parse(env);
            }
            Stand stand = new Stand();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--guest-name" && i + 1 < args.Length)
                {
                    stand.GuestName = args[++i];
                }
                else if (args[i] == "--guide" && i + 1 < args.Length)
                {
                    stand.FinishGuide = int.Parse(args[++i]);
                }
                else if (args[i] == "--map-progress" && i + 1 < args.Length)
                {
                    stand.MapProgress = int.Parse(args[++i]);
                }
                else if (args[i] == "--facebook")
                {
                    stand.UsesFacebook = true;
                }
                else if (args[i] == "--ads")
                {
                    stand.ShowsAds = true;
                }
                else if (args[i] == "--champion-type" && i + 1 < args.Length)
                {
                    stand.ChampionType = int.Parse(args[++i]);
                }
                else
                {
                    port = int.Parse(args[i]);
                }
            }
            stand.Start(port);
            ManualResetEvent quit = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
            new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null)
                {
                    if (line.Trim() == "quit")
                    {
                        quit.Set();
                    }
                    else if (!stand.RewardsCommand(line.Trim()))
                    {
                        stand.TeamsCommand(line.Trim());
                    }
                }
            }) { IsBackground = true }.Start();
            quit.WaitOne();
            stand.Stop();
            return 0;
        }
    }
}
