// Stand-in for Google Play Games' basic types (GooglePlayGames.BasicApi): only what GoogleServiceScript uses.
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }

    public enum LeaderboardStart { PlayerCentered }
    public enum LeaderboardCollection { Public }
    public enum LeaderboardTimeSpan { AllTime }

    /// <summary>A LoadScores answer: the player's entry, null when signed out.</summary>
    public class LeaderboardScoreData
    {
        public IScore PlayerScore { get; }
        public LeaderboardScoreData(IScore playerScore) { PlayerScore = playerScore; }
    }

    public class Achievement
    {
        public bool IsUnlocked { get; }
        public Achievement(bool isUnlocked) { IsUnlocked = isUnlocked; }
    }
}
