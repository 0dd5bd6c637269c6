using System.Linq;
using Garvora.Construct;
using UnityEngine;

namespace Host
{
    // The `construct` start: the construct scene loaded and entered, then the player's commands.
    public static class ConstructStart
    {
        public static ConstructPlay Play;

        public static void Begin(HostConsole console, string[] args)
        {
            Play = ConstructPlay.Start();
            var o = console.Out;
            console.FlushLog();
            o.WriteLine(Play.Entered ? "construct scene entered (loading " + Play.Progress + ")" : "construct scene not entered (see the log above)");
            PrintEvents(console);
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
                int times = a.Length > 1 ? HostConsole.Int(a, 1) : 1;
                for (int i = 0; i < times; i++)
                {
                    var name = Play.Click(a[0]);
                    if (name == null) throw new HostUsageException("no facility or person '" + a[0] + "'");
                    o.WriteLine("clicked " + name);
                    HostEngine.Run(i + 1 < times ? 0.1f : 0.5f);
                }
            });
            console.AddCommand("goto", "goto <person> <x> <y>: send the person walking there (runs until it stops)", a =>
            {
                if (a.Length < 3) throw new HostUsageException("usage: goto <person> <x> <y>");
                if (PersonManager.Instance.GetPerson(a[0]) == null) throw new HostUsageException("no person '" + a[0] + "'");
                var target = new Vector3(HostConsole.Float(a, 1), HostConsole.Float(a, 2), 0f);
                bool arrived = Play.GoTo(a[0], target);
                o.WriteLine(a[0] + (arrived ? " arrived at " : " did not arrive; stands at ")
                            + ConstructPlay.Pos(PersonManager.Instance.GetPerson(a[0]).transform.position));
            });
            console.AddCommand("scene", "scene <name>: SceneSwitcher.SwitchScene (ConstructGame, PuzzleGame)", a =>
            {
                if (a.Length == 0) throw new HostUsageException("usage: scene <name>");
                GameLevelManager.UseForceTestLevel = true;
                GameLevelManager.ForceTestLevel = a.Length > 1 ? HostConsole.Int(a, 1) : 1;
                o.WriteLine(Play.SwitchScene(a[0]) ? "scene " + a[0] : "scene switch to " + a[0] + " did not finish");
            });
            console.AfterCommand = c => PrintEvents(console);
        }

        static void PrintEvents(HostConsole console)
        {
            foreach (var e in Play.Events.Where(e => !e.StartsWith("OnLoadingChanged") || e.EndsWith(" 100"))) console.Out.WriteLine("event: " + e);
            Play.Events.Clear();
        }
    }
}
