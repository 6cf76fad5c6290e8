// Stand-in for the game's server and the PlayFab sign-in service: the console entry point.
// Usage: GameServer [port] [--maintenance ["text"]]
//   port           loopback port to listen on (default 8090; 0 picks a free one, printed at start)
//   --maintenance  server_open answers that the server is under maintenance, with the given text
namespace GameServer;

static class Program
{
	static int Main(string[] args)
	{
		int port = 8090;
		bool maintenance = false;
		string text = Server.DefaultMaintenanceText;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--maintenance")
			{
				maintenance = true;
				if (i + 1 < args.Length && !args[i + 1].StartsWith("--"))
					text = args[++i];
			}
			else if (int.TryParse(args[i], out int p))
				port = p;
			else
			{
				Console.Error.WriteLine("usage: GameServer [port] [--maintenance [\"text\"]]");
				return 2;
			}
		}

		using var server = new Server(port, maintenance, text) { Log = Console.Out };
		server.Start();
		Console.WriteLine("GameServer listening on " + server.BaseUrl + (maintenance ? " (maintenance)" : ""));

		var done = new ManualResetEventSlim();
		Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
		AppDomain.CurrentDomain.ProcessExit += (s, e) => done.Set();
		done.Wait();
		return 0;
	}
}
