using UnityEngine;

/// <summary>
/// The player's data: settings, coins, records, the owned and chosen vehicles, and the table of
/// vehicles. The fields are plain statics, set back to their initial values at each app start.
/// </summary>
public static class PlayerMainInfo
{
    public static bool IsSoundFX = true;
    public static bool IsMusic = true;
    public static bool IsVibration = true;
    public static bool IsAnalytics = true;
    /// <summary>
    /// On until the no-ads purchase.
    /// </summary>
    public static bool IsAds = true;
    /// <summary>
    /// Set once the save has been loaded in this run of the app; not saved.
    /// </summary>
    public static bool IsStartApp = false;

    public static int Coins = 0;
    public static float TopSpeed = 0f;
    public static float Distance = 0f;

    /// <summary>
    /// The chosen vehicle, 0 to 5.
    /// </summary>
    public static int VehicleIndex = 0;

    public static string[] Vehicle_Names = { "Crown", "Ghost", "Hammer", "Warriors", "Jester", "Sphere" };
    public static int[] Vehicle_Price = { 0, 2500, 5000, 10000, 20000, 40000 };
    /// <summary>
    /// The hits each vehicle takes.
    /// </summary>
    public static int[] Vehicle_Health = { 3, 3, 5, 4, 5, 6 };
    /// <summary>
    /// Added to the internal speed each second.
    /// </summary>
    public static float[] Vehicle_Acceleration = { 0.6f, 0.9f, 0.6f, 1.2f, 1.5f, 1.8f };
    /// <summary>
    /// Lane-change speed in units per second.
    /// </summary>
    public static float[] Vehicle_SpeedSide = { 20f, 30f, 22f, 30f, 35f, 40f };
    /// <summary>
    /// Which vehicles the player owns; vehicle 0 from the start.
    /// </summary>
    public static bool[] Vehicle_Owned = { true, false, false, false, false, false };

    /// <summary>
    /// The chosen vehicle's stats, set by InitializeGameData and read by Player_Vehicle.
    /// </summary>
    public static int Health_Max = 3;
    public static float Acceleration = 0.6f;
    public static float Speed_Side = 20f;

    public static void InitializeGameData()
    {
        Health_Max = Vehicle_Health[VehicleIndex];
        Acceleration = Vehicle_Acceleration[VehicleIndex];
        Speed_Side = Vehicle_SpeedSide[VehicleIndex];
    }

    public static string GetVehicleName()
    {
        return Vehicle_Names[VehicleIndex];
    }

    public static void AddCoins(int coins)
    {
        Coins += coins;
    }

    /// <summary>
    /// True when the speed beats the record, which then takes it.
    /// </summary>
    public static bool IsSpeedRecord(float speed)
    {
        if (speed > TopSpeed)
        {
            TopSpeed = speed;
            return true;
        }
        return false;
    }

    /// <summary>
    /// True when the distance beats the record, which then takes it.
    /// </summary>
    public static bool IsDistRecord(float dist)
    {
        if (dist > Distance)
        {
            Distance = dist;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reads the save; keys not saved yet give a new player's values. The owned vehicles are kept
    /// as bits of one int, vehicle 0 always owned.
    /// </summary>
    public static void LoadGame()
    {
        IsSoundFX = PlayerPrefs.GetInt("SoundFX", 1) == 1;
        IsMusic = PlayerPrefs.GetInt("Music", 1) == 1;
        IsVibration = PlayerPrefs.GetInt("Vibration", 1) == 1;
        IsAnalytics = PlayerPrefs.GetInt("Analytics", 1) == 1;
        IsAds = PlayerPrefs.GetInt("Ads", 1) == 1;
        Coins = PlayerPrefs.GetInt("Coins", 0);
        TopSpeed = PlayerPrefs.GetFloat("TopSpeed", 0f);
        Distance = PlayerPrefs.GetFloat("Distance", 0f);

        int owned = PlayerPrefs.GetInt("VehiclesOwned", 1) | 1;
        for (int i = 0; i < Vehicle_Owned.Length; i++)
        {
            Vehicle_Owned[i] = (owned & (1 << i)) != 0;
        }

        VehicleIndex = PlayerPrefs.GetInt("VehicleIndex", 0);
    }

    public static void SaveGame()
    {
        PlayerPrefs.SetInt("SoundFX", IsSoundFX ? 1 : 0);
        PlayerPrefs.SetInt("Music", IsMusic ? 1 : 0);
        PlayerPrefs.SetInt("Vibration", IsVibration ? 1 : 0);
        PlayerPrefs.SetInt("Analytics", IsAnalytics ? 1 : 0);
        PlayerPrefs.SetInt("Ads", IsAds ? 1 : 0);
        PlayerPrefs.SetInt("Coins", Coins);
        PlayerPrefs.SetFloat("TopSpeed", TopSpeed);
        PlayerPrefs.SetFloat("Distance", Distance);
        PlayerPrefs.SetInt("VehicleIndex", VehicleIndex);

        int owned = 0;
        for (int i = 0; i < Vehicle_Owned.Length; i++)
        {
            if (Vehicle_Owned[i])
            {
                owned |= 1 << i;
            }
        }
        PlayerPrefs.SetInt("VehiclesOwned", owned);
        PlayerPrefs.Save();
    }
}
