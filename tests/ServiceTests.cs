/*
 * Each test drives the game through the GameTest helpers: Launch, Race and Die, plus Run with
 * scripted commands such as press, wait, tap, hide and show. The assertions check the returned log
 * text, UI colors and the saved PlayerMainInfo values. Saved state carries across Launch calls
 * within a test, and several checks depend on it, such as coin totals summed over runs and the
 * rate prompt appearing on a later launch.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>Sign-in, boards and achievements; the no-ads store, ads, the continue and the rate prompt.</summary>
public class ServiceTests : GameTest
{
    /// <summary>
    /// Scores are posted to this leaderboard id, and the in-game leaderboard button reports on it.
    /// </summary>
    private const string SPEED_BOARD = "LEADERBOARD_ID_SPEED_PLACEHOLDER";

    [Fact]
    public void SigningInShowsTheBoardsAndSigningOutShowsNotLoggedIn()
    {
        // The first launch is signed in and has no score yet, so it shows 0. The 321 posted
        // straight to the service only appears after signing in again.
        Assert.Contains("txt_Speed: TOP SPEED: 0 KM/H", Launch() + Run("show"));
        Assert.Equal(MainMenu.instance.col_SignIn, MainMenu.instance.img_SignInOut.color);
        GoogleServiceScript.instance.AddScoreToLeaderboard(SPEED_BOARD, 321);

        // The button toggles sign-in, so the first press signs out and the speed line shows NOT
        // LOGGED IN instead of a number.
        string signedOut = Run("press MainMenu.SignInOut_Btn", "show");
        Assert.Contains("txt_Speed: TOP SPEED: NOT LOGGED IN", signedOut);
        Assert.Equal(MainMenu.instance.col_SignOut, MainMenu.instance.img_SignInOut.color);

        // The second press signs back in, and after the short wait the posted 321 is shown and
        // also saved as PlayerMainInfo.TopSpeed.
        Assert.Contains("txt_Speed: TOP SPEED: 321 KM/H", Run("press MainMenu.SignInOut_Btn", "wait 0.02", "show"));
        Assert.Equal(MainMenu.instance.col_SignIn, MainMenu.instance.img_SignInOut.color);
        Assert.Equal(321f, PlayerMainInfo.TopSpeed);
    }

    [Fact]
    public void ADeathReportsTheRunAndAddsItsCoins()
    {
        Launch();
        Race();
        Run("wait 3");
        // The 5.1 s wait outlasts the continue countdown, so the end-of-run texts are present in
        // the shown output.
        string death = Die() + Run("wait 5.1", "show");
        int coins = Player.Coins;
        // The speed is truncated to a whole number to match the analytics event and the top-speed
        // text.
        long speed = (long)Player.Speed_Current;
        Assert.Contains("sound: SFX_Explosion", death);
        Assert.Contains("analytics: Crown_Info Speed=" + speed, death);
        Assert.Contains("txt_Speed: TOP SPEED: " + speed + " KM/H", death);
        // The first run beats the stored top speed of 0, so its speed text gets the Record color.
        Assert.Equal(Ingame_Menu.instance.Record, Ingame_Menu.instance.txt_Speed.color);
        Assert.Contains("Leaderboard " + SPEED_BOARD + ": rank 1, best " + speed, Run("press Ingame_Menu.Btn_Leaderboard"));
        Assert.True(coins > 0);
        Assert.Equal(coins, PlayerMainInfo.Coins);

        // Retry followed by StartGame begins a second run within the same launch.
        Run("press Ingame_Menu.Btn_Retry", "press Ingame_Menu.Btn_StartGame", "wait 4.2");
        string again = Die() + Run("wait 5.1", "show");
        Assert.Contains("txt_Distance: DISTANCE: " + Player.Distance.ToString("F0") + " KM", again);
        Assert.Equal(Ingame_Menu.instance.Normal, Ingame_Menu.instance.txt_Distance.color);
        Assert.Contains("txt_Speed_Rank: SPEED RANK: 1", again);
        // Saved coins accumulate over runs: with 12 from the first run and 8 from the second,
        // PlayerMainInfo.Coins is 20.
        Assert.Equal(coins + Player.Coins, PlayerMainInfo.Coins);
        // A relaunch reads the saved coin total and top speed back.
        Assert.Contains("txt_Coins: COINS: " + (coins + Player.Coins), Launch() + Run("show"));
        Assert.Contains("txt_Speed: TOP SPEED: " + speed + " KM/H", Run("show"));
    }

    [Fact]
    public void AchievementsReachTheServiceOnlyWhenSignedIn()
    {
        Remote("Speed1=51\n");
        Launch();
        Race();
        Run("wait 2");
        // Adding five coins leaves the coin achievement locked with 1 step reported.
        Player.IncreaseCoin(5);
        string shown = Run("press Ingame_Menu.Btn_Achievement");
        Assert.Contains("Achievement ACHIEVEMENT_ID_BOOMERANG_PLACEHOLDER: unlocked", shown);
        Assert.Contains("Achievement ACHIEVEMENT_ID_BOOMERANG_NO_HIT_PLACEHOLDER: unlocked", shown);
        Assert.DoesNotContain("ACHIEVEMENT_ID_BOOMERANG_GHOST", shown);
        Assert.Contains("Achievement ACHIEVEMENT_ID_ITEM_COIN_PLACEHOLDER: locked, 1 steps", shown);

        // Back at the main menu this press signs out, so the next run happens while signed out.
        Run("press Ingame_Menu.Btn_MainMenu", "wait 0.1", "press MainMenu.SignInOut_Btn");
        Race();
        Run("wait 2");
        Player.IncreaseCoin(5);
        Die();
        Run("press Ingame_Menu.Btn_MainMenu", "wait 0.1", "press MainMenu.SignInOut_Btn");
        // After signing back in, the coin achievement still shows 1 step, so the signed-out run
        // added nothing.
        Assert.Contains("ACHIEVEMENT_ID_ITEM_COIN_PLACEHOLDER: locked, 1 steps", Run("press MainMenu.Achievement_Btn"));
        Assert.Contains("Play Games leaderboards: 0", Run("press MainMenu.LeaderBoard_Btn"));
    }

    [Fact]
    public void TheStoreShowsThePriceAndAnUnpaidPurchaseKeepsAds()
    {
        Launch();
        Assert.Contains("txt_NoAdsDetails: This will remove Ads from this app permanently. Price: USD 0.99", Run("press MainMenu.StoreMenu_Btn", "show"));
        // Pressing NoAds without a completed purchase fails: the error text shows, IsAds stays
        // true, and a relaunch still offers NO ADS.
        string bought = Run("press MainMenu.NoAds_Btn", "show");
        Assert.Contains("txt_ErrorMsg: Purchase failed", bought);
        Assert.DoesNotContain("txt_ThankYouMessage", bought);
        Assert.True(PlayerMainInfo.IsAds);
        Assert.Contains("txt_NoAds: NO ADS", Launch() + Run("show"));
    }

    [Fact]
    public void APaidPurchaseTurnsAdsOffAndNoAdShows()
    {
        Launch();
        Run("press MainMenu.StoreMenu_Btn", "press MainMenu.NoAds_Btn");
        // Calling ProcessPurchase directly with the no-ads product completes the purchase.
        IAPController.instance.ProcessPurchase(new PurchaseEventArgs(IAPController.instance.NoAdsProduct));
        string thanks = Run("show");
        Assert.Contains("txt_ThankYouMessage: ", thanks);
        Assert.DoesNotContain("txt_ErrorMsg", thanks);
        Assert.Contains("txt_NoAds: THANK YOU", thanks);

        // The purchase persists across a relaunch, and IsAds is false afterwards.
        Assert.Contains("txt_NoAds: THANK YOU", Launch() + Run("show"));
        Assert.False(PlayerMainInfo.IsAds);
        Race();
        Die();
        // After a death, the no-ad menu replaces the Ad panel, and neither continue nor retries
        // produce an ad.
        Assert.True(IsShown("Menu_NoAd"));
        Assert.False(IsShown("Ad"));
        string rounds = Run("press Ingame_Menu.Btn_Continue", "press Ingame_Menu.Btn_Retry", "press Ingame_Menu.Btn_Retry", "press Ingame_Menu.Btn_Retry");
        Assert.DoesNotContain("ad shown", rounds);
    }

    [Fact]
    public void AContinueResumesTheRunOnceAndRetryStartsANewOne()
    {
        Launch();
        Race();
        Run("tap", "wait 2");
        Die();
        float distance = Player.Distance;
        Assert.True(IsShown("Ad"));
        Assert.False(IsShown("Menu"));
        Run("wait 1");
        // The countdown bar drains over time, so after 1 s its fill lies between 0.7 and 0.85.
        Assert.InRange(Ingame_Menu.instance.img_Bar_Counter.fillAmount, 0.7f, 0.85f);

        // Continue plays a rewarded video, hides the game-over menu and reactivates the car.
        Assert.Contains("ad shown: rewardedVideo", Run("press Ingame_Menu.Btn_Continue"));
        Assert.Equal(0, Player.Coins);
        Assert.False(IsShown("InGameMenu"));
        Assert.True(Car.gameObject.activeSelf);
        Run("press Ingame_Menu.Btn_StartGame", "wait 5");
        Assert.True(Player.Distance > distance);
        Assert.InRange(Player.IMG_HealthBar.fillAmount, 0.95f, 1f);

        // A second death in the same run skips the continue offer and goes straight to the menu.
        Die();
        Assert.True(IsShown("Menu"));
        Assert.False(IsShown("Ad"));
        string rounds = Run("press Ingame_Menu.Btn_Retry");
        // Retry resets distance to 0 and speed to 50, then waits for a tap to start.
        Assert.Equal(0f, Player.Distance);
        Assert.Equal(50f, Player.Speed_Current);
        Assert.True(IsShown("TapToStart"));

        Run("press Ingame_Menu.Btn_StartGame", "wait 4.2");
        Die();
        Assert.True(IsShown("Ad"));
        // A new run offers the continue again, and letting the countdown run out brings up the
        // menu.
        Run("wait 5.1");
        Assert.True(IsShown("Menu"));
        Assert.False(IsShown("Ad"));
        rounds += Run("press Ingame_Menu.Btn_Retry", "press Ingame_Menu.Btn_Retry", "press Ingame_Menu.Btn_Retry");
        // Across four retries (one earlier and three here), exactly one interstitial video line
        // appears.
        Assert.Single(rounds.Split('\n'), l => l == "ad shown: video");
    }

    [Fact]
    public void TheRateMenuShowsEveryFewGamesUntilRated()
    {
        // The first four launches show no prompt, and the fifth does.
        for (int start = 1; start < 5; start++)
        {
            Launch();
            Assert.False(IsShown("RateMenu"));
        }
        Launch();
        Assert.True(IsShown("RateMenu"));
        // Rate Now opens a URL, after which five more launches show no prompt.
        Assert.Contains("open url: ", Run("hide RateMenu", "press MainMenu.AboutUs_Btn", "press AboutUsMenu.Btn_RateNow"));
        for (int start = 1; start <= 5; start++)
        {
            Launch();
            Assert.False(IsShown("RateMenu"));
        }
    }
}
