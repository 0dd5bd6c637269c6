/*
 * Writes one game's record into a new numbered zip under the persistent data folder, driven by
 * game events. A start event closes any open record and opens a fresh file with the main info.
 * Each player switch appends a board snapshot with the move. The end event appends win or fail and
 * closes the file. Each message is turned into protobuf bytes and handed to a PackageSender, which
 * frames it in the stream. Start must be called before any events are heard, and Destroy removes
 * the listeners and closes an unfinished file.
 */
using System.IO;
using Google.Protobuf;
using ICSharpCode.SharpZipLib.Zip;
using PelviRio;
using Puzzle;
using UnityEngine;

/// <summary>
/// 本地转储：一局的记录写进zip，每帧为8字节长度头 + protobuf，
/// 先PuzzleGameMainInfo，再每次交换一条PuzzleGameMessage，以胜负结束（DumpFileParser.ParseGarvoraLog读取）
/// </summary>
public class PuzzleLocalDumper : IPuzzleDumpWorker
{
    public const string DUMP_FOLDER = "PuzzleDump";
    public const string RECORD_ENTRY = "RECORD";

    protected ZipOutputStream _writer;

    private DumpTCPUtils.PackageSender _sender = new DumpTCPUtils.PackageSender();

    public PuzzleLocalDumper()
    {
    }

    public static string GetDumpFilePath(int index)
    {
        return string.Format("{0}/{1}/{2}.zip", Application.persistentDataPath, DUMP_FOLDER, index);
    }

    public void Start()
    {
        CitrusEventManager.instance.AddListener<GameStartEvent>(OnGameStart);
        CitrusEventManager.instance.AddListener<GameClickGarvoraEvent>(OnUserSwitch);
        CitrusEventManager.instance.AddListener<GameEndEvent>(OnGameEnd);
    }

    public void Destroy()
    {
        CitrusEventManager.instance.RemoveListener<GameStartEvent>(OnGameStart);
        CitrusEventManager.instance.RemoveListener<GameClickGarvoraEvent>(OnUserSwitch);
        CitrusEventManager.instance.RemoveListener<GameEndEvent>(OnGameEnd);
        CloseWriter();
    }

    protected virtual void CreateWriter()
    {
        Directory.CreateDirectory(Application.persistentDataPath + "/" + DUMP_FOLDER);
        int index = 0;
        // Picks the lowest index not yet on disk: with 0.zip and 1.zip present it creates 2.zip,
        // and with only 0.zip and 2.zip it reuses 1.
        while (File.Exists(GetDumpFilePath(index)))
        {
            index++;
        }
        _writer = new ZipOutputStream(File.Create(GetDumpFilePath(index)));
        _writer.SetLevel(9);
        _writer.PutNextEntry(new ZipEntry(RECORD_ENTRY));
    }

    protected virtual void CloseWriter()
    {
        if (_writer == null) return;
        _writer.Finish();
        _writer.Close();
        // Nulling the writer makes a second close a no-op.
        _writer = null;
    }

    private void WriteMessage(IMessage message)
    {
        // Without a writer, which is before the first start or after the end, messages are dropped
        // silently.
        if (_writer == null) return;
        _sender.SendOneTCPPackage(_writer, message.ToByteArray());
    }

    private void OnGameStart(GameStartEvent e)
    {
        CloseWriter();
        CreateWriter();
        WriteMessage(PuzzleDumpCollector.DumpMainInfo());
    }

    private void OnUserSwitch(GameClickGarvoraEvent e)
    {
        PuzzleGameMessage message = new PuzzleGameMessage();
        message.MessageType = MessageType.BeforePop;
        message.GameInfo = PuzzleDumpCollector.DumpSubLevel(PuzzleGameMain.PuzzleScene.CurrentBoard);
        message.UserAction = new UserAction() { SwitchFrom = e.switchFrom, SwitchTo = e.switchTo };
        WriteMessage(message);
    }

    private void OnGameEnd(GameEndEvent e)
    {
        PuzzleGameMessage message = new PuzzleGameMessage();
        message.MessageType = e.IsWin ? MessageType.GameWin : MessageType.GameFail;
        message.GameInfo = PuzzleDumpCollector.DumpSubLevel(PuzzleGameMain.PuzzleScene.CurrentBoard);
        WriteMessage(message);
        CloseWriter();
    }
}
