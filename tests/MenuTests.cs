/*
 * Drives the menus through GameTest's helpers: Launch or Program.Start restarts the app, each
 * press names a menu and a button, and results are read from printed show output, IsShown and the
 * static fields of PlayerMainInfo and the menus. A second Launch within one test restarts against
 * that test's save file, so anything saved must come back on that restart.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The load screen, the main menu and its panels, the shop, the settings and the save.</summary>
public class MenuTests : GameTest
{
    [Fact]
    public void LoadScreenOpensTheMainMenuAfterItsTimer()
    {
        // Starts without Launch so the load screen can be seen: at 1.9 s it still shows LOADING,
        // and by 2.1 s the menu has replaced it, so its timer ends between those two times.
        Program.Start(7);
        Assert.Contains("txt_Loading: LOADING", Run("wait 1.9", "show"));
        string menu = Run("wait 0.2", "show");
        Assert.Contains("txt_Coins: COINS: 0", menu);
        Assert.DoesNotContain("txt_Loading", menu);
    }

    [Fact]
    public void NewGameLoadsTheRaceWithTheChosenVehicle()
    {
        Launch();
        string printed = Run("press MainMenu.NewGame_Btn", "wait 0.1", "show");
        Assert.Contains("analytics: AT_Crown", printed);
        Assert.Contains("txt_Countdown: TAP TO START", printed);
        // Assert.True with == and not Assert.Null: a destroyed object is still a live reference,
        // and only the stub's == operator reports it as null.
        Assert.True(MainMenu.instance == null);
        Assert.True(IsShown("Crown"));
        Assert.False(IsShown("Ghost"));
    }

    [Fact]
    public void AboutUsAndThePrivacyPanelOpenAndClose()
    {
        Launch();
        Run("press MainMenu.AboutUs_Btn", "press AboutUsMenu.Btn_PrivacyPolicy");
        Assert.True(IsShown("PrivacyPolicy"));
        Assert.False(IsShown("MainMenu"));
        Run("press AboutUsMenu.Btn_PrivacyPolicy_Back");
        Assert.False(IsShown("PrivacyPolicy"));
        Run("press AboutUsMenu.Btn_MainMenu");
        Assert.True(IsShown("MainMenu"));
        Assert.False(IsShown("AboutUs"));
    }

    [Fact]
    public void RewardMenuAddsCoinsAndSaves()
    {
        Launch();
        Run("press MainMenu.RewardMenu_Show_Btn");
        Assert.True(IsShown("RewardMenu"));
        // Hiding the reward menu adds the 2000 coins, as the two hide presses in the shop test
        // also show; the second Launch expects them back from the save.
        Assert.Contains("txt_Coins: COINS: 2000", Run("press MainMenu.RewardMenu_Hide_Btn", "show"));
        Assert.False(IsShown("RewardMenu"));
        Assert.Contains("txt_Coins: COINS: 2000", Launch() + Run("show"));
    }

    [Fact]
    public void ExitStopsTheProgram()
    {
        StringWriter output = new StringWriter();
        System.Console.SetOut(output);
        Program.Run(new StringReader("wait 2.1\npress MainMenu.Exit_Btn\nshow\n"));
        Assert.True(Engine.Quit);
        Assert.DoesNotContain("txt_Coins", output.ToString());
    }

    [Fact]
    public void ASaveIsLoadedAtTheNextStart()
    {
        Launch();
        Run("press MainMenu.Settings_Btn", "press SettingMenu.Btn_Vibration", "press SettingMenu.Btn_Analytics", "press SettingMenu.Btn_MainMenu");
        // Coins and vehicle are set straight on PlayerMainInfo and saved by hand, while vibration
        // and analytics are switched off through the settings buttons.
        PlayerMainInfo.Coins = 4321;
        PlayerMainInfo.VehicleIndex = 2;
        PlayerMainInfo.Vehicle_Owned[2] = true;
        PlayerMainInfo.SaveGame();

        string menu = Launch() + Run("show");
        Assert.Contains("txt_Coins: COINS: 4321", menu);
        Assert.False(PlayerMainInfo.IsVibration);
        Assert.False(PlayerMainInfo.IsAnalytics);
        Assert.True(PlayerMainInfo.IsSoundFX);
        Assert.Equal(2, PlayerMainInfo.VehicleIndex);
        Assert.Equal(PlayerMainInfo.Vehicle_Health[2], PlayerMainInfo.Health_Max);
        Assert.True(PlayerMainInfo.Vehicle_Owned[2]);
        Assert.False(PlayerMainInfo.Vehicle_Owned[1]);
    }

    [Fact]
    public void ABoughtVehicleIsTheOneTheRaceUses()
    {
        Launch();
        Run("press MainMenu.RewardMenu_Hide_Btn", "press MainMenu.RewardMenu_Hide_Btn", "press MainMenu.ShopMenu_Btn");
        // Two Next presses reach a vehicle priced 5000, more than the 4000 held, so Buy plays the
        // denied sound and neither the coins nor the vehicle change.
        string denied = Run("press ShopMenu.Btn_Next", "press ShopMenu.Btn_Next", "press ShopMenu.Btn_Buy", "show");
        Assert.Contains("sound: SFX_Denied", denied);
        Assert.Contains("txt_Price: PRICE: 5000", denied);
        Assert.Equal(4000, PlayerMainInfo.Coins);
        Assert.Equal(0, PlayerMainInfo.VehicleIndex);

        // One step back is vehicle 1; buying it takes the coins from 4000 to 1500, a price of
        // 2500, and marks it chosen.
        string bought = Run("press ShopMenu.Btn_Previous", "press ShopMenu.Btn_Buy", "show");
        Assert.Contains("txt_Price: CHOSEN", bought);
        Assert.Contains("txt_Coins: COINS: 1500", bought);
        Assert.Contains("txt_Coins: COINS: 1500", Run("press ShopMenu.Btn_MainMenu", "show"));

        Run("press MainMenu.NewGame_Btn", "wait 0.1");
        Assert.True(IsShown("Ghost"));
        Assert.False(IsShown("Crown"));
        Assert.Equal(PlayerMainInfo.Vehicle_Health[1], Player.Health_Max);
        Assert.Equal(PlayerMainInfo.Vehicle_Acceleration[1], Player.Acceleration);
        Assert.Equal(PlayerMainInfo.Vehicle_SpeedSide[1], Player.Speed_Side);
    }

    [Fact]
    public void ASettingTurnedOffStaysOffAndMusicStops()
    {
        Assert.Contains("sound: Music", Launch());
        string menu = Run("press MainMenu.Settings_Btn", "press SettingMenu.Btn_Music", "show");
        Assert.Contains("txt_Music: OFF", menu);
        Assert.Contains("txt_SoundFX: ON", menu);
        Assert.False(MusicPlayer.instance.Music.isPlaying);
        Run("press SettingMenu.Btn_MainMenu");

        // After the restart the Music setting reads back as off, so no music starts; pressing the
        // button again turns it on and plays it.
        Assert.DoesNotContain("sound: Music", Launch());
        Assert.Contains("txt_Music: OFF", Run("press MainMenu.Settings_Btn", "show"));
        Assert.Contains("sound: Music", Run("press SettingMenu.Btn_Music"));
    }
}
