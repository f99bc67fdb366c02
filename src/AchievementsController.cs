using UnityEngine;

/// <summary>
/// Turns race events into Play Games achievements. Everything goes through GoogleServiceScript,
/// which drops it when signed out. The ids are placeholders.
/// </summary>
public class AchievementsController : MonoBehaviour
{
    public static AchievementsController instance;

    private readonly string ACHIEVEMENT_COINS = "ACHIEVEMENT_ID_COINS_PLACEHOLDER";
    private readonly string ACHIEVEMENT_DISTANCE_TOTAL = "ACHIEVEMENT_ID_DISTANCE_TOTAL_PLACEHOLDER";
    private readonly string ACHIEVEMENT_DEATHS = "ACHIEVEMENT_ID_DEATHS_PLACEHOLDER";
    private readonly string ACHIEVEMENT_PUSHES = "ACHIEVEMENT_ID_PUSHES_PLACEHOLDER";

    /// <summary>
    /// Indexed by item minus 1: coin, shield, health, speed.
    /// </summary>
    private readonly string[] ACHIEVEMENT_ITEMS = { "ACHIEVEMENT_ID_ITEM_COIN_PLACEHOLDER", "ACHIEVEMENT_ID_ITEM_SHIELD_PLACEHOLDER", "ACHIEVEMENT_ID_ITEM_HEALTH_PLACEHOLDER", "ACHIEVEMENT_ID_ITEM_SPEED_PLACEHOLDER" };

    /// <summary>
    /// Indexed by stage minus 1: Boomerang, Phantom, Unknown.
    /// </summary>
    private readonly string[] ACHIEVEMENT_REACHED = { "ACHIEVEMENT_ID_BOOMERANG_PLACEHOLDER", "ACHIEVEMENT_ID_PHANTOM_PLACEHOLDER", "ACHIEVEMENT_ID_UNKNOWN_PLACEHOLDER" };
    private readonly string[] ACHIEVEMENT_NO_HIT = { "ACHIEVEMENT_ID_BOOMERANG_NO_HIT_PLACEHOLDER", "ACHIEVEMENT_ID_PHANTOM_NO_HIT_PLACEHOLDER", "ACHIEVEMENT_ID_UNKNOWN_NO_HIT_PLACEHOLDER" };
    private readonly string[] ACHIEVEMENT_GHOST = { "ACHIEVEMENT_ID_BOOMERANG_GHOST_PLACEHOLDER", "ACHIEVEMENT_ID_PHANTOM_GHOST_PLACEHOLDER", "ACHIEVEMENT_ID_UNKNOWN_GHOST_PLACEHOLDER" };

    /// <summary>
    /// Display speeds (km/h) with their achievements. Each mark is sent once while this scene
    /// lasts, not every frame.
    /// </summary>
    private readonly float[] _Speed_Marks = { 200f, 350f, 500f };
    private readonly string[] ACHIEVEMENT_SPEED = { "ACHIEVEMENT_ID_SPEED_200_PLACEHOLDER", "ACHIEVEMENT_ID_SPEED_350_PLACEHOLDER", "ACHIEVEMENT_ID_SPEED_500_PLACEHOLDER" };
    private readonly bool[] _Speed_Sent = new bool[3];

    /// <summary>
    /// Single-race distances with their achievements, sent once like the speed marks.
    /// </summary>
    private readonly float[] _Distance_Marks = { 1000f, 5000f, 10000f };
    private readonly string[] ACHIEVEMENT_DISTANCE_RACE = { "ACHIEVEMENT_ID_DISTANCE_1000_PLACEHOLDER", "ACHIEVEMENT_ID_DISTANCE_5000_PLACEHOLDER", "ACHIEVEMENT_ID_DISTANCE_10000_PLACEHOLDER" };
    private readonly bool[] _Distance_Sent = new bool[3];

    private GoogleServiceScript Google
    {
        get
        {
            return GoogleServiceScript.instance;
        }
    }

    private void Awake()
    {
        instance = this;
    }

    public void UpdateCoins(int coins)
    {
        Increment(ACHIEVEMENT_COINS, coins);
    }

    public void UpdateDistance_Total(float distance)
    {
        Increment(ACHIEVEMENT_DISTANCE_TOTAL, (int)distance);
    }

    public void UpdateDeath()
    {
        Increment(ACHIEVEMENT_DEATHS, 1);
    }

    public void UpdatePush()
    {
        Increment(ACHIEVEMENT_PUSHES, 1);
    }

    /// <summary>
    /// item: 1 coin, 2 shield, 3 health, 4 speed.
    /// </summary>
    public void UpdateItems(int item)
    {
        Increment(ACHIEVEMENT_ITEMS[item - 1], 1);
    }

    /// <summary>
    /// Called every frame in stage level (1 Boomerang, 2 Phantom, 3 Unknown); acts only on the
    /// first one (isFirst). Unlocks reaching the stage, reaching it without a hit, and reaching it
    /// with the Ghost.
    /// </summary>
    public void UpdateLevelsReached(int level, bool isHit, bool isGhost, bool isFirst)
    {
        if (!isFirst)
        {
            return;
        }

        Google.UnlockAchievement(ACHIEVEMENT_REACHED[level - 1]);

        if (!isHit)
        {
            Google.UnlockAchievement(ACHIEVEMENT_NO_HIT[level - 1]);
        }

        if (isGhost)
        {
            Google.UnlockAchievement(ACHIEVEMENT_GHOST[level - 1]);
        }
    }

    /// <summary>
    /// speed is the display speed in km/h.
    /// </summary>
    public void UpdateSpeed(float speed)
    {
        UnlockMarks(speed, _Speed_Marks, ACHIEVEMENT_SPEED, _Speed_Sent);
    }

    public void UpdateDistance_Race(float distance)
    {
        UnlockMarks(distance, _Distance_Marks, ACHIEVEMENT_DISTANCE_RACE, _Distance_Sent);
    }

    private void UnlockMarks(float value, float[] marks, string[] ids, bool[] sent)
    {
        for (int i = 0; i < marks.Length; i++)
        {
            if (!sent[i] && value >= marks[i])
            {
                sent[i] = true;
                Google.UnlockAchievement(ids[i]);
            }
        }
    }

    private void Increment(string id, int amount)
    {
        Google.IncrementAchievement(id, amount);
    }
}
