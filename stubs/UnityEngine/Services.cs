// Stand-in for the online services that Unity fronts: Social (sign-in and leaderboards),
// Analytics and Advertisements (an ad service). None is rebuilt: each call prints one line, the
// local user signs in, reported scores are kept per board, and an ad always plays to the end.
using System;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        public static LocalUser localUser = new LocalUser();
        internal static Dictionary<string, long> scores = new Dictionary<string, long>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("Social.ReportScore " + score + " on " + board);
            scores[board] = score;
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("Social.ShowLeaderboardUI " + string.Join(", ", scores));
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public class LocalUser
    {
        public void Authenticate(Action<bool> callback)
        {
            Console.WriteLine("Social.localUser.Authenticate");
            callback(true);
        }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    /// <summary>
    /// Only here so that the namespace exists for the scripts that import it.
    /// </summary>
    public class GameCenterPlatform
    {
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string name, IDictionary<string, object> data)
        {
            Console.WriteLine("Analytics.CustomEvent " + name + " " + string.Join(", ", data));
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>
        /// How the next ads end; only a test sets another result.
        /// </summary>
        internal static ShowResult result = ShowResult.Finished;

        public static void Show(ShowOptions options)
        {
            Console.WriteLine("Advertisement.Show: " + result);
            options.resultCallback(result);
        }
    }
}
