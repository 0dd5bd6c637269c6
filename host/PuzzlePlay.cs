using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace Host
{
    // A puzzle level running in the host-built scene: the board as short codes, the player's pointer input,
    // and the player loop run until the board waits for the player again. The program and the tests use it.
    public class PuzzlePlay
    {
        public const float MaxSettleSeconds = 120f;

        // seed: the game seeds its random generators from the clock's millisecond; a seed given here
        // replaces it before the board is filled, so the level can be replayed.
        // beforeLoad: runs once the prefabs are registered, before the scene loads (the pre-level panel's part).
        // dump: the scene holds a PuzzleDumper of that type, as the test scene does.
        public static PuzzlePlay Start(int level, uint? seed = null, Action beforeLoad = null, DumpType? dump = null)
        {
            HostEngine.Reset();
            // The player's save, loaded as construct mode's loading does (ConstructManager.CrCheckBeforeLoad).
            Garvora.Construct.UserInfoManager.Instance.InitConfig();
            ServerSession.Begin();
            if (!ServerSession.On) LoginManager.Instance.Login();
            Garvora.Construct.UserInfoManager.Instance.LoadData();
            // Level 0: the saved level (UserInfo.Level), which a win raises.
            GameLevelManager.UseForceTestLevel = level > 0;
            GameLevelManager.ForceTestLevel = level;
            PuzzleSceneBuilder.Register(dump);
            beforeLoad?.Invoke();
            SceneManager.LoadScene(PuzzleSceneBuilder.SceneName);
            EngineLoop.Step();
            if (seed.HasValue)
            {
                // Made before GameMain.Start touches it, so the seed is in place before the board is filled.
                SimpleSingleton<PuzzleGameMain>.Instance.Touch();
                PelviRio.GarvoraRandom.InitState(seed.Value, seed.Value);
                NodeFactory.InitState(seed.Value, seed.Value);
                PuzzleGameMain.GameStatistics.GameMainInfo.StartSeed = seed.Value;
            }
            EngineLoop.Step();
            var play = new PuzzlePlay();
            if (play.Started) play.Settle(); // else the game has said why in its log (e.g. a level out of range)
            return play;
        }

        public PuzzleGameMain Main => PuzzleMainPeek.Current;
        public bool Started => Main != null && Main.Level?.Data != null && PuzzleGameMain.PuzzleScene?.Boards != null && PuzzleGameMain.PuzzleScene.Boards.Length > 0;
        public PuzzleBoard Board => PuzzleGameMain.PuzzleScene.CurrentBoard;
        public GameState State => Main == null ? GameState.None : Main.State;
        public int MovesLeft => Main.Level.LeftStep;
        public bool Won => Main.Level.TrueForWin;
        public List<LevelData.LevelTarget> TargetsLeft => PuzzleGameMain.PuzzleScene.GetTargets();

        // Called after every frame the play runs (what a watcher of the screen would see).
        public Action OnFrame;

        void Step()
        {
            EngineLoop.Step();
            OnFrame?.Invoke();
        }

        public bool WaitsForPlayer()
        {
            return Started && State == GameState.Running && Main.CanPlayerClick() && PuzzleGameMain.PuzzleScene.IsInIdle()
                   && PuzzleGameMain.GameStatistics.AllBlocksIdle;
        }

        // Runs until the board waits for the player (a few quiet frames), the game is over, or nothing changes any more.
        public bool Settle(float maxSeconds = MaxSettleSeconds)
        {
            int quietFrames = 0;
            string last = null;
            float still = 0f;
            return HostEngine.RunUntil(() =>
            {
                if (State == GameState.GameOver) return true;
                quietFrames = WaitsForPlayer() ? quietFrames + 1 : 0;
                if (quietFrames >= 5) return true;
                if (State == GameState.Running || State == GameState.Starting || State == GameState.Prepare || !Started) return false;
                string now = State + "|" + Snapshot();
                still = now == last ? still + EngineLoop.StepSeconds : 0f;
                last = now;
                return still >= 5f;
            }, maxSeconds, OnFrame);
        }

        // ------------------------------------------------------------ the board
        public PuzzleBlockInstance Block(int x, int y) => Board.GetBlock(x, y);

        public PuzzleNodeInstance Node(int x, int y) => Block(x, y)?.StayingNode;

        public string Code(int x, int y)
        {
            var block = Block(x, y);
            if (block == null || !block.IsSceneBlock()) return " ";
            return NodeCode(block.StayingNode);
        }

        public static string NodeCode(PuzzleNodeInstance node)
        {
            if (node == null) return ".";
            switch (node.Type)
            {
                case NodeType.Normal: return node.Value == NodeValue.None ? "?" : node.Value.ToString().Substring(0, 1);
                case NodeType.H1: return "-";
                case NodeType.V1: return "|";
                case NodeType.Area3: return "A";
                case NodeType.Cross: return "X";
                case NodeType.All: return "*";
                default: return node.Type.ToString().Substring(0, 1).ToLowerInvariant();
            }
        }

        public string[] Rows()
        {
            var rows = new List<string>();
            for (int y = Board.Height - 1; y >= 0; y--)
            {
                if (!RowInScene(y)) continue;
                var sb = new StringBuilder();
                for (int x = 0; x < Board.Width; x++) sb.Append(Code(x, y));
                rows.Add(sb.ToString());
            }
            return rows.ToArray();
        }

        public bool RowInScene(int y)
        {
            for (int x = 0; x < Board.Width; x++)
                if (Block(x, y) != null && Block(x, y).IsSceneBlock()) return true;
            return false;
        }

        // Blockers and overlays on the cells (ice, chain, grass...) with the hits they have left.
        public string[] States()
        {
            var list = new List<string>();
            for (int y = Board.Height - 1; y >= 0; y--)
                for (int x = 0; x < Board.Width; x++)
                    if (Block(x, y).IsSceneBlock())
                        foreach (var s in Block(x, y).PuzzleStatuses)
                            if (s is PuzzleState state) list.Add(state.PopableType + " " + state.Life + " at (" + x + "," + y + ")");
            return list.ToArray();
        }

        // The cells whose nodes play the idle hint (the swap the game suggests wobbles with the nodes it would match).
        public List<FastVector2Int> Hinted()
        {
            var seq = GameMain.GamePuzzleScene.AniSeqManager;
            var list = new List<FastVector2Int>();
            foreach (var (node, at) in Nodes())
                if (node.SceneNode != null && seq.IsPlayingTween(node.SceneNode.gameObject, GameNodeAniSeqManager.SeqAniType.Hint)) list.Add(at);
            return list;
        }

        public string Snapshot() => Started ? string.Join("/", Rows()) : "";

        public bool IsFull()
        {
            for (int y = 0; y < Board.Height; y++)
                for (int x = 0; x < Board.Width; x++)
                    if (Code(x, y) == ".") return false;
            return true;
        }

        public bool HasMove() => PuzzleGameMain.PuzzleScene.HasPotentialSwitch();

        public Dictionary<PuzzleNodeInstance, FastVector2Int> Nodes()
        {
            var nodes = new Dictionary<PuzzleNodeInstance, FastVector2Int>();
            for (int y = 0; y < Board.Height; y++)
                for (int x = 0; x < Board.Width; x++)
                {
                    var n = Node(x, y);
                    if (n != null) nodes[n] = new FastVector2Int(x, y);
                }
            return nodes;
        }

        // ------------------------------------------------------------ input, as the EventSystem would send it
        public Vector2 CellToScreen(int x, int y)
        {
            var block = Block(x, y);
            return PuzzleSwitchHelper.TransformGameBlockToPoint(block.SceneBlock);
        }

        static PointerEventData Pointer(Vector2 position) => new PointerEventData(null) { pointerId = 0, position = position };

        PuzzleSwitchNodeManager Input => GameMain.Instance.SwitchNodeManager;

        public void Tap(int x, int y)
        {
            Input.OnPointerDown(Pointer(CellToScreen(x, y)));
            Step();
        }

        // A finger put down on the first cell and dragged to the second; for cells that are not neighbours,
        // a tap on one and then on the other (the way a player asks for that swap).
        public void Swap(int x1, int y1, int x2, int y2)
        {
            Vector2 from = CellToScreen(x1, y1), to = CellToScreen(x2, y2);
            if (Math.Abs(x1 - x2) + Math.Abs(y1 - y2) != 1)
            {
                Tap(x1, y1);
                Tap(x2, y2);
                return;
            }
            Input.OnPointerDown(Pointer(from));
            Step();
            for (int i = 1; i <= 4; i++)
            {
                Input.OnDrag(Pointer(Vector2.Lerp(from, to, i / 4f)));
                Step();
            }
            Input.OnEndDrag(Pointer(to));
            Step();
        }
    }
}
