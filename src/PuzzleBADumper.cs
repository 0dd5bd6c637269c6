/*
 * Records a game into an in-memory zip archive instead of a file and, when recording closes, sends
 * the whole archive as one analytics event. CreateWriter opens a single entry named "RECORD" at
 * maximum compression. CloseWriter finalises the archive, Base64-encodes it and sends it under the
 * key "LEVEL".
 */
using System;
using System.Collections.Generic;
using System.IO;
using Garvora.Athena;
using PelviRio;
using ICSharpCode.SharpZipLib.Zip;
using Puzzle;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PuzzleBADumper : PuzzleLocalDumper
{
    private MemoryStream _stream;

    protected override void CreateWriter()
    {
        _stream = new MemoryStream();
        _writer = new ZipOutputStream(_stream);
        ZipEntry entry = new ZipEntry("RECORD");
        _writer.SetLevel(9);
        _writer.PutNextEntry(entry);
    }

    protected override void CloseWriter()
    {
        if (_writer == null) return;
        // With IsStreamOwner false, closing the zip stream leaves the MemoryStream open, so its
        // bytes can still be read below.
        _writer.IsStreamOwner = false;
        // Finish writes the archive's closing records. Without it, the bytes would not form a
        // complete zip.
        _writer.Finish();
        _writer.Close();
        _stream.Position = 0;
        byte[] streamToBuffer = _stream.ToArray();
        var str = System.Convert.ToBase64String(streamToBuffer);
        // A failure in sending is only logged, so the streams below are still disposed and both
        // fields are reset to null.
        try
        {
            var map = new Dictionary<string, object>();
            map.Add("LEVEL",str);
            BAHelper.SendCustomEvent("LEVEL_DATA",map);
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
        _stream.Close();
        _stream.Dispose();
        _stream = null;
        _writer.Dispose();
        _writer = null;
    }
}
