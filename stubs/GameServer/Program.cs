// Stand-in for the game's server, for running the client without the real one. It listens on
// 127.0.0.1 and keeps everything in memory.
//   dotnet run --project stubs/GameServer -- <tcpPort> <udpPort>
// The TCP port is both the touchdog (look-up) server and the game server: the client's server
// list points at it. A port of 0 takes a free one; the ports in use are printed on start.
using System;
using System.Runtime.InteropServices;
using System.Threading;

public static class Program
{
    public static int Main(string[] args)
    {
        int tcpPort;
        int udpPort;
        if (args.Length != 2 || !TryParsePort(args[0], out tcpPort) || !TryParsePort(args[1], out udpPort))
        {
            Console.Error.WriteLine("usage: GameServer <tcpPort> <udpPort>");
            return 2;
        }

        Server server = new Server("127.0.0.1", tcpPort, udpPort);
        using (ManualResetEvent stop = new ManualResetEvent(false))
        {
            Console.CancelKeyPress += delegate (object sender, ConsoleCancelEventArgs e)
            {
                e.Cancel = true;
                stop.Set();
            };
            using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, delegate (PosixSignalContext context)
            {
                context.Cancel = true;
                stop.Set();
            }))
            {
                server.Start();
                Console.WriteLine("GameServer listening on 127.0.0.1 tcp {0} udp {1}", server.TcpPort, server.UdpPort);
                stop.WaitOne();
            }
        }
        server.Stop();
        Console.WriteLine("GameServer stopped");
        return 0;
    }

    private static bool TryParsePort(string text, out int port)
    {
        return int.TryParse(text, out port) && port >= 0 && port <= 65535;
    }
}
