// Stand-in for the headset store's server (see StoreServer.cs), run on its own:
//   dotnet run --project stubs/StoreServer [-- <port>]   (default port 8097, as the IVR setting names)
using System;
using System.Threading;

namespace Store
{
    public static class StoreServerProgram
    {
        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8097;
            StoreServer server = new StoreServer();
            Console.WriteLine("store server at " + server.Start(port) + " (Ctrl+C stops it)");
            ManualResetEventSlim stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            stop.Wait();
            server.Stop();
            return 0;
        }
    }
}
