/*
 * Each test launches the app and usually starts a race with Race(), then steps simulated time with
 * wait commands or Engine.Frame and reads static game state through Player, Car and
 * GroundGenerator.instance. Meet stages a collision by moving a pooled obstacle, blower or pickup
 * onto the car for one frame, and a test turns that object off where it must not hit again.
 * Vector3 assertions go through the stub's Equals, so positions match within 1e-5, while floats
 * compare exactly unless a precision or range is given.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The race: countdown, motion, swerves, stages, the ground, hits, pickups and space objects.</summary>
public class RaceTests : GameTest
{
    [Fact]
    public void TheCountdownStartsTheVehicle()
    {
        Launch();
        string countdown = Run("press MainMenu.NewGame_Btn", "wait 0.1", "press Ingame_Menu.Btn_StartGame", "wait 3.9", "show");
        Assert.Contains("sound: SFX_Three\nsound: SFX_Two\nsound: SFX_One\nsound: SFX_GO\n", countdown.Replace("\r", ""));
        Assert.Contains("txt_Countdown: GO!", countdown);
        Assert.Equal(0f, Player.transform.position.z);

        string race = Run("wait 1.3", "show");
        Assert.DoesNotContain("txt_Countdown", race);
        Assert.True(Player.transform.position.z > 50f);
        Assert.True(Player.Speed_Current > 50f);
        // The speedometer shows twice the speed rounded to a whole number, so a speed of 55.3
        // shows as 111.
        Assert.Contains("TXT_Speedometer: " + (Player.Speed_Current * 2f).ToString("F0"), race);
        Assert.Contains("TXT_Distance: DIST: " + Player.Distance.ToString("F0") + "KM", race);
        Assert.True(Player.Distance > 50f);

        float speed = Player.Speed_Current;
        // Thirty frames of 1/30 s make one second, so a gain equal to Acceleration within 0.01
        // means the speed grows by Acceleration per second.
        for (int frame = 0; frame < 30; frame++) { Engine.Frame(1f / 30f); }
        Assert.Equal(Player.Acceleration, Player.Speed_Current - speed, 0.01f);
    }

    [Fact]
    public void ATapSwervesAndPaysTheCoinsOfItsSpeedBand()
    {
        Launch();
        Race();
        Assert.Equal(Player.SidePos, Car.transform.localPosition);
        string tapped = Run("tap", "show");
        Assert.Contains("sound: SFX_Turn", tapped);
        Assert.Contains("txt_Reward1: " + Player.CoinGains[0] + "+", tapped);
        // The stub Quaternion has no equality operator, so the tilt is checked through its z
        // component, which is 0 for identity.
        Assert.NotEqual(Quaternion.identity.z, Car.Model.rotation.z);
        Run("wait 1.1");
        Assert.False(IsShown("txt_Reward1"));
        Assert.Equal(-Player.SidePos, Car.transform.localPosition);
        Assert.Equal(Quaternion.identity.z, Car.Model.rotation.z);
        Assert.Equal(Player.CoinGains[0], Player.Coins);

        // At speed 150 a tap pays CoinGains[1] instead of CoinGains[0], so the payout band follows
        // the current speed.
        Player.Speed_Current = 150f;
        Run("tap", "wait 1");
        Assert.Equal(Player.SidePos, Car.transform.localPosition);
        Assert.Equal(Player.CoinGains[0] + Player.CoinGains[1], Player.Coins);

        // A blower moves the car to the other lane but pays nothing, so the coin total stays as
        // before.
        Meet(GroundGenerator.instance.Blowers.GetChild(0));
        Run("wait 1");
        Assert.Equal(-Player.SidePos, Car.transform.localPosition);
        Assert.Equal(Player.CoinGains[0] + Player.CoinGains[1], Player.Coins);
    }

    [Fact]
    public void PassingSpeed1EntersTheSecondStage()
    {
        Remote("Speed1=52\n");
        Launch();
        Race();
        Assert.Equal(0, Car.PlasmaIndex);
        string printed = Run("wait 5");
        Assert.True(Player.Speed_Current > 52f);
        Assert.Equal(1, Car.PlasmaIndex);
        Assert.True(Car.Thrusters.PlasmaSets[1].activeSelf);
        Assert.False(Car.Thrusters.PlasmaSets[0].activeSelf);
        Assert.Equal(1, Player.Env_Debris.Index_Cur);
        // Assert.Single with a predicate needs exactly one matching line, so the stage sound plays
        // once and not on every frame above 52.
        Assert.Single(printed.Split('\n'), l => l == "sound: SFX_Boomerang");
        Run("wait 2");
        Assert.Equal(2, GroundGenerator.instance.GroundSelected_List.Last().GetComponent<GroundInfo>().GroundType);
    }

    [Fact]
    public void TheGroundRecyclesItsTilesAndKeepsItsPools()
    {
        Launch();
        Race();
        GroundGenerator ground = GroundGenerator.instance;
        List<GameObject> first = ground.GroundSelected_List.ToList();
        Run("wait 20");
        List<GameObject> now = ground.GroundSelected_List;
        Assert.True(Player.Distance > 500f);
        // Distance passes 500 while the player's z stays below one tile offset, so distance is
        // expected to be counted apart from world position.
        Assert.True(Player.transform.position.z < ground.GroundOffset_Z);
        Assert.Equal(ground.NumberOfGround, now.Count);
        Assert.NotEqual(first, now);
        for (int i = 0; i < now.Count; i++)
        {
            Assert.True(now[i].activeSelf);
            // Tile i sits at (i - 1) offsets: tile 0 one offset behind zero, tile 1 at zero and
            // tile 2 one offset ahead.
            Assert.Equal((i - 1) * ground.GroundOffset_Z, now[i].transform.position.z);
        }
        // The pools are conserved: 18 tiles, 36 obstacles, 4 blowers and 8 pickups are each split
        // between the tiles' Objs children and their pools, with none made or lost.
        Assert.Equal(18, now.Count + ground.GroundAvailable_List.Count + ground.GroundAvailable_List2.Count + ground.GroundAvailable_List3.Count);
        List<Transform> placed = now.SelectMany(t => Children(t.GetComponent<GroundInfo>().Objs)).ToList();
        Assert.NotEmpty(placed);
        Assert.Equal(36, placed.Count(o => o.name == "Obstacle") + ground.Obstacles.childCount + ground.Obstacles2.childCount + ground.Obstacles3.childCount);
        Assert.Equal(4, placed.Count(o => o.name == "Blower") + ground.Blowers.childCount);
        Assert.Equal(8, placed.Count(o => o.name.StartsWith("Pickup_")) + ground.Pickups.childCount);
    }

    private static IEnumerable<Transform> Children(Transform parent)
    {
        return Enumerable.Range(0, parent.childCount).Select(parent.GetChild);
    }

    [Fact]
    public void AnObstacleTakesOneHealthAndAShieldTakesTheHit()
    {
        Launch();
        Race();
        Transform obstacle = GroundGenerator.instance.Obstacles.GetChild(0);
        string hit = Meet(obstacle) + Run("wait 0.1");
        Assert.NotEqual(Vector3.zero, CameraShake.instance.transform.localPosition);
        obstacle.gameObject.SetActive(false);
        Run("wait 1");
        Assert.Equal(Vector3.zero, CameraShake.instance.transform.localPosition);
        Assert.Contains("sound: SFX_Hurt", hit);
        Assert.Contains("vibrate", hit);
        Assert.InRange(Player.IMG_HealthBar.fillAmount, 0.6f, 0.7f);
        Assert.False(Player.IsHurt);

        Player.AddShield();
        Assert.True(Car.IsSheildActive());
        Crash();
        Assert.False(Car.IsSheildActive());
        Assert.InRange(Player.IMG_HealthBar.fillAmount, 0.6f, 0.7f);
    }

    [Fact]
    public void EachPickupDoesWhatItSays()
    {
        Launch();
        Race();
        Transform pool = GroundGenerator.instance.Pickups;
        Transform Pickup(string kind) => Children(pool).First(p => p.name == "Pickup_" + kind);

        Crash();
        Transform health = Pickup("HEALTH");
        Assert.Contains("sound: SFX_PickUp", Meet(health));
        Assert.False(health.gameObject.activeSelf);
        Assert.True(Car.PickupVFX[0].activeSelf);
        Run("wait 1");
        Assert.InRange(Player.IMG_HealthBar.fillAmount, 0.95f, 1f);

        float speed = Player.Speed_Current;
        Transform fast = Pickup("SPEED");
        Meet(fast);
        // The range allows the 10 from the pickup plus the small acceleration of the one 0.02 s
        // frame that Meet runs.
        Assert.InRange(Player.Speed_Current - speed, 10f, 10.1f);
        // Unlike the other pickups, the speed pickup stays active after it is taken.
        Assert.True(fast.gameObject.activeSelf);

        Transform coin = Pickup("COIN");
        Meet(coin);
        // No tap has paid anything in this race, so the 50 is the worth of one coin pickup.
        Assert.Equal(50, Player.Coins);
        Assert.False(coin.gameObject.activeSelf);

        Transform shield = Pickup("SHIELD");
        Meet(shield);
        Assert.True(Car.IsSheildActive());
        Assert.False(shield.gameObject.activeSelf);
        Assert.True(Car.PickupVFX[1].activeSelf && Car.PickupVFX[2].activeSelf && Car.PickupVFX[3].activeSelf);
    }

    [Fact]
    public void SpaceObjectsLaunchAndComeBack()
    {
        Launch();
        Run("press MainMenu.NewGame_Btn", "wait 5.1");
        SpaceObjects flying = SpaceObjGenerator.instance.SpaceObjs.Single(o => o.IsStart);
        Vector3 start = new Vector3(-150f, 30f, 300f);
        Assert.True(flying.gameObject.activeSelf);
        float farthest = flying.transform.position.x;
        bool back = false;
        // Up to 600 frames of 0.02 s, 12 s in all; the object counts as back once it has passed x
        // 100 and stands at its start again, within the 1e-5 of Vector3 ==.
        for (int frame = 0; frame < 600 && !back; frame++)
        {
            Run("wait 0.02");
            farthest = System.Math.Max(farthest, flying.transform.position.x);
            back = farthest > 100f && flying.transform.position == start;
        }
        Assert.True(back);
    }
}
