// Stand-in of the game's leaderboard web server: dotnet run --project stubs/LeaderboardServer -- [PORT]
using System;
using System.Threading;

static class Program
{
	static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
		LeaderboardServer server = new LeaderboardServer(port);
		server.Start();
		Console.WriteLine("Leaderboard server listening on " + server.Url);
		ManualResetEvent quit = new ManualResetEvent(false);
		Console.CancelKeyPress += (s, e) =>
		{
			e.Cancel = true;
			quit.Set();
		};
		quit.WaitOne();
		server.Stop();
	}
}
