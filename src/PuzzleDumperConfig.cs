/*
 * Test settings read as static fields. The static constructor reads TestConfig.csv from the folder
 * above Application.dataPath and parses it into this type. In C#, static field initializers run
 * before the static constructor body, so the defaults below are set before the parse.
 */
using System;
using System.IO;
using TalbeDex;
using UnityEngine;

public class PuzzleDumperConfig : CSVAutoTypeVar<PuzzleDumperConfig>
{
    private const string CONFIG_FILE_NAME = "TestConfig.csv";

    static PuzzleDumperConfig()
    {
        // If the file is missing, ReadAllText throws and type initialization fails on first use of
        // any field.
        string csvPath = Application.dataPath + "/../TestConfig.csv";
        string content = File.ReadAllText(csvPath);
        CSVReader.ParseCSVFileWithContent<PuzzleDumperConfig>(content);
    }

    public static readonly string TestLevelName = string.Empty;
    /// <summary>
    /// Millisecond part of the clock when the class initializes, 0–999.
    /// </summary>
    public static readonly int RandomSeed = DateTime.Now.Millisecond;
    public static readonly int Speed = 1;
    public static readonly bool Force99Move = false;
    public static readonly string ServerAddress = "127.0.0.1";
    public static readonly int ServerPort = 8886;
    public static readonly bool AutoSimServer = true;

    public static readonly bool DumpLocalLog = false;

    public override string GetPrimaryKeyValue()
    {
        // No primary key for this config type.
        return null;
    }
}
