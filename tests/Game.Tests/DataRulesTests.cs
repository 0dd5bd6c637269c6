/*
 * Checks, without a running scene, the rules the data code rests on. JsonFX must turn sheet rows
 * to and from JSON, CSVReader must build typed rows from text, and RoninPlayerPref values must
 * survive a flush and a reload of PlayerPrefs. The save test points GAME_DATA_DIR at a temporary
 * folder, then restores the old value and deletes the folder in finally.
 */
using System.Collections.Generic;
using System.Reflection;
using Garvora.Construct;
using TalbeDex;
using UnityEngine;
using Xunit;

// The rules the config and save jobs rest on: JsonFX for sheets and saved values, the CSV reader,
// and RoninPlayerPref over the file-backed PlayerPrefs.
[Collection("Engine")]
public class DataRulesTests
{
    [Fact]
    public void JsonFXReadsASheetsRowsWithTssSdtIntPropertiesAndWritesThemBack()
    {
        var sheet = JsonFX.Deserialize<BonusItemInfoSheet>(
            "{\"DataArray\":[{\"BonusId\":7,\"ItemId\":10002,\"Quantity\":3},{\"BonusId\":7,\"ItemId\":20001,\"Quantity\":\"250\"}]}");
        // InitDictionary must run after reading, before rows can be looked up by bonus id and
        // position.
        sheet.InitDictionary();
        Assert.Equal(250, sheet.GetBonusItemInfoData(7, 1).Quantity);

        // After being written with false and read back, both rows of bonus 7 survive with their
        // values and in their order.
        var again = JsonFX.Deserialize<BonusItemInfoSheet>(JsonFX.Serialize(sheet, false));
        again.InitDictionary();
        Assert.Equal(2, again.GetBonusItemInfoCount(7));
        Assert.Equal(10002, again.GetBonusItemInfoData(7, 0).ItemId);
        Assert.Equal(3, again.GetBonusItemInfoData(7, 0).Quantity);
    }

    /// <summary>
    /// A row type for the CSV test whose key is Name. Count falls back to -1 when its value does
    /// not read as an int.
    /// </summary>
    private class Row : CSVData
    {
        public string Name;
        public int Count;
        public bool On;
        public NodeType Type;

        public override string GetPrimaryKeyValue() => Name;

        public override void ParseData(long index, int fieldCount, string[] headers, string[] values)
        {
            Name = ReadString("Name", headers, values);
            Count = ReadInt("Count", headers, values, -1);
            On = ReadBool("On", headers, values);
            Type = ReadEnum<NodeType>("Type", headers, values);
        }
    }

    [Fact]
    public void CsvReaderReadsTypedRowsAfterSkippingTheSecondLine()
    {
        // The second line, a lower-case copy of the headers, is skipped. A quoted field keeps its
        // comma, "x" gives the default -1, and "cross" reads as NodeType.Cross.
        List<Row> rows = CSVReader.ParseCSVFileWithContent<Row>(
            "Name,Count,On,Type\nname,count,on,type\nplane,3,true,cross\n\"a, b\",x,false,Area3\n");

        Assert.Equal(2, rows.Count);
        Assert.Equal(("plane", 3, true, NodeType.Cross), (rows[0].Name, rows[0].Count, rows[0].On, rows[0].Type));
        Assert.Equal(("a, b", -1, false, NodeType.Area3), (rows[1].Name, rows[1].Count, rows[1].On, rows[1].Type));
    }

    [Fact]
    public void RoninPlayerPrefKeepsAnIntAListAndAnObjectAcrossAReload()
    {
        string saved = System.Environment.GetEnvironmentVariable("GAME_DATA_DIR");
        string dir = System.IO.Directory.CreateTempSubdirectory().FullName;
        System.Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
        try
        {
            RoninPlayerPref.SaveInt("p1", "Lives", 4);
            RoninPlayerPref.SaveObjectList("p1", "Items", new List<UserItemData> { new UserItemData { itemId = 10001, quantity = 2 } });
            RoninPlayerPref.SaveObject("p1", "Finished", new[] { 1, 5 });
            RoninPlayerPref.Flush();

            // A new start: PlayerPrefs read again from their file, RoninPlayerPref's caches empty.
            PlayerPrefs.Reload();
            ((Dictionary<string, int>)typeof(RoninPlayerPref).GetField("mCachedInts", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();

            Assert.Equal(4, RoninPlayerPref.GetInt("p1", "Lives", 0));
            UserItemData item = RoninPlayerPref.GetObjectList<UserItemData>("p1", "Items", null)[0];
            Assert.Equal((10001, 2), ((int)item.itemId, (int)item.quantity));
            Assert.Equal(new[] { 1, 5 }, RoninPlayerPref.GetObject<int[]>("p1", "Finished", null));
        }
        finally
        {
            System.Environment.SetEnvironmentVariable("GAME_DATA_DIR", saved);
            // Reloading after the old folder is set back keeps this test's values out of the next
            // test.
            PlayerPrefs.Reload();
            System.IO.Directory.Delete(dir, true);
        }
    }
}
