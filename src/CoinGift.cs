using System;

/// <summary>
/// The free coin gift, given once per interval
/// </summary>
public static class CoinGift
{
    public const int GIFT_INTERVAL_HOURS = 6;
    public const int GIFT_COINS = 20;

    public static bool ShouldGetFreeGift()
    {
        return !GameAnalytics.GetInstance().hasSpun || GetTimeRemaining() == TimeSpan.Zero;
    }

    /// <summary>
    /// What is left of the interval since the last gift, zero when the gift is due
    /// </summary>
    public static TimeSpan GetTimeRemaining()
    {
        TimeSpan remaining = GameAnalytics.GetInstance().lastFreeSpin.AddHours(GIFT_INTERVAL_HOURS) - DateTime.Now;
        return remaining > TimeSpan.Zero ? remaining : TimeSpan.Zero;
    }
}
