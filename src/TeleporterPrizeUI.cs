using System.Collections.Generic;
using PolyandCode.UI;
using UnityEngine;

/// <summary>
/// The character prize screen: Prices.CHARACTER_PRIZE coins win a random locked character
/// </summary>
public class TeleporterPrizeUI : BasicScreenUI
{
    bool revealed;

    public override void Show()
    {
        List<ShopItem> locked = ShopInventory.GetInstance().ShopItems.FindAll(item => !item.unlocked);
        if (!revealed && locked.Count > 0 && Bank.GetInstance().GetCoinBalance() >= Prices.CHARACTER_PRIZE)
        {
            Bank.GetInstance().Withdraw(Prices.CHARACTER_PRIZE);
            ShopItem prize = locked[Random.Range(0, locked.Count)];
            prize.unlocked = true;
            DataManager.GetInstance().Save();
            revealed = true;
            Debug.Log("Prize won: " + prize.ProductID);
        }
        base.Show();
    }

    public void ResetRevealed()
    {
        revealed = false;
    }

    public bool WasPrizeRevealed()
    {
        return revealed;
    }

    /// <summary>
    /// Lets the next Show draw another prize
    /// </summary>
    public void GetAnotherPrize()
    {
        revealed = false;
    }
}
