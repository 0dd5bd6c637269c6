/*
 * Reads a recorded puzzle session back into the ordered list of swaps the player made.
 * ParseGarvoraLog reads a zip archive whose first entry holds length-prefixed protobuf packages:
 * first the game's start info, then one game message per package. ParseMTKL pulls the same from/to
 * pairs out of plain text with regular expressions.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Text.RegularExpressions;
using ICSharpCode.SharpZipLib.Zip;
using Puzzle;

public class DumpFileParser
{
    public DumpFileParser()
    {

    }

    /// <summary>
    /// Returns null when the file does not exist. Otherwise it returns the swaps in recorded order.
    /// Reading stops at the end of the stream or at the first GameFail or GameWin message, and that
    /// final message adds no swap.
    /// </summary>
    public static List<FastVector2Int> ParseGarvoraLog(string filePath)
    {
        if (File.Exists(filePath) == false) return null;

        ZipInputStream clearStreamer = new ZipInputStream(File.OpenRead(filePath));
        // Moves the zip stream onto its first entry, so later reads return that entry's
        // decompressed bytes.
        ZipEntry entry = clearStreamer.GetNextEntry();

        //解析XYShapeInfo
        DumpTCPUtils.PackageReceiver receiver = new DumpTCPUtils.PackageReceiver(1024 * 16);
        int dataLen = 0;
        // The first package is always the session's start info. dataLen receives its body length,
        // because the returned array is the receiver's whole reusable buffer.
        byte[] datas = receiver.ReceiveOnePackage(clearStreamer, ref dataLen);
        PuzzleGameMainInfo startInfo = PuzzleGameMainInfo.Parser.ParseFrom(datas, 0, dataLen);
        Debug.LogError($"Info {startInfo.LevelID} uuid {startInfo.Uuid} seed {startInfo.StartSeed}");


        // Data
        var swaps = new List<FastVector2Int>();
        while (true)
        {
            byte[] msgByteData = receiver.ReceiveOnePackage(clearStreamer, ref dataLen);
            // The receiver returns null when the stream ends before a full header or body, which
            // ends the list.
            if (msgByteData == null) break;
            PuzzleGameMessage msg = PuzzleGameMessage.Parser.ParseFrom(msgByteData, 0, dataLen);
            if ((msg.MessageType == MessageType.GameFail) || (msg.MessageType == MessageType.GameWin)) break;
            swaps.Add(new FastVector2Int(msg.UserAction.SwitchFrom, msg.UserAction.SwitchTo));
        }
        return swaps;
    }


    /// <summary>
    /// Returns null for null content. The i-th "switch_from:N" match is paired with the i-th
    /// "switch_to:N" match by their order in the text. For example, "switch_from:12 ...
    /// switch_to:13" yields (12, 13).
    /// </summary>
    public static List<FastVector2Int> ParseMTKL(string content)
    {
        if (content == null) return null;
        var swaps = new List<FastVector2Int>();
        Regex fromRegex = new Regex("switch_from:(\\d+)");
        Regex toRegex = new Regex("switch_to:(\\d+)");
        MatchCollection fromResult = fromRegex.Matches(content);
        MatchCollection toResult = toRegex.Matches(content);
        for (int i = 0; i < fromResult.Count; i++)
        {
            Match fromMatch = fromResult[i];
            Match toMatch = toResult[i];
            swaps.Add(new FastVector2Int(int.Parse(fromMatch.Groups[1].Value), int.Parse(toMatch.Groups[1].Value)));
        }

        return swaps;
    }
}
