using System.IO;
using UnityEngine;

/*
 * Reads a file under StreamingAssets (or any path, with or without a "file://" prefix) into bytes;
 * a file that is not there is reported in the log and gives null.
 */
public static class FileHelper
{
    public static byte[] ReadFromStreamingAsset(string path)
    {
        if (path.StartsWith("file://"))
        {
            path = path.Substring("file://".Length);
        }
        if (!File.Exists(path))
        {
            Debug.LogWarning("FileHelper: file not found: " + path);
            return null;
        }
        return File.ReadAllBytes(path);
    }
}
