// Stand-in for the puzzle AI server that the dump tool's PuzzleRemoteDumper talks to (outside code, not
// available here). It listens on 127.0.0.1 and reads the game's frames (an 8-byte little-endian length,
// then a protobuf body: PuzzleGameMainInfo, then PuzzleGameMessage per step). When the board is idle it
// answers the first offered move as USER_INPUT; on a win or a loss it answers RESET_GAME. Usage:
// DumpServer [port]; with no port a free one is chosen. The first line printed is 127.0.0.1:<port>,
// then a line per frame and per answer.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Google.Protobuf;
using Puzzle;

static class DumpServer
{
    static readonly object Out = new object();

    static void Main(string[] args)
    {
        var listener = new TcpListener(IPAddress.Loopback, args.Length > 0 ? int.Parse(args[0]) : 0);
        listener.Start();
        Print("127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        for (int id = 1; ; id++)
        {
            TcpClient client = listener.AcceptTcpClient();
            int n = id;
            new Thread(() => Serve(client, n)).Start();
        }
    }

    static void Print(string line)
    {
        lock (Out) Console.WriteLine(line);
    }

    static void Serve(TcpClient client, int id)
    {
        Print(id + " connected");
        try
        {
            using (client)
            {
                Stream stream = client.GetStream();
                byte[] frame = Read(stream);
                if (frame != null)
                {
                    var info = PuzzleGameMainInfo.Parser.ParseFrom(frame);
                    Print(id + " start level " + info.LevelID + " seed " + info.StartSeed);
                }
                while ((frame = Read(stream)) != null)
                {
                    var message = PuzzleGameMessage.Parser.ParseFrom(frame);
                    string line = id + " " + message.MessageType;
                    if (message.UserAction != null) line += " " + message.UserAction.SwitchFrom + " " + message.UserAction.SwitchTo;
                    Print(line);
                    if (message.MessageType == MessageType.BoardIdle && message.PossibleAction.Count > 0 && IsOn(message.GameInfo))
                        Send(stream, id, new ActionCommand { ActionType = ActionType.UserInput, Action = message.PossibleAction[0] });
                    else if (message.MessageType == MessageType.GameWin || message.MessageType == MessageType.GameFail)
                        Send(stream, id, new ActionCommand { ActionType = ActionType.ResetGame });
                }
            }
        }
        catch (IOException e)
        {
            Print(id + " error " + e.Message);
        }
        Print(id + " closed");
    }

    // A move is still wanted: moves are left and so are targets.
    static bool IsOn(PuzzleGameInfo info)
    {
        return info.LeftMoveStep > 0 && info.LeftTargets.Any(t => t.TargetCount > 0);
    }

    static byte[] Read(Stream stream)
    {
        byte[] head = ReadExactly(stream, 8);
        return head == null ? null : ReadExactly(stream, (int)BitConverter.ToUInt64(head, 0));
    }

    static byte[] ReadExactly(Stream stream, int count)
    {
        var bytes = new byte[count];
        int done = 0;
        while (done < count)
        {
            int n = stream.Read(bytes, done, count - done);
            if (n == 0) return null;
            done += n;
        }
        return bytes;
    }

    static void Send(Stream stream, int id, ActionCommand command)
    {
        byte[] body = command.ToByteArray();
        stream.Write(BitConverter.GetBytes((ulong)body.Length));
        stream.Write(body);
        Print(id + " sent " + command.ActionType + (command.Action != null ? " " + command.Action.SwitchFrom + " " + command.Action.SwitchTo : ""));
    }
}
