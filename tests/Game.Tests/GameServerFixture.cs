using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

// Starts the game-server stand-in (stubs/GameServer) as a process on a free loopback port and keeps
// the lines it prints.
public sealed class GameServerFixture : IDisposable
{
    private readonly Process _server;
    private readonly List<string> _lines = new List<string>();

    public string Url { get; }

    public GameServerFixture()
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "GameServer.dll")) { RedirectStandardOutput = true };
        _server = Process.Start(start);
        Url = _server.StandardOutput.ReadLine();
        Task.Run(() =>
        {
            string line;
            while ((line = _server.StandardOutput.ReadLine()) != null)
                lock (_lines) _lines.Add(line);
        });
    }

    // How many printed lines start with the text, once at least `atLeast` have (or two seconds pass).
    public int Count(string text, int atLeast = 0)
    {
        int count = 0;
        SpinWait.SpinUntil(() => { lock (_lines) count = _lines.Count(l => l.StartsWith(text)); return count >= atLeast; }, 2000);
        return count;
    }

    public static string DownUrl()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return "http://127.0.0.1:" + port;
    }

    public void Dispose()
    {
        _server.Kill();
        _server.Dispose();
    }
}
