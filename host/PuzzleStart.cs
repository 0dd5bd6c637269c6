/*
 * Starts a puzzle level from the command's arguments, prints its opening state, and registers the
 * console commands that play it. The started PuzzlePlay sits in the static Play field, which every
 * command, Act, Report and PrintBoard read, so Begin must run before any of them. Each playing
 * command goes through Act. Act snapshots the nodes, moves left, targets and state, runs the
 * input, settles the board and hands the snapshot to Report, which prints only what changed.
 * AfterCommand then reprints the board after every command, and PrintSounds shows only the sound
 * events posted since its previous call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Host
{
    // The `puzzle <level>` start: the puzzle scene, the board printed, and the player's commands.
    public static class PuzzleStart
    {
        /// <summary>
        /// Null until Begin assigns it; PrintBoard returns early on null, so it can be called
        /// before a level exists.
        /// </summary>
        public static PuzzlePlay Play;

        /// <summary>
        /// Parses the level, an optional --dump type and an optional leading Lua chunk, then starts
        /// the level. If the level started, it prints the player, sounds and board and registers
        /// the commands. If it did not start, only the log and a failure line are printed and no
        /// command is added.
        /// </summary>
        public static void Begin(HostConsole console, string[] args)
        {
            int dumpAt = Array.IndexOf(args, "--dump");
            // The level is args[0] unless there are no arguments or --dump comes first, in which
            // case it is 0; e.g. "5 --dump x" gives level 5 and "--dump x" gives level 0.
            int level = args.Length == 0 || dumpAt == 0 ? 0 : HostConsole.Int(args, 0);
            DumpType? dump = null;
            if (dumpAt >= 0)
            {
                // The value after --dump is matched against the DumpType names ignoring case; a
                // missing value or an unknown name throws a usage error listing every name.
                if (dumpAt + 1 >= args.Length || !Enum.TryParse(args[dumpAt + 1], true, out DumpType type))
                    throw new HostUsageException("--dump takes one of " + string.Join("|", Enum.GetNames(typeof(DumpType))));
                dump = type;
            }
            // `puzzle <level> lua <chunk>`: the chunk runs before the scene loads, as the pre-level panel's script
            // would (e.g. the boosts it sets in PuzzleBoostManager.sBoost, read when the level reaches Prepare)
            Play = PuzzlePlay.Start(level, null, args.Length > 2 && args[1] == "lua" ? () => console.RunLua(new[] { string.Join(" ", args[2..]) }) : null, dump);
            GoldenFingerPanel.Join(console);
            var o = console.Out;
            // The log is flushed first so the reason the level failed appears above the failure
            // line.
            if (!Play.Started)
            {
                console.FlushLog();
                o.WriteLine("level " + level + " did not start (see the log above)");
                return;
            }
            if (ServerSession.On) o.WriteLine("server " + Environment.GetEnvironmentVariable("GAME_SERVER_URL") + ": player " + Garvora.Construct.UserInfoManager.Instance.Info.UDID);
            // The level printed is the game's CurrentLevel, not the parsed argument.
            o.WriteLine("level " + GameLevelManager.CurrentLevel + ": " + Play.Board.Width + "x" + Play.Board.Height);
            console.FlushLog();
            PrintPlayer(o);
            PrintSounds(console);
            PrintBoard(console);

            // All four coordinates also go to Act as its args, so both cells are checked before
            // the drag and Act takes its swap branch, which reports whether the node moved.
            console.AddCommand("swap", "swap x1 y1 x2 y2: drag the node at (x1,y1) onto (x2,y2)", a =>
                Act(console, () => Play.Swap(HostConsole.Int(a, 0), HostConsole.Int(a, 1), HostConsole.Int(a, 2), HostConsole.Int(a, 3)),
                    a, true));
            // Two arguments make Act check the one cell and take its plain branch: input, settle,
            // report.
            console.AddCommand("tap", "tap x y: touch the cell (twice on an item pops it)", a =>
                Act(console, () => Play.Tap(HostConsole.Int(a, 0), HostConsole.Int(a, 1)), a, false));
            // The HUD's power buttons (Lua, absent) call OnPowerClick; they offer a hammer only to a player who has one.
            console.AddCommand("power", "power <n>: pick power n (1 hammer, 2 super hammer), then tap x y to use it", a =>
            {
                int type = HostConsole.Int(a, 0);
                // Checked before Act, so with no hammer nothing runs and the board and counts stay
                // as they were.
                if (!Garvora.Construct.UserInfoManager.Instance.HasHammer())
                    throw new HostUsageException("no hammers left (the shop would open)");
                // Act gets no args, so no cell is checked and the plain branch runs; the chosen
                // power is used by a later tap.
                Act(console, () => RuntimeSingleton<LevelInspectorManager>.Instance.OnPowerClick(type), new string[0], false);
            });
            // Does nothing itself; the AfterCommand hook prints the board after it, as after every
            // command.
            console.AddCommand("board", "board: print the board again", a => { });
            console.AddCommand("wait", "wait <seconds>: run the player loop for that long", a =>
                Act(console, () => HostEngine.Run(HostConsole.Float(a, 0)), new string[0], false));
            // A Lua chunk may act on the game (as a panel's script would): run on until the board waits again.
            console.AddCommand("lua", "lua <chunk>: run a Lua chunk in the game's LuaEnv, then run until idle", a =>
                Act(console, () => console.RunLua(a), new string[0], false));
            // Runs after every command, so each command's output ends with the current board.
            console.AfterCommand = c => PrintBoard(console);
        }

        /// <summary>
        /// When the level has not started, the input just runs and nothing is reported. Otherwise
        /// every cell named in the first four arguments must be a board cell; this is checked
        /// before the input, so a bad cell throws with the game untouched. Four arguments take the
        /// swap branch, and anything else just runs and settles. OnFrame is cleared in both
        /// branches before Report compares the result with the snapshots taken here.
        /// </summary>
        static void Act(HostConsole console, Action input, string[] args, bool isSwap)
        {
            var o = console.Out;
            if (!Play.Started) { input(); return; }
            var before = Play.Nodes();
            int moves = Play.MovesLeft;
            var targets = Play.TargetsLeft.ToDictionary(t => t.Type, t => t.Count);
            var state = Play.State;
            // two items swapped become one merged item for a moment (the combo) before it pops
            var combos = new List<NodeType>();
            // Each frame, any node whose type's value is at least Merged_HV1 is recorded once, so
            // this relies on the merged types coming last in NodeType. A combo that lasts even one
            // frame is caught, though it has popped by the time Settle returns.
            Play.OnFrame = () => { if (Play.Started) foreach (var n in Play.Nodes().Keys) if (n.Type >= NodeType.Merged_HV1 && !combos.Contains(n.Type)) combos.Add(n.Type); };
            // Coordinates are read in pairs, (0,1) then (2,3), so a swap checks both cells and a
            // tap checks its one cell.
            for (int i = 0; i < args.Length && i < 4; i += 2)
            {
                int x = HostConsole.Int(args, i), y = HostConsole.Int(args, i + 1);
                if (Play.Block(x, y) == null || !Play.Block(x, y).IsSceneBlock())
                    throw new HostUsageException("(" + x + "," + y + ") is not a cell of the board");
            }
            if (args.Length == 4)
            {
                int x1 = HostConsole.Int(args, 0), y1 = HostConsole.Int(args, 1), x2 = HostConsole.Int(args, 2), y2 = HostConsole.Int(args, 3);
                var a = Play.Node(x1, y1);
                bool swapped = false;
                // The destination cell's scene transform; each frame its position is compared with
                // the dragged node's.
                var target = Play.Block(x2, y2).SceneBlock.transform;
                // what the screen shows: the node reaching the other cell (a swap that does not match is undone in the same frame)
                var seeCombos = Play.OnFrame;
                // Keeps the combo collector running, then marks the swap as seen once the dragged
                // node comes within 20 units of the target cell, so a swap the game undoes still
                // counts as made.
                Play.OnFrame = () => { seeCombos(); swapped |= a?.SceneNode != null && (a.SceneNode.transform.position - target.position).magnitude < 20f; };
                // two items meet half way (or one flies onto the other) and merge: the game raises the swap it pops
                PelviRio.CitrusEventManager.EventDelegate<GameClickGarvoraEvent> popped = e => swapped = true;
                PelviRio.CitrusEventManager.instance.AddListener(popped);
                input();
                Play.Settle();
                PelviRio.CitrusEventManager.instance.RemoveListener(popped);
                Play.OnFrame = null;
                // A swap came back when no move was spent and every node from before still exists;
                // e.g. 20 moves before and after with nothing popped prints "swapped, and back: no
                // match".
                bool back = Play.MovesLeft == moves && before.Keys.All(Play.Nodes().ContainsKey);
                // Neighbours are exactly one cell apart in Manhattan distance, so (2,3) to (3,4),
                // at distance 2, are not. The test runs after the input, so the game still
                // received that drag.
                if (Math.Abs(x1 - x2) + Math.Abs(y1 - y2) != 1)
                    o.WriteLine("not swapped: the cells are not neighbours (the game selected (" + x2 + "," + y2 + "))");
                else if (!swapped) o.WriteLine("not swapped");
                else o.WriteLine(back ? "swapped, and back: no match" : "swapped");
            }
            else
            {
                input();
                Play.Settle();
            }
            Play.OnFrame = null;
            if (combos.Count > 0) o.WriteLine("combo: " + string.Join(", ", combos));
            Report(console, before, moves, targets, state);
            PrintSounds(console);
        }

        // The sound events the game posted to the (stand-in) sound engine since the last print.
        static int _soundsPrinted;

        /// <summary>
        /// _soundsPrinted counts how many of the posted events were already shown. If the list is
        /// now shorter than that count, it was cleared, so counting restarts at 0. New events are
        /// grouped by name, with a null name shown as "(none)", and a repeated name gets its count;
        /// e.g. three of one event print as "name x3".
        /// </summary>
        static void PrintSounds(HostConsole console)
        {
            var posted = AkSoundEngine.PostedEvents;
            if (posted.Count < _soundsPrinted) _soundsPrinted = 0;
            if (posted.Count > _soundsPrinted)
                console.Out.WriteLine("sounds: " + string.Join(", ", posted.Skip(_soundsPrinted).GroupBy(e => e.eventName ?? "(none)")
                    .Select(g => g.Key + (g.Count() > 1 ? " x" + g.Count() : ""))));
            _soundsPrinted = posted.Count;
        }

        /// <summary>
        /// Nodes in the snapshot but not in the current set have popped, and nodes only in the
        /// current set are new. Popped nodes are grouped by NodeCode and printed as a count
        /// followed by the code. A target is reported only if its type was in the snapshot and its
        /// count changed. A state change to Ending or beyond also says win or lose, and reaching
        /// GameOver prints the player's save again.
        /// </summary>
        static void Report(HostConsole console, Dictionary<PuzzleNodeInstance, FastVector2Int> before, int moves,
            Dictionary<GameTargetType, int> targets, GameState state)
        {
            var o = console.Out;
            var after = Play.Nodes();
            var popped = before.Keys.Where(n => !after.ContainsKey(n)).ToList();
            int added = after.Keys.Count(n => !before.ContainsKey(n));
            if (popped.Count > 0)
                o.WriteLine("popped " + popped.Count + ": " + string.Join(" ", popped.GroupBy(PuzzlePlay.NodeCode).Select(g => g.Count() + g.Key)));
            if (added > 0) o.WriteLine("new nodes came in: " + added);
            if (Play.MovesLeft != moves) o.WriteLine("moves: " + moves + " -> " + Play.MovesLeft);
            foreach (var t in Play.TargetsLeft)
                if (targets.TryGetValue(t.Type, out var was) && was != t.Count) o.WriteLine("target " + t.Type + ": " + was + " -> " + t.Count);
            if (Play.State != state) o.WriteLine("state: " + state + " -> " + Play.State + (Play.State >= GameState.Ending ? (Play.Won ? " (win)" : " (lose)") : ""));
            if (Play.State != state && Play.State == GameState.GameOver) PrintPlayer(o);
        }

        // The player's save as UserInfoManager holds it.
        static void PrintPlayer(System.IO.TextWriter o)
        {
            // Reads the UserInfoManager singleton at the time of the call, so the values reflect
            // the moment it is printed.
            var user = Garvora.Construct.UserInfoManager.Instance;
            o.WriteLine("player: level " + user.Info.Level + ", gold " + user.Gold + ", stars " + user.Star + ", lives " + user.GetLifeCount()
                        + ", hammers " + user.HammerCount + ", music volume " + user.Setting.MusicVolume);
        }

        /// <summary>
        /// Returns early before a level exists. Rows are printed from the top row down, each
        /// labelled with its y, under a header of column digits (x mod 10). Play.Rows() is consumed
        /// in order only for rows in the scene, so it must list just those rows, top first. Extra
        /// lines appear only when they apply: the board's index when there are several boards, the
        /// active rectangle, cell states, blockers, the hint, and a note when a won level sits in
        /// Ending.
        /// </summary>
        public static void PrintBoard(HostConsole console)
        {
            var o = console.Out;
            if (Play == null || !Play.Started) return;
            var rows = Play.Rows();
            o.WriteLine("    " + string.Join("", Enumerable.Range(0, Play.Board.Width).Select(x => (x % 10).ToString())));
            int row = 0;
            for (int y = Play.Board.Height - 1; y >= 0; y--)
                if (Play.RowInScene(y)) o.WriteLine(y.ToString().PadLeft(3) + " " + rows[row++]);
            var boards = PuzzleGameMain.PuzzleScene.Boards;
            if (boards.Length > 1) o.WriteLine("board " + (Array.IndexOf(boards, Play.Board) + 1) + " of " + boards.Length);
            var rect = Play.Board.ActiveRect;
            // The printed range subtracts 1 from xMax and yMax, treating them as one past the
            // last; e.g. yMin 0 and yMax 9 print rows 0-8.
            if (Play.Board.GetPositions().Count > 1) o.WriteLine("in play (this sub-level): rows " + rect.yMin + "-" + (rect.yMax - 1) + ", columns " + rect.xMin + "-" + (rect.xMax - 1));
            var states = Play.States();
            if (states.Length > 0) o.WriteLine("on cells: " + string.Join(", ", states));
            // Blockers are nodes whose code starts with a lower-case letter. The sort key -y*100+x
            // puts the top row first, and runs left to right within a row while x stays below 100:
            // (3,5) gives -497 and comes before (1,4) at -399. A DiscolorBall shows its Value
            // instead of hit points.
            var blockers = Play.Nodes().Where(n => char.IsLower(PuzzlePlay.NodeCode(n.Key)[0])).OrderBy(n => -n.Value.y * 100 + n.Value.x)
                .Select(n => PuzzlePlay.NodeCode(n.Key) + " " + (n.Key.Type == NodeType.DiscolorBall ? n.Key.Value.ToString() : n.Key.HitPoint.ToString()) + " at (" + n.Value.x + "," + n.Value.y + ")").ToList();
            if (blockers.Count > 0) o.WriteLine("blockers (hit points, colour): " + string.Join(", ", blockers));
            var hinted = Play.Hinted();
            if (hinted.Count > 0) o.WriteLine("hint: the nodes at " + string.Join(" ", hinted.Select(c => "(" + c.x + "," + c.y + ")")) + " wobble");
            // Here win or lose is added only at GameOver, while Report adds it from Ending on;
            // "your move" marks that the game waits for input.
            o.WriteLine("moves left " + Play.MovesLeft + ", targets left: "
                        + string.Join(", ", Play.TargetsLeft.Select(t => t.Type + " " + t.Count)) + "; state " + Play.State
                        + (Play.State == GameState.GameOver ? (Play.Won ? " (win)" : " (lose)") : "")
                        + (Play.WaitsForPlayer() ? "; your move" : ""));
            if (Play.State == GameState.Ending && Play.Won)
                o.WriteLine("(the LevelComplete panel is Lua, absent here; its button goes on with: lua CS.GameMain.Instance:StartLastBonus())");
        }
    }
}
