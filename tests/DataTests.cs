/*
 * Checks that game progress outlives a run and how a cloud save merges with the local one. Stats,
 * the coin balance and shop unlocks written by DataManager.Save come back after NewRun. Save and
 * cloud data that were never written read as defaults. A cloud save brings a prize character back
 * after the local file is rolled back. Each test sets static game state directly, saves or draws a
 * prize, then starts a new run and reads the state back.
 */
using System.IO;
using System.Linq;
using PolyandCode.UI;
using UnityEngine;
using Xunit;

public class DataTests : GameTest
{
    /// <summary>
    /// This reads DataManager's saved unlock record rather than the shop item's own flag, so the
    /// tests can check both.
    /// </summary>
    static bool Unlocked(string productID)
    {
        return DataManager.GetInstance().IsUnlocked(productID);
    }

    [Fact]
    public void SavedProgressLoadsInTheNextRun()
    {
        Stats.bestScore = 321;
        Stats.hasRated = true;
        Stats.destroyed30zombies = true;
        Stats.wallsDestroyed = 300;
        Bank.GetInstance().SetBankBalance(42);
        ShopItem item = ShopInventory.GetInstance().ShopItems[2];
        item.unlocked = true;
        DataManager.GetInstance().Save();
        Assert.True(Unlocked(item.ProductID));

        NewRun();
        // The balance is 0 here and 42 below, with only Stats read in between, so these asserts
        // depend on the saved balance returning only once Stats has been read.
        Assert.Equal(0, Bank.GetInstance().GetCoinBalance());
        Assert.Equal(321, Stats.bestScore);
        Assert.True(Stats.hasRated);
        Assert.True(Stats.destroyed30zombies);
        Assert.Equal(300, Stats.wallsDestroyed);
        Assert.Equal(42, Bank.GetInstance().GetCoinBalance());
        Assert.True(ShopInventory.GetInstance().ShopItems[2].unlocked);
        // Item 1 was never unlocked, so only the changed flag comes back, not every item.
        Assert.False(ShopInventory.GetInstance().ShopItems[1].unlocked);
    }

    [Fact]
    public void AMissingSaveFileLeavesTheDefaults()
    {
        Assert.True(Stats.audioOn);
        Assert.Equal(0, Stats.bestScore);
        Assert.False(Unlocked(ShopInventory.GetInstance().ShopItems[0].ProductID));
    }

    [Fact]
    public void CloudSaveRestoresWonCharactersInALaterRun()
    {
        Stats.hasRated = true;
        DataManager.GetInstance().Save();
        // Single fails unless exactly one file starting with general. exists; its bytes are kept
        // as the local save from before the prize.
        string savePath = Directory.GetFiles(Application.persistentDataPath, "general.*").Single();
        byte[] before = File.ReadAllBytes(savePath);
        // Exactly one prize's worth of coins pays for one draw, so one character gets unlocked.
        Bank.GetInstance().SetBankBalance(Prices.CHARACTER_PRIZE);
        LoadScene();
        flow.ShowCharacterWinScreen();
        string won = ShopInventory.GetInstance().ShopItems.Find(i => i.unlocked).ProductID;
        Stats.bestScore = 55;
        Stats.hasSpun = true;
        DataManager.GetInstance().SaveToCloud();

        NewRun();
        // Writing back the earlier bytes rolls the local save back to before the prize, so only
        // the cloud copy still holds the won character.
        File.WriteAllBytes(savePath, before);
        LoadScene();
        GameAnalytics.GetInstance();
        Assert.False(Unlocked(won));
        // Even with no store purchases to bring back, the restore applies the cloud data. The won
        // character returns, the cloud's best score and spin flag replace the local values, and
        // hasRated from the local file is kept.
        flow.settingsScreenUI.RestorePurchases();
        Assert.Contains("nothing to restore", output.ToString());
        Assert.True(Unlocked(won));
        Assert.Equal(55, Stats.bestScore);
        Assert.True(Stats.hasSpun);
        Assert.True(Stats.hasRated);
        Assert.True(ShopInventory.GetInstance().ShopItems.Find(i => i.ProductID == won).unlocked);
    }

    [Fact]
    public void ACloudKeyNeverSetReadsEmpty()
    {
        // Nothing has set these keys, so each getter gives its empty value: 0, false and null.
        Assert.Equal(0, NPBinding.CloudServices.GetLong("highscore"));
        Assert.False(NPBinding.CloudServices.GetBool("hasSpun"));
        Assert.Null(NPBinding.CloudServices.GetString("lastFreeSpinDate"));
        Assert.Null(NPBinding.CloudServices.GetDictionary("PrizeCharacters"));
        Stats.hasRated = true;
        DataManager.GetInstance().Save();
        // Loading from an empty cloud keeps the local hasRated and unlocks nothing.
        DataManager.GetInstance().LoadFromCloud();
        Assert.True(Stats.hasRated);
        Assert.DoesNotContain(ShopInventory.GetInstance().ShopItems, i => i.unlocked);
    }

    [Fact]
    public void PrizeTakesCoinsForARandomLockedCharacterAndCanBeDrawnAgain()
    {
        LoadScene();
        // A balance of 2 × prize + 5 pays for two draws with 5 left over, and the two draws must
        // unlock two different items.
        Bank.GetInstance().SetBankBalance(2 * Prices.CHARACTER_PRIZE + 5);
        flow.ShowCharacterWinScreen();
        Assert.True(flow.characterPrizeUI.WasPrizeRevealed());
        Assert.Equal(Prices.CHARACTER_PRIZE + 5, Bank.GetInstance().GetCoinBalance());
        flow.ShowCharacterWinScreen();
        Assert.Equal(5, Bank.GetInstance().GetCoinBalance());
        Assert.Equal(2, ShopInventory.GetInstance().ShopItems.FindAll(i => i.unlocked).Count);
        NewRun();
        GameAnalytics.GetInstance();
        // In the new run both unlocks are read from the saved record, which shows that each draw
        // was saved.
        Assert.Equal(2, ShopInventory.GetInstance().ShopItems.FindAll(i => Unlocked(i.ProductID)).Count);
    }

    [Fact]
    public void NoPrizeWithTooFewCoinsOrNothingLeftLocked()
    {
        LoadScene();
        // With the balance one coin short, nothing is drawn and no coins are taken.
        Bank.GetInstance().SetBankBalance(Prices.CHARACTER_PRIZE - 1);
        flow.ShowCharacterWinScreen();
        Assert.False(flow.characterPrizeUI.WasPrizeRevealed());
        Assert.Equal(Prices.CHARACTER_PRIZE - 1, Bank.GetInstance().GetCoinBalance());

        // With every item unlocked, even exactly enough coins buys no draw.
        ShopInventory.GetInstance().ShopItems.ForEach(i => i.unlocked = true);
        Bank.GetInstance().SetBankBalance(Prices.CHARACTER_PRIZE);
        flow.ShowCharacterWinScreen();
        Assert.False(flow.characterPrizeUI.WasPrizeRevealed());
        Assert.Equal(Prices.CHARACTER_PRIZE, Bank.GetInstance().GetCoinBalance());
    }
}
