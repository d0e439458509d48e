// Stand-in for the game's cloud server: the console program. Listens on 127.0.0.1, port from the
// first argument (default 8105), until Ctrl+C.
using System;
using System.Threading;

namespace GameCloudServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8105;
			Server server = new Server { Log = Console.WriteLine };
			port = server.Start(port);
			Console.WriteLine("GameCloudServer listening on 127.0.0.1:" + port);
			ManualResetEvent stop = new ManualResetEvent(false);
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
			stop.WaitOne();
			server.Stop();
			return 0;
		}
	}
}
