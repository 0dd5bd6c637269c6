/*
 * Starts construct mode for the console and then serves the player's commands against it. Begin
 * creates the shared Play, joins GoldenFingerPanel, and prints the buffered log, the queued
 * events, the after-entry steps and the scene state, in that order. It then adds the commands.
 * Every command reads the static Play when it runs, so Play must be set before any of them runs,
 * including when another start calls AddCommands. After each command, AfterCommand prints and
 * clears the events the game sent to Lua.
 */
using System.Linq;
using Garvora.Construct;
using UnityEngine;

namespace Host
{
    // The `construct` start: the construct scene loaded and entered, then the player's commands.
    public static class ConstructStart
    {
        /// <summary>
        /// Shared by all the command lambdas. A new start replaces it, and later commands use the
        /// new one.
        /// </summary>
        public static ConstructPlay Play;

        public static void Begin(HostConsole console, string[] args)
        {
            Play = ConstructPlay.Start();
            GoldenFingerPanel.Join(console);
            var o = console.Out;
            // The log is flushed before events and entry text are printed, so the
            // NullReferenceException that AfterEntry refers to as "the log above" really appears
            // above it.
            console.FlushLog();
            PrintEvents(console);
            AfterEntry(console);
            o.WriteLine(Play.State());
            AddCommands(console);
        }

        // The construct commands, on the running Play (the splash start adds them in the login scene too).
        public static void AddCommands(HostConsole console)
        {
            var o = console.Out;
            console.AddCommand("state", "state: persons, facilities and the current quest", a => o.WriteLine(Play.State()));
            console.AddCommand("click", "click <facility|person> [times]: tap it (the OnClick message NGUI sends), times taps 0.1 s apart", a =>
            {
                if (a.Length == 0) throw new HostUsageException("usage: click <facility|person> [times]");
                // The tap count defaults to 1. For "click Sofa 3", the waits are 0.1 s, 0.1 s and
                // then 0.5 s after the last tap.
                int times = a.Length > 1 ? HostConsole.Int(a, 1) : 1;
                for (int i = 0; i < times; i++)
                {
                    var name = Play.Click(a[0]);
                    // An unknown name stops the loop at the first tap, before anything has been
                    // clicked.
                    if (name == null) throw new HostUsageException("no facility or person '" + a[0] + "'");
                    o.WriteLine("clicked " + name);
                    HostEngine.Run(i + 1 < times ? 0.1f : 0.5f);
                }
            });
            console.AddCommand("goto", "goto <person> <x> <y>: send the person walking there (runs until it stops)", a =>
            {
                if (a.Length < 3) throw new HostUsageException("usage: goto <person> <x> <y>");
                // Checking the person first means the position print below always has a person to
                // read.
                if (PersonManager.Instance.GetPerson(a[0]) == null) throw new HostUsageException("no person '" + a[0] + "'");
                var target = new Vector3(HostConsole.Float(a, 1), HostConsole.Float(a, 2), 0f);
                bool arrived = Play.GoTo(a[0], target);
                o.WriteLine(a[0] + (arrived ? " arrived at " : " did not arrive; stands at ")
                            + ConstructPlay.Pos(PersonManager.Instance.GetPerson(a[0]).transform.position));
            });
            console.AddCommand("scene", "scene <name> [level]: SceneSwitcher.SwitchScene (ConstructGame, PuzzleGame; a level given is played as the forced test level)", a =>
            {
                if (a.Length == 0) throw new HostUsageException("usage: scene <name>");
                // The forced level flags are static and stay set after this command; nothing here
                // clears them.
                if (a.Length > 1)
                {
                    GameLevelManager.UseForceTestLevel = true;
                    GameLevelManager.ForceTestLevel = HostConsole.Int(a, 1);
                }
                bool switched = Play.SwitchScene(a[0]);
                var level = PuzzleMainPeek.Current?.Level?.LevelRawData;
                o.WriteLine(!switched ? "scene switch to " + a[0] + " did not finish"
                    : "scene " + a[0] + (a[0] == PuzzleSceneBuilder.SceneName && level != null ? " (" + level.LevelName + ", " + PuzzleMainPeek.Current.Level.LeftStep + " moves)" : ""));
                // Only a finished switch into ConstructGame repeats the entry output. PuzzleGame,
                // or a switch that did not finish, ends here.
                if (!switched || a[0] != ConstructSceneBuilder.SceneName) return;
                console.FlushLog();
                PrintEvents(console);
                AfterEntry(console);
            });
            console.AddCommand("screenplay", "screenplay <name>: ScreenplayManager.StartScreenplay (runs until it calls back or 60 s pass)", a =>
            {
                if (a.Length == 0) throw new HostUsageException("usage: screenplay <name>");
                var interrupted = Play.PlayScreenplay(a[0]);
                o.WriteLine("screenplay " + a[0] + (interrupted == null ? " did not end" : interrupted.Value ? " ended interrupted" : " ended"));
            });
            // This runs after every command, so events from clicks, walks and screenplays are
            // printed right after that command's output.
            console.AfterCommand = c => PrintEvents(console);
        }

        // Entering stops at the hidden PanelConstruct panel; what the code does after that line is done through the
        // Lua line, printed as typed commands.
        static void AfterEntry(HostConsole console)
        {
            var o = console.Out;
            // Entered is false when loading did not reach 100 in time or the camera did not come
            // to rest.
            if (!Play.Entered)
            {
                o.WriteLine("construct loading stopped at " + Play.Progress + " (see the log above)");
                return;
            }
            o.WriteLine("loading " + Play.Progress + "; the camera moved to the start point; the scene entry stopped at the hidden Lua panel"
                        + " PanelConstruct (OpenLuaPanel answers null: the NullReferenceException in the log above)");
            o.WriteLine("not reached: the actor placement, BGM, the start screenplay, quests' DoEnterScene, the tutorial event;"
                        + " the regions and the main actor come through the lua line:");
            // Each Lua line goes through the console's "lua" command, so it runs exactly as if the
            // player had typed it.
            foreach (var line in ConstructPlay.AfterPanel) console.Execute("lua " + line);
        }

        static void PrintEvents(HostConsole console)
        {
            // Loading progress is printed only at 100: "OnLoadingChanged 40" is dropped,
            // "OnLoadingChanged 100" is shown, and all other events are shown. Clearing afterwards
            // ensures each event is printed once.
            foreach (var e in Play.Events.Where(e => !e.StartsWith("OnLoadingChanged") || e.EndsWith(" 100"))) console.Out.WriteLine("event: " + e);
            Play.Events.Clear();
        }
    }
}
