using System;
using UnityEngine;

/// <summary>
/// The coin gift screen grants the free gift when it is due
/// </summary>
public class CoinGiftUI : BasicScreenUI
{
    public override void Show()
    {
        if (CoinGift.ShouldGetFreeGift())
        {
            Bank.GetInstance().Deposit(CoinGift.GIFT_COINS);
            GameAnalytics.GetInstance().lastFreeSpin = DateTime.Now;
            GameAnalytics.GetInstance().hasSpun = true;
            DataManager.GetInstance().Save();
        }
        base.Show();
    }
}
