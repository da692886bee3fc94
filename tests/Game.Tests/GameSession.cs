using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// Runs the server stand-in on the ports of the server list, and the program (example/) as a
/// user would: typed commands on standard input, a fresh local-data folder, its output back.
/// </summary>
public static class GameSession
{
    private static readonly string Root = FindRoot();
    private static readonly object ServerLock = new object();
    private static readonly System.Collections.Generic.Dictionary<int, Process> Servers = new System.Collections.Generic.Dictionary<int, Process>();

    private static string FindRoot()
    {
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "README.md")))
            dir = Path.GetDirectoryName(dir);
        return dir;
    }

    private static string Built(string project, string dll)
    {
        return Path.Combine(Root, project, "bin", "Debug", "net10.0", dll);
    }

    private static bool Listening(int port)
    {
        try
        {
            using (TcpClient c = new TcpClient())
                return c.ConnectAsync("127.0.0.1", port).Wait(200) && c.Connected;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>Starts a server stand-in on these ports unless one already listens there.</summary>
    public static Process EnsureServer(int tcpPort, int udpPort)
    {
        lock (ServerLock)
        {
            if (Listening(tcpPort))
                return Servers.TryGetValue(tcpPort, out Process running) ? running : null;
            Process p = Process.Start(new ProcessStartInfo("dotnet", "\"" + Built("stubs/GameServer", "GameServer.dll") + "\" " + tcpPort + " " + udpPort)
            {
                RedirectStandardOutput = true,
                UseShellExecute = false
            });
            AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { p.Kill(); } catch (Exception) { } };
            p.StandardOutput.ReadLine();
            Servers[tcpPort] = p;
            return p;
        }
    }

    /// <summary>Pauses (SIGSTOP) or resumes (SIGCONT) a server: it keeps its sockets and state but answers nothing.</summary>
    public static void Signal(Process server, string signal)
    {
        Process.Start("kill", "-" + signal + " " + server.Id).WaitForExit();
    }

    public static string NewDataFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>Runs the program with these commands (one per line) and returns what it printed.</summary>
    public static string Run(string dataFolder, params string[] commands)
    {
        EnsureServer(7701, 7702);
        ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + Built("example", "Example.dll") + "\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false
        };
        info.Environment["GAME_PERSISTENT_DATA_PATH"] = dataFolder;
        using (Process p = Process.Start(info))
        {
            p.StandardInput.WriteLine(string.Join("\n", commands));
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            if (!p.WaitForExit(120000))
                p.Kill();
            return output;
        }
    }
}
