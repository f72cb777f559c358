/*
 * Tests the data layer: CSV parsing, the level CSV table, money text conversion, the current level
 * lookup, saving and reloading the player profile, and typed table files read under a
 * comma-decimal culture. Several tests load global tables through GameDataLoader.LoadAll or change
 * global state, and they restore that state where later tests depend on it.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Text;
using Tables;
using UnityEngine;
using Xunit;
using Vector3 = UnityEngine.Vector3;

public class DataTests : GameTest
{
    [Fact]
    public void CsvCellsKeepQuotedCommasEscapedQuotesAndLineBreaks()
    {
        // The text holds a quoted comma, doubled quotes, a quoted line break, a trailing comma,
        // then a blank line and a final quoted cell.
        var text = "a,\"b,c\",\"say \"\"hi\"\"\",\"two\nlines\",\n\n\"x\"";
        using var reader = new CsvReader(new MemoryStream(Encoding.UTF8.GetBytes(text)), Encoding.UTF8);
        var rows = reader.RowEnumerator.Cast<string[]>().ToList();
        // The trailing comma yields an empty last cell.
        Assert.Equal(new[] { "a", "b,c", "say \"hi\"", "two\nlines", "" }, rows[0]);
        // A blank line becomes a row with one empty cell, not no row.
        Assert.Equal(new[] { "" }, rows[1]);
        Assert.Equal(new[] { "x" }, rows[2]);
    }

    [Fact]
    public void LevelTableSkipsCommentBlankAndHeaderRowsAndOrdersChapters()
    {
        var text = "# levels\n// second comment\nID,Chapter,ChapterName,OrderId,LevelDataName,Mode,BgMusicName,TimeRates,GoldRates,RankedTime,NeedNum,GoldVaue,BossHp,BossName,BombCount,MergeSlotUnlock\n\n"
            + "12,2,2,2,LevelMap01,1,m,\"30,40\",\"5,4\",90,5,10,0,\"Boss \"\"K\"\"\",0,4\n"
            + "11,2,2,1,LevelMap02,2,m,\"20,30\",\"1,2\",600,5,10,0,,0,4\n";
        var table = new LevelDataManagerCsv();
        table.Init(Encoding.UTF8.GetBytes(text), "utf-8");
        new LevelDataManagerCsv().Init(Resources.Load<TextAsset>("Csv/LevelData").bytes, "utf-8"); // the game's table back

        // Keys keep file order, 12 before 11.
        Assert.Equal(new[] { 12, 11 }, table.GetLevelDataList().Keys);
        Assert.Equal("30,40", table.GetLevelDataList()[12].TimeRates);
        Assert.Equal("Boss \"K\"", table.GetLevelDataList()[12].BossName);
        // Chapter lists are sorted by OrderId, so 11, with OrderId 1, comes first.
        Assert.Equal(new[] { 11, 12 }, table.GetChapterList(2).Select(l => l.ID));
        Assert.Empty(table.GetChapterList(1));
        // A chapter with no rows gives an empty list for 1 but null for 6.
        Assert.Null(table.GetChapterList(6));
    }

    [Fact]
    public void MoneyTextBothWays()
    {
        GameDataLoader.LoadAll();
        var money = BigIntegerUnitCsv.instance;
        Assert.Equal("999", money.Big2Str(999));
        Assert.Equal("1K", money.Big2Str(1000));
        Assert.Equal("1.05K", money.Big2Str(1050));
        Assert.Equal("1.234567M", money.Big2Str(1234567));
        // The largest suffix still leaves six integer digits (10^95 is 100000 followed by "az").
        Assert.Equal("100000az", money.Big2Str(BigInteger.Pow(10, 95)));
        Assert.Equal(1050, money.Str2Big("1.05K"));
        Assert.Equal(1500, money.Str2Big("1.5K"));
        Assert.Equal(BigInteger.Pow(10, 15) * 2, money.Str2Big("2aa"));
        Assert.Equal(0, money.Str2Big(""));
        var big = BigInteger.Pow(10, 40) + 7;
        // Round-tripping 10^40 + 7 gives it back exactly, so the text keeps every digit down to
        // the units.
        Assert.Equal(big, money.Str2Big(money.Big2Str(big)));
        Assert.ThrowsAny<Exception>(() => money.Str2Big("5zz"));
    }

    [Fact]
    public void CurrentLevelFallsBackToFurthestUnlockedAndReadsItsMap()
    {
        GameDataLoader.LoadAll();
        var levels = LevelDataMgr.instance;
        GameGlobal.CurrentLevelID = 0;
        GamePlayerInfo.Instance.PlayerMaxCanPlayLevel = 12;
        // CurrentLevelID 0 falls back to PlayerMaxCanPlayLevel 12, whose chapter holds levels 11
        // to 20.
        Assert.Equal(12, levels.GetCurentLevelCsvData().ID);
        Assert.Equal(Enumerable.Range(11, 10), levels.GetCurrentChapterDataList().Select(l => l.ID));

        GameGlobal.CurrentLevelID = 10;
        Assert.Equal(new Vector3(0, 0, -8), levels.GetCurrentLevelStartPos());
        Assert.Equal(new Vector3(0, 0, 1000), levels.GetCurrentLevelEndPos());
        levels.GetCurrentLevelSpringPosAndRotateList(out var pos, out var rot);
        Assert.Equal(new[] { new Vector3(-5, 0, 5) }, pos);
        Assert.Equal(new[] { new Vector3(0, 30, 0) }, rot);

        GameGlobal.CurrentLevelID = 1;
        Assert.Equal(new Vector3(0, 0, -10), levels.GetCurrentLevelStartPos());
        levels.GetCurrentLevelSpringPosAndRotateList(out pos, out rot);
        Assert.Equal(2, pos.Count);
        // Resets the global level id so later tests see the fallback again.
        GameGlobal.CurrentLevelID = 0;
    }

    [Fact]
    public void ProfileIsWrittenReloadedFromItsFileAndReadBack()
    {
        var p = GamePlayerInfo.Instance;
        p.Gold = "1.5K";
        p.PlayerMaxCanPlayLevel = 7;
        p.PreItemDataNumList = "[1,0,0,0]";
        p.SetLastTimeToLevel(3, 42.5f);
        p.AddSSLevelToList(3);
        p.AddSSLevelToList(3);
        p.SetUserItemBuyNum(2, 5);
        p.MergeItemLevelList = "2#5#3";
        p.MergeItemTypeList = "1#2#1";
        // Reset(true) restarts the game state, so the Instance read below is loaded from what was
        // saved.
        UnityHost.Reset(true);

        p = GamePlayerInfo.Instance;
        Assert.Equal("1.5K", p.Gold);
        Assert.Equal(7, p.PlayerMaxCanPlayLevel);
        Assert.Equal("[1,0,0,0]", PlayerPrefs.GetString("Player.PreItemDataList"));
        Assert.Equal(42.5f, p.GetLastTimeToLevel(3));
        Assert.Equal(float.MaxValue, p.GetLastTimeToLevel(4));
        Assert.True(p.IsContainSSLevel(3));
        // Adding level 3 twice as SS still leaves it SS only and does not mark it S.
        Assert.False(p.IsContainSLevel(3));
        Assert.Equal(5, p.GetUserItemBuyNum(2));
        // With levels "2#5#3" and types "1#2#1", type 1 has levels 2 and 3, so its max is 3. Type
        // 3 is absent and defaults to 1.
        Assert.Equal(3, p.GetUserItemLevelMax(1));
        Assert.Equal(1, p.GetUserItemLevelMax(3));
        Assert.Equal(1, p.SoundSwitch);
    }

    [Fact]
    public void TableFilesSkipHeaderMetaCommentAndBlankLinesAndKeyModelsById()
    {
        // The header row, type row, "#" comment row and blank row are skipped. Values[1] is the
        // id, because the first column is empty.
        var rows = TableFile.LoadFromString(",id,name\r\nstring,int,string\r\n#,9,x\r\n\r\n,1,a\r\n,2,b").GetAll();
        Assert.Equal(new[] { "1", "2" }, rows.Select(r => r.Values[1]));
        // A file with only a header throws.
        Assert.Throws<Exception>(() => TableFile.LoadFromString(",id,name"));

        GameDataLoader.LoadAll();
        Assert.Equal(3, ModelManager.Instance.getModel<ItemModel>("Item", 3).mergeOrder);

        CultureInfo.CurrentCulture = new CultureInfo("de-DE"); // a comma-decimal device reads the tables' decimals the same
        var tables = new ModelManager();
        Assert.Equal(1.2f, tables.getModel<rateModel>("rate", 1).rate);
        Assert.Equal(9.5f, tables.getModel<UpgradeModel>("Upgrade", 14).recoveryInterval);
        Assert.Equal(9.5f, tables.getModel<UpgradeModel>("Upgrade", 14).recoveryIntervalDisplay);
        Assert.Equal(9.75f, tables.getModel<ItemModel>("Item", 2).recoveryInterval);
        // Column index 4, "9.5", is read as RecoveryInterval, with "." as the decimal point even
        // under de-DE.
        Assert.Equal(9.5f, new RacketDataCsv(new[] { "14", "2", "2", "3", "9.5", "1", "1", "1", "100" }, 0).RecoveryInterval);
    }
}
