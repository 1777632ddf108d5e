// Stand-in for the app's backend (the server behind Constants.GetBelteTecDomain()): the command-line
// entry. `dotnet run --project stubs/Backend [-- <port>]` (default 8650, the port the app's
// settings Resources/BackendSettings.json name) serves until Ctrl+C.
using System;
using System.Threading;

namespace Backend
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8650;
            BackendServer server = new BackendServer();
            string url = server.Start(port);
            Console.WriteLine("backend listening on " + url + " (Ctrl+C stops it)");
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
