// The stand-in game server: `dotnet run --project stubs/GameServer -- [PORT]` serves on 127.0.0.1:PORT
// (9933 when left out) until stopped.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 9933;
            if (args.Length > 0 && !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: GameServer [PORT]");
                return 2;
            }
            var server = new Server();
            server.Start(port);
            Console.WriteLine("Game server stand-in listening on 127.0.0.1:" + server.Port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
