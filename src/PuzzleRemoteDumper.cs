/*
 * Mirrors game events to a TCP dump client and runs the commands it sends back. Start registers
 * listeners for start, idle, switch, failed switch and end, then starts the client. Each event
 * sends either the main level info or a message with the current board snapshot; idle messages
 * also carry one suggested switch when the board has one. Incoming commands arrive through the
 * observer set on the client: a user input is re-raised as a ForceSwitchCommand event, and a reset
 * runs as a coroutine on the owning PuzzleDumper. Destroy removes every listener and stops the
 * client.
 */
using System.Collections;
using Google.Protobuf;
using PelviRio;
using Puzzle;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 远程转储：把棋盘状态发给TCP服务端（PuzzleDumperClient），收到的指令在主线程执行：
/// USER_INPUT 转成 ForceSwitchCommand，RESET_GAME 离开并重新载入当前场景
/// </summary>
public class PuzzleRemoteDumper : IPuzzleDumpWorker
{
    private PuzzleDumper _owner;
    private PuzzleDumperClient _client = new PuzzleDumperClient();

    public PuzzleRemoteDumper(PuzzleDumper owner)
    {
        _owner = owner;
    }

    public void Start()
    {
        CitrusEventManager.instance.AddListener<GameStartEvent>(OnGameStart);
        CitrusEventManager.instance.AddListener<GameIdleEvent>(OnGameIdle);
        CitrusEventManager.instance.AddListener<GameClickGarvoraEvent>(OnUserSwitch);
        CitrusEventManager.instance.AddListener<GameSwitchFailEvent>(OnSwitchFail);
        CitrusEventManager.instance.AddListener<GameEndEvent>(OnGameEnd);
        _client.SetObserver(OnActionCommand);
        _client.Start();
    }

    public void Destroy()
    {
        CitrusEventManager.instance.RemoveListener<GameStartEvent>(OnGameStart);
        CitrusEventManager.instance.RemoveListener<GameIdleEvent>(OnGameIdle);
        CitrusEventManager.instance.RemoveListener<GameClickGarvoraEvent>(OnUserSwitch);
        CitrusEventManager.instance.RemoveListener<GameSwitchFailEvent>(OnSwitchFail);
        CitrusEventManager.instance.RemoveListener<GameEndEvent>(OnGameEnd);
        _client.Stop();
    }

    private static PuzzleGameMessage CreateMessage(MessageType type)
    {
        PuzzleGameMessage message = new PuzzleGameMessage();
        message.MessageType = type;
        // Every message built here snapshots the board at the moment its event is raised.
        message.GameInfo = PuzzleDumpCollector.DumpSubLevel(PuzzleGameMain.PuzzleScene.CurrentBoard);
        return message;
    }

    private void OnGameStart(GameStartEvent e)
    {
        _client.SendMessage(PuzzleDumpCollector.DumpMainInfo());
    }

    private void OnGameIdle(GameIdleEvent e)
    {
        PuzzleGameMessage message = CreateMessage(MessageType.BoardIdle);
        PuzzleBoard board = PuzzleGameMain.PuzzleScene.CurrentBoard;
        PotentialSwitch potentialSwitch = PotentialPopGroup.GetPotentialSwitch(board);
        if (potentialSwitch != null)
        {
            // At most one possible action is added, converted from board coordinates to indexes
            // with the board's CoordToIndex.
            message.PossibleAction.Add(new UserAction()
            {
                SwitchFrom = board.CoordToIndex(potentialSwitch.MatchPositionFrom),
                SwitchTo = board.CoordToIndex(potentialSwitch.MatchPositionTo)
            });
        }
        _client.SendMessage(message);
    }

    private void OnUserSwitch(GameClickGarvoraEvent e)
    {
        PuzzleGameMessage message = CreateMessage(MessageType.BeforePop);
        message.UserAction = new UserAction() { SwitchFrom = e.switchFrom, SwitchTo = e.switchTo };
        _client.SendMessage(message);
    }

    private void OnSwitchFail(GameSwitchFailEvent e)
    {
        _client.SendMessage(CreateMessage(MessageType.UserInputFail));
    }

    private void OnGameEnd(GameEndEvent e)
    {
        _client.SendMessage(CreateMessage(e.IsWin ? MessageType.GameWin : MessageType.GameFail));
    }

    private void OnActionCommand(ActionCommand command)
    {
        //转储器已销毁，丢弃迟到的指令
        if (_owner == null) return;

        switch (command.ActionType)
        {
            case ActionType.UserInput:
                // The whole command goes into the event, and ForceSwitchCommand listeners read the
                // switch from it.
                CitrusEventManager.instance.Raise(new ForceSwitchCommand() { command = command });
                break;
            case ActionType.ResetGame:
                // The coroutine is started on the owner, so the reset is tied to that object's
                // lifetime.
                _owner.StartCoroutine(ResetGame());
                break;
        }
    }

    //离开场景会清空逻辑计时器，所以不在计时器回调里离开，等到下一帧
    private IEnumerator ResetGame()
    {
        yield return null;
        GameMain.Instance.LeaveScene();
        // The scene name is read after LeaveScene returns, from whichever scene is active at that
        // point.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
