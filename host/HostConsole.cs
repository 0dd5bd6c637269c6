/*
 * Runs the host as a line console. Main picks a start by the first command-line argument (splash
 * when none), runs it, then executes each line of standard input as a command. It stops on quit,
 * an application quit request, or end of input. Starts and commands sit in name-keyed tables that
 * other parts fill through AddStart and AddCommand. Execute dispatches a command, turns
 * HostUsageException into a printed message, and then calls the start's AfterCommand hook and
 * prints captured log lines. HostEngine gives each start a fresh engine and steps the loop in
 * fixed steps, and PuzzleMainPeek reads the puzzle instance without creating it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Garvora.Lua;
using UnityEngine;

namespace Host
{
    // The host's console: a start (given on the command line) builds a scene; then each line from standard input
    // is a command. Starts and commands live in tables so that each part of the game adds its own.
    public class HostConsole
    {
        /// <summary>
        /// Receives the words after the command or start name.
        /// </summary>
        public delegate void CommandHandler(string[] args);

        /// <summary>
        /// A table row: the usage line that help and Main print, and the handler.
        /// </summary>
        class Entry
        {
            public string Usage;
            public CommandHandler Run;
        }

        /// <summary>
        /// Starts by name; only Main uses them, once, with the command-line arguments.
        /// </summary>
        readonly Dictionary<string, Entry> _starts = new Dictionary<string, Entry>();
        readonly Dictionary<string, Entry> _commands = new Dictionary<string, Entry>();

        public readonly TextWriter Out;
        public readonly LogCapture Log = new LogCapture();
        /// <summary>
        /// Set by the quit command; Main's loop and Execute's AfterCommand call check it.
        /// </summary>
        public bool Quit;

        // Set by a start: runs the player loop after a command until the scene waits again, and prints what happened.
        public Action<string> AfterCommand;

        /// <summary>
        /// Seeds the four built-in commands and the four starts; a start adds its own commands when
        /// it begins.
        /// </summary>
        public HostConsole(TextWriter output)
        {
            Out = output;
            AddCommand("wait", "wait <seconds>: run the player loop for that long", a => HostEngine.Run(Float(a, 0)));
            AddCommand("lua", "lua <chunk>: run a Lua chunk in the game's LuaEnv", RunLua);
            AddCommand("quit", "quit: leave", a => Quit = true);
            AddCommand("help", "help: the commands", a => PrintHelp());
            AddStart("puzzle", "puzzle [level] [--dump LOCAL|REMOTE|REMOTE_WITH_LOCAL_LOG|BA]: the puzzle scene playing that level (none: the saved level), with the dump tool", a => PuzzleStart.Begin(this, a));
            AddStart("splash", "splash (the default): scene 0, the Athena SDK's init and sign-in, then the login scene", a => SplashStart.Begin(this, a));
            AddStart("construct", "construct: the construct scene, loaded and entered", a => ConstructStart.Begin(this, a));
            AddStart("sample", "sample <name>: a scene holding one of the sample, test or tool scripts, stepped, with what it did", a => SampleStart.Begin(this, a));
        }

        /// <summary>
        /// Registering a name again replaces the earlier entry.
        /// </summary>
        public void AddStart(string name, string usage, CommandHandler begin) => _starts[name] = new Entry { Usage = usage, Run = begin };
        public void AddCommand(string name, string usage, CommandHandler run) => _commands[name] = new Entry { Usage = usage, Run = run };

        /// <summary>
        /// Returns 2 and prints every start's usage when the start name is unknown, and 0 after a
        /// normal end.
        /// </summary>
        public int Main(string[] args, TextReader input)
        {
            var previousError = Console.Error;
            // Error output goes to Log while the host runs and shows up as "log:" lines; the
            // finally block puts the previous writer back even when a start or command throws.
            Console.SetError(Log);
            try
            {
                if (args.Length == 0) args = new[] { "splash" };
                if (!_starts.TryGetValue(args[0], out var start))
                {
                    Out.WriteLine("usage: host <start> [args]");
                    foreach (var s in _starts.Values) Out.WriteLine("  " + s.Usage);
                    return 2;
                }
                // The start receives the remaining command-line arguments.
                start.Run(args[1..]);
                FlushLog();
                Out.Flush();
                string line;
                while (!Quit && !Application.quitRequested && (line = input.ReadLine()) != null)
                {
                    Execute(line);
                    Out.Flush();
                }
                Application.Quit(); // as Unity does on quit: PlayerPrefs written to their file
                return 0;
            }
            finally
            {
                Console.SetError(previousError);
            }
        }

        public void Execute(string line)
        {
            // Splits on whitespace into at most two parts: the command name and the rest of the
            // line.
            var parts = line.Trim().Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # are skipped without an echo.
            if (parts.Length == 0 || parts[0].StartsWith("#")) return;
            Out.WriteLine("> " + line.Trim());
            if (!_commands.TryGetValue(parts[0], out var command))
            {
                Out.WriteLine("unknown command '" + parts[0] + "' (help lists them)");
                return;
            }
            // `lua` gets the rest of the line as one argument, so its spaces survive; other
            // commands get it split into words, for example "gf SetGoldCount 250" gives
            // ["SetGoldCount", "250"].
            string[] args = parts[0] == "lua" ? (parts.Length > 1 ? new[] { parts[1] } : new string[0])
                : parts.Length > 1 ? parts[1].Split((char[])null, StringSplitOptions.RemoveEmptyEntries) : new string[0];
            // Only usage errors are caught here; any other exception leaves Execute and Main.
            try
            {
                command.Run(args);
            }
            catch (HostUsageException e)
            {
                Out.WriteLine(e.Message);
                return;
            }
            // Skipped after quit and after a usage error, so the loop runs on only after a command
            // that went through.
            if (!Quit) AfterCommand?.Invoke(parts[0]);
            FlushLog();
        }

        /// <summary>
        /// Prints each captured log line, indented.
        /// </summary>
        public void FlushLog()
        {
            foreach (var l in Log.Take()) Out.WriteLine("  log: " + l);
        }

        void PrintHelp()
        {
            foreach (var c in _commands.Values) Out.WriteLine("  " + c.Usage);
        }

        /// <summary>
        /// Lua errors are printed rather than thrown, so a bad chunk does not end the console. A
        /// nil result prints as "nil".
        /// </summary>
        public void RunLua(string[] args)
        {
            if (args.Length == 0) throw new HostUsageException("usage: lua <chunk>");
            try
            {
                var results = LuaManager.Instance.DoString(args[0]);
                if (results != null && results.Length > 0)
                    Out.WriteLine("lua: " + string.Join(", ", Array.ConvertAll(results, r => r == null ? "nil" : r.ToString())));
            }
            catch (Exception e)
            {
                Out.WriteLine("lua error: " + e.Message);
            }
        }

        /// <summary>
        /// A missing or unparsable argument becomes a usage error that counts arguments from 1.
        /// </summary>
        public static float Float(string[] args, int i)
        {
            if (args.Length <= i || !float.TryParse(args[i], NumberStyles.Float, CultureInfo.InvariantCulture, out var v))
                throw new HostUsageException("expected a number at argument " + (i + 1));
            return v;
        }

        public static int Int(string[] args, int i)
        {
            if (args.Length <= i || !int.TryParse(args[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out var v))
                throw new HostUsageException("expected a whole number at argument " + (i + 1));
            return v;
        }
    }

    /// <summary>
    /// A message to print for bad input; Execute catches it and the console goes on.
    /// </summary>
    public class HostUsageException : Exception
    {
        public HostUsageException(string message) : base(message) { }
    }

    // The player loop as the host runs it: fixed steps, and a fresh engine for each start.
    public static class HostEngine
    {
        /// <summary>
        /// Clears the puzzle instance, the engine loop and the Lua environment, then removes the
        /// pay re-query event listeners left by an earlier start.
        /// </summary>
        public static void Reset()
        {
            PuzzleMainPeek.Drop();
            EngineLoop.Reset();
            LuaManager.Dispose();
            // a fresh app: no Athena SDK callback of an earlier start listens for pay re-queries
            ((System.Collections.IDictionary)typeof(PelviRio.CitrusEventManager).GetField("_listeners", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(PelviRio.CitrusEventManager.instance)).Remove(typeof(Garvora.Athena.ReQueryPayStatusEvent));
        }

        public static void Run(float seconds) => EngineLoop.Run(seconds);

        // Steps until done() holds or maxSeconds of game time pass; true when done() held.
        public static bool RunUntil(Func<bool> done, float maxSeconds, Action afterStep = null)
        {
            // The time limit becomes a whole number of steps, rounded up; a 0.02 s step would give
            // 250 steps for 5 s. done() is checked before each step and once more at the end.
            int steps = (int)Math.Ceiling(maxSeconds / EngineLoop.StepSeconds);
            for (int i = 0; i < steps; i++)
            {
                if (done()) return true;
                EngineLoop.Step();
                afterStep?.Invoke();
            }
            return done();
        }
    }

    // Looks at the puzzle's shared instance without creating it.
    sealed class PuzzleMainPeek : SimpleSingleton<PuzzleGameMain>
    {
        /// <summary>
        /// The raw shared field, null when no puzzle exists; reading it creates nothing.
        /// </summary>
        public static PuzzleGameMain Current => _instance;

        /// <summary>
        /// Destroys the puzzle instance only when one exists.
        /// </summary>
        public static void Drop()
        {
            if (_instance != null) _instance.Destroy();
        }
    }
}
