/*
 * Tests the puzzle dumpers. The local dumper writes each played swap to a file that DumpFileParser
 * reads back, and the remote dumper exchanges moves with a separate dump-server process.
 * DumpServerFixture starts that process, collects its printed lines on a background task, and
 * makes PuzzleDumperConfig read a TestConfig.csv that points at the server's port. The tests
 * record the swaps actually played through GameClickGarvoraEvent and compare them with what the
 * file or the server reports.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Host;
using PelviRio;
using UnityEngine;
using Xunit;

// Starts the dump-server stand-in (stubs/DumpServer) on a free loopback port, keeps what it prints, and points
// the game's TestConfig.csv (read once, from <game root>/TestConfig.csv) at it.
public sealed class DumpServerFixture : IDisposable
{
    readonly Process _server;
    readonly List<string> _lines = new List<string>();

    public DumpServerFixture()
    {
        _server = Process.Start(new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "DumpServer.dll")) { RedirectStandardOutput = true });
        // The port is taken from after the colon in the first printed line; the task below
        // collects every later line.
        int port = int.Parse(_server.StandardOutput.ReadLine().Split(':')[1]);
        Task.Run(() =>
        {
            string line;
            while ((line = _server.StandardOutput.ReadLine()) != null)
                lock (_lines) _lines.Add(line);
        });
        // GAME_ROOT names the temporary folder only while PuzzleDumperConfig's static constructor
        // is forced to run, and then it is put back.
        string root = Directory.CreateTempSubdirectory("dump-config").FullName, was = Environment.GetEnvironmentVariable("GAME_ROOT");
        File.WriteAllText(Path.Combine(root, "TestConfig.csv"), "name,type,value\n-,-,-\nServerAddress,string,127.0.0.1\nServerPort,int," + port + "\n");
        Environment.SetEnvironmentVariable("GAME_ROOT", root);
        RuntimeHelpers.RunClassConstructor(typeof(PuzzleDumperConfig).TypeHandle);
        Environment.SetEnvironmentVariable("GAME_ROOT", was);
    }

    public List<string> Lines
    {
        // Returns a copy taken under the lock, because the reader task keeps appending.
        get { lock (_lines) return new List<string>(_lines); }
    }

    public void Dispose()
    {
        HostEngine.Reset(); // a remote dumper left in the scene closes its connection before the server goes
        _server.Kill();
        _server.Dispose();
    }
}

[Collection("Engine")]
public class PuzzleDumperTests : IClassFixture<DumpServerFixture>
{
    readonly DumpServerFixture _server;

    public PuzzleDumperTests(DumpServerFixture server) => _server = server;

    static PuzzlePlay Start(int level, DumpType dump)
    {
        return PuzzlePlay.Start(level, 1, dump: dump);
    }

    // Runs the player loop in real time (the server answers from another process) until done() holds.
    static bool RunUntil(Func<bool> done, int seconds = 60)
    {
        // Stops after a number of wall-clock seconds rather than frames, and sleeps a millisecond
        // on each step so the other process can answer.
        var clock = Stopwatch.StartNew();
        while (!done())
        {
            if (clock.Elapsed.TotalSeconds > seconds) return false;
            EngineLoop.Step();
            Thread.Sleep(1);
        }
        return true;
    }

    static List<FastVector2Int> Played(Action play)
    {
        var swaps = new List<FastVector2Int>();
        // Each click event becomes one (from, to) pair of block indices; the listener is removed
        // in finally so it does not outlive this test.
        CitrusEventManager.EventDelegate<GameClickGarvoraEvent> record = e => swaps.Add(new FastVector2Int(e.switchFrom, e.switchTo));
        CitrusEventManager.instance.AddListener(record);
        try { play(); }
        finally { CitrusEventManager.instance.RemoveListener(record); }
        return swaps;
    }

    [Fact]
    public void ALevelPlayedWithTheLocalDumperReadsBackIntoTheSameSwaps()
    {
        string folder = Path.Combine(Application.persistentDataPath, PuzzleLocalDumper.DUMP_FOLDER);
        // The folder is cleared first, so dump file 0 is this run's.
        if (Directory.Exists(folder)) Directory.Delete(folder, true);
        var play = Start(2, DumpType.LOCAL);

        var swaps = Played(() =>
        {
            play.Swap(3, 1, 3, 2); // no match: not a move
            play.Settle();
            play.Swap(2, 1, 2, 2); // wins
            play.Settle();
        });

        // Only the matching swap raised the event, so exactly one pair is expected and the dump
        // file must hold the same pair.
        Assert.Equal(new[] { new FastVector2Int(play.Block(2, 1).Index, play.Block(2, 2).Index) }, swaps);
        Assert.Equal(swaps, DumpFileParser.ParseGarvoraLog(PuzzleLocalDumper.GetDumpFilePath(0)));
    }

    [Fact]
    public void ADumpOfALevelLeftUnfinishedReadsBackWithoutItsEnd()
    {
        string folder = Path.Combine(Application.persistentDataPath, PuzzleLocalDumper.DUMP_FOLDER);
        if (Directory.Exists(folder)) Directory.Delete(folder, true);
        var play = Start(1, DumpType.LOCAL);
        // Uses whatever switch the board offers, so the test does not depend on the layout.
        var move = PotentialPopGroup.GetPotentialSwitch(play.Board);
        var swaps = Played(() =>
        {
            play.Swap(move.MatchPositionFrom.x, move.MatchPositionFrom.y, move.MatchPositionTo.x, move.MatchPositionTo.y);
            play.Settle();
        });
        HostEngine.Reset(); // the level is left with moves to go

        Assert.Single(swaps);

        Assert.Equal(swaps, DumpFileParser.ParseGarvoraLog(PuzzleLocalDumper.GetDumpFilePath(0)));
    }

    // Level 3 has one move and is lost; the server's RESET_GAME starts it again.
    [Fact]
    public void WithTheRemoteDumperTheGamePlaysTheServersMovesUntilTheLevelEndsAndStartsAgain()
    {
        // Lines printed before this test are skipped, and Said drops the first word of each line.
        int seen = _server.Lines.Count;
        List<string> Said() => _server.Lines.Skip(seen).Select(l => l.Substring(l.IndexOf(' ') + 1)).ToList();
        var play = Start(3, DumpType.REMOTE);

        // Waits until the server has announced the level's start twice, once for the first play
        // and once for the restart after the loss.
        var swaps = Played(() => Assert.True(RunUntil(() => Said().Count(l => l.StartsWith("start level Level3")) == 2)));

        var said = Said();
        int end = said.IndexOf("GameFail");
        // Only moves sent before GameFail count; a line such as "sent UserInput 23 30" splits into
        // from 23 and to 30 at words 2 and 3.
        var sent = said.Take(end).Where(l => l.StartsWith("sent UserInput")).Select(l => l.Split(' '))
            .Select(p => new FastVector2Int(int.Parse(p[2]), int.Parse(p[3]))).ToList();
        Assert.Single(sent);
        Assert.Equal(sent, swaps.Take(1));
        Assert.Equal("sent ResetGame", said[end + 1]);
        Assert.Equal(1, play.MovesLeft); // the level started again
    }

    [Fact]
    public void ParseMTKLReadsTheMovesOfALog()
    {
        // The noise line is skipped, and each step yields its switch_from and switch_to in order.
        string log = "step 1 {switch_from:23 switch_to:30 }\nnoise\nstep 2 {switch_from:7 switch_to:8 }\n";

        Assert.Equal(new[] { new FastVector2Int(23, 30), new FastVector2Int(7, 8) }, DumpFileParser.ParseMTKL(log));
    }

    [Fact]
    public void TheClientStopsCleanlyWhenTheSceneGoes()
    {
        int seen = _server.Lines.Count;
        Start(2, DumpType.REMOTE);
        Assert.True(RunUntil(() => _server.Lines.Skip(seen).Any(l => l.Contains("start level Level2")), 10));
        // The first word of the connected line names the connection, so the test can wait for its
        // closed line.
        string connection = _server.Lines.Skip(seen).First(l => l.EndsWith("connected")).Split(' ')[0];

        var log = new StringWriter();
        var stderr = Console.Error;
        Console.SetError(log);
        try { HostEngine.Reset(); }
        finally { Console.SetError(stderr); }

        Assert.DoesNotContain("Exception", log.ToString());
        Assert.True(SpinWait.SpinUntil(() => _server.Lines.Contains(connection + " closed"), 2000));
    }
}
