// Stand-in for Google Play Games (GooglePlayGames.PlayGamesPlatform): one local player, whose boards (best
// scores) and achievements (steps, unlocked) are kept in PlayerPrefs under "PlayGames_" keys.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    /// <summary>
    /// The signed-in state lives in the instance, so each app start begins signed out. While signed
    /// out, reports are refused (callback false), LoadScores answers no entry and GetAchievement null.
    /// LoadScores answers in the next frame; the other callbacks run at once.
    /// </summary>
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        private const string KEY = "PlayGames_";
        private bool _SignedIn;

        public static PlayGamesPlatform Instance { get; private set; }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { Instance = new PlayGamesPlatform(); }

        /// <summary>Makes this the platform that Social talks to.</summary>
        public static void Activate() { Social.Active = Instance; }

        public ILocalUser localUser => this;
        public bool authenticated => _SignedIn;

        public void Authenticate(Action<bool> callback)
        {
            _SignedIn = true;
            callback(true);
        }

        public void SignOut() { _SignedIn = false; }

        /// <summary>Answers the player's entry on the board: rank 1 and the best score, or none before a first score.</summary>
        public void LoadScores(string board, LeaderboardStart start, int rowCount, LeaderboardCollection collection,
            LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
        {
            IScore entry = _SignedIn && PlayerPrefs.GetString(KEY + "Score_" + board) != "" ? new Entry { rank = 1, value = Best(board) } : null;
            Engine.Later(() => callback(new LeaderboardScoreData(entry)));
        }

        /// <summary>Keeps the higher of the score and the board's best.</summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (_SignedIn)
            {
                Remember("Boards", board);
                if (score > Best(board)) { PlayerPrefs.SetString(KEY + "Score_" + board, score.ToString()); }
                PlayerPrefs.Save();
            }
            callback(_SignedIn);
        }

        /// <summary>Progress of 100 unlocks the achievement; less only makes it known.</summary>
        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (_SignedIn)
            {
                Remember("Achievements", achievementID);
                if (progress >= 100.0) { PlayerPrefs.SetInt(KEY + "Unlocked_" + achievementID, 1); }
                PlayerPrefs.Save();
            }
            callback(_SignedIn);
        }

        /// <summary>Adds steps. The step totals live on the real service, so steps alone never unlock.</summary>
        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            if (_SignedIn)
            {
                Remember("Achievements", achievementID);
                PlayerPrefs.SetInt(KEY + "Steps_" + achievementID, Steps(achievementID) + steps);
                PlayerPrefs.Save();
            }
            callback(_SignedIn);
        }

        public Achievement GetAchievement(string achievementID) => _SignedIn ? new Achievement(IsUnlocked(achievementID)) : null;

        /// <summary>Prints a count line, then one line per board: "Leaderboard ID: rank 1, best N".</summary>
        public void ShowLeaderboardUI()
        {
            List<string> boards = Known("Boards");
            Debug.Log("Play Games leaderboards: " + boards.Count);
            foreach (string board in boards) { Debug.Log("Leaderboard " + board + ": rank 1, best " + Best(board)); }
        }

        /// <summary>Prints a count line, then one line per achievement: "Achievement ID: unlocked|locked, N steps".</summary>
        public void ShowAchievementsUI()
        {
            List<string> ids = Known("Achievements");
            Debug.Log("Play Games achievements: " + ids.Count);
            foreach (string id in ids)
            {
                Debug.Log("Achievement " + id + ": " + (IsUnlocked(id) ? "unlocked" : "locked") + ", " + Steps(id) + " steps");
            }
        }

        private class Entry : IScore
        {
            public int rank { get; set; }
            public long value { get; set; }
        }

        private static long Best(string board) => long.TryParse(PlayerPrefs.GetString(KEY + "Score_" + board), out long best) ? best : 0;
        private static int Steps(string id) => PlayerPrefs.GetInt(KEY + "Steps_" + id);
        private static bool IsUnlocked(string id) => PlayerPrefs.GetInt(KEY + "Unlocked_" + id) == 1;

        /// <summary>The ids seen so far, kept comma-separated under PlayGames_Boards or PlayGames_Achievements.</summary>
        private static List<string> Known(string list) =>
            new List<string>(PlayerPrefs.GetString(KEY + list).Split(',', StringSplitOptions.RemoveEmptyEntries));

        private static void Remember(string list, string id)
        {
            List<string> ids = Known(list);
            if (!ids.Contains(id)) { ids.Add(id); PlayerPrefs.SetString(KEY + list, string.Join(",", ids)); }
        }
    }
}
