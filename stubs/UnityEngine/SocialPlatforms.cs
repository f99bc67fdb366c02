// Stand-in for Unity's social interfaces (UnityEngine.SocialPlatforms): only what Social and the Play Games stand-in need.
using System;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>The service that Social talks to (set by PlayGamesPlatform.Activate).</summary>
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IScore
    {
        int rank { get; }
        long value { get; }
    }
}
