// Stand-in for the game's server: the console start. Usage: GameServer PORT [DATA_FOLDER]
using System;
using System.Threading;

public static class GameServerProgram
{
	public static int Main(string[] args)
	{
		if (args.Length < 1 || !int.TryParse(args[0], out int port))
		{
			Console.Error.WriteLine("usage: GameServer PORT [DATA_FOLDER]");
			return 2;
		}
		var server = new GameServer(args.Length >= 2 ? args[1] : "server-data");
		server.Start(port);
		Console.WriteLine($"game server on http://127.0.0.1:{port}/ (data in {server.folder}); Ctrl+C stops it");
		var stop = new ManualResetEvent(false);
		Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
		stop.WaitOne();
		server.Stop();
		return 0;
	}
}
