/*
 * Runs PlayerModel.Create against save.bin and save_backup.bin in the per-test save folder. A
 * readable save is loaded and copied to the backup, and an unreadable or empty one falls back to
 * the backup. With neither usable, new default data is made. Saves with an older logicVerion are
 * upgraded after loading.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static TestGame;

public class PlayerModelTests
{
    public PlayerModelTests()
    {
        Reset();
    }

    /// <summary>
    /// Writes straight into Application.persistentDataPath, which is the per-test save folder after
    /// Reset.
    /// </summary>
    static void Write(string file, string text)
    {
        File.WriteAllText(Path.Combine(Application.persistentDataPath, file), text);
    }

    [Fact]
    public void ANewInstallStartsWithGoldTheDefaultSkinAndTheCurrentLogic()
    {
        PlayerModel.Create();

        Assert.Equal(500, Data.aiGold);
        Assert.Equal(new[] { "0" }, Data.unlockedSkins);
        Assert.Equal(PlayerModel.CURRENT_LOGIC_VERSION, Data.logicVerion);
        // Creating fresh data does not by itself write save.bin.
        Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "save.bin")));
    }

    [Fact]
    public void AGoodSaveIsReadAndBecomesTheBackup()
    {
        Write("save.bin", "{\"rp\":5,\"aiGold\":900,\"logicVerion\":1}");
        PlayerModel.Create();

        Assert.Equal(5, Data.rp);
        Assert.Equal(900, Data.aiGold);
        Assert.Contains("\"rp\":5", File.ReadAllText(Path.Combine(Application.persistentDataPath, "save_backup.bin")));
    }

    [Theory]
    [InlineData("{\"rp\":")]
    [InlineData("")]
    public void ABrokenOrEmptySaveFallsBackToTheBackup(string save)
    {
        Write("save.bin", save);
        Write("save_backup.bin", "{\"rp\":77,\"aiGold\":900,\"logicVerion\":1}");
        PlayerModel.Create();

        Assert.Equal(77, Data.rp);
    }

    [Fact]
    public void ABackupThatCannotBeWrittenKeepsTheReadSaveAndItsUpgrade()
    {
        Write("save.bin", "{\"rp\":5,\"aiRankLevel\":3,\"aiGold\":100,\"logicVerion\":0}");
        // A directory with the backup's name makes the backup write fail. The loaded save and its
        // version upgrade must survive that.
        Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "save_backup.bin"));
        PlayerModel.Create();

        Assert.Equal(5, Data.rp);
        Assert.Equal(2300, Data.aiGold);
    }

    [Fact]
    public void WithNoUsableBackupABrokenSaveStartsANewOne()
    {
        Write("save.bin", "{broken");
        Write("save_backup.bin", "also broken");
        PlayerModel.Create();

        Assert.Equal(500, Data.aiGold);
        Assert.Equal(0, Data.rp);
    }

    [Fact]
    public void AnOlderLogicVersionLiftsTheGoldToTheFloorOfItsRank()
    {
        // logicVerion 0 at aiRankLevel 3 lifts 100 gold to 2300 and stamps version 1. A save with
        // no version field and 5000 gold keeps its gold.
        Write("save.bin", "{\"aiRankLevel\":3,\"aiGold\":100,\"logicVerion\":0}");
        PlayerModel.Create();
        Assert.Equal(2300, Data.aiGold);
        Assert.Equal(1, Data.logicVerion);

        // Reset clears the instance and gives a new folder, so the second Create reads only the
        // new file.
        Reset();
        Write("save.bin", "{\"aiRankLevel\":3,\"aiGold\":5000}");
        PlayerModel.Create();
        Assert.Equal(5000, Data.aiGold);
    }
}
