/*
 * Builds each scene in code as a tree of GameObjects: it adds components, sets their public fields
 * and tuning values, and parents objects so that hiding a panel hides everything under it. Program
 * registers LoadScreen, MainMenu and Race as scenes 0, 1 and 2. Each builder sets its fields by
 * hand first and then calls Fill, because Fill only touches public fields that are still null. It
 * creates them by reflection, so a hand-set field always wins. Race then moves some of the objects
 * that Fill made, so those moves must come after the Fill call.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

/// <summary>
/// The three scenes, built in code with the components, references and tuning values that a scene
/// would hold. Plain UI objects and sounds that a script leaves empty are filled by Fill; art is a
/// blank object.
/// </summary>
public static class Scenes
{
    public static void LoadScreen()
    {
        Add<LoadScreen>(Obj("LoadScreen")).Timer = 2f;
        Add<Text>(Obj("txt_Loading")).text = "LOADING";
    }

    public static void MainMenu()
    {
        // The panels are created inactive under the canvas. Only the menu's own object starts
        // visible.
        Transform canvas = Obj("Canvas").transform;
        GameObject main = Obj("MainMenu", canvas);
        MainMenu menu = Add<MainMenu>(main);
        menu.Shop = Obj("Shop", canvas, false);
        menu.SettingsMenu = Obj("SettingsMenu", canvas, false);
        menu.AboutUs = Obj("AboutUs", canvas, false);
        menu.ThankYouMenu = Obj("ThankYouMenu", canvas, false);
        menu.StoreMenu = Obj("StoreMenu", canvas, false);
        // The texts are parented to their panels, so showing or hiding ThankYouMenu or StoreMenu
        // carries them along.
        menu.txt_ThankYouMessage = Add<Text>(Obj("txt_ThankYouMessage", menu.ThankYouMenu.transform));
        menu.txt_ThankYouMessage.text = "THANK YOU FOR YOUR PURCHASE";
        menu.txt_ErrorMsg = Add<Text>(Obj("txt_ErrorMsg", menu.ThankYouMenu.transform));
        menu.txt_NoAdsDetails = Add<Text>(Obj("txt_NoAdsDetails", menu.StoreMenu.transform));
        menu.txt_NoAds = Add<Text>(Obj("txt_NoAds", main.transform));
        menu.txt_NoAds.text = "NO ADS";
        menu.col_SignIn = Color.green;
        menu.col_SignOut = Color.red;
        // Runs after every hand-set field above, so only the menu's remaining null UI, sound and
        // tracker fields get new objects, placed under the MainMenu object.
        Fill(menu);

        // Each sub-menu script sits on its own inactive panel and gets the MainMenu object as a
        // back-reference before Fill runs.
        ShopMenu shop = Add<ShopMenu>(menu.Shop);
        shop.MainMenu = main;
        Fill(shop);
        SettingMenu settings = Add<SettingMenu>(menu.SettingsMenu);
        settings.MainMenu = main;
        Fill(settings);
        AboutUsMenu about = Add<AboutUsMenu>(menu.AboutUs);
        about.MainMenu = main;
        Fill(about);

        // AdController and MusicPlayer keep their first copy across scene loads and destroy later
        // ones in Awake. When this scene is built again, the new copies of those two remove
        // themselves.
        Fill(Add<GUI_Audio>(Obj("GUI_Audio")));
        Add<GoogleServiceScript>(Obj("GoogleService"));
        Fill(Add<MusicPlayer>(Obj("MusicPlayer")));
        Add<AdController>(Obj("AdController"));
        Add<IAPController>(Obj("IAPController"));
        Add<RateUsScript>(Obj("RateUs"));
    }

    public static void Race()
    {
        Add<CameraShake>(Obj("Camera"));
        Add<RemoteData>(Obj("RemoteData"));
        Fill(Add<Game_Audio>(Obj("Game_Audio")));
        Add<AchievementsController>(Obj("Achievements"));
        Add<RateUsScript>(Obj("RateUs"));

        // The HUD (UI) and the in-game menu, which holds the continue offer (Ad) and the results.
        GameObject canvas = Obj("Canvas");
        // HUD objects go under UI, which starts active. The in-game menu starts hidden, and Ad and
        // DetailMenu are nested under it.
        Ingame_Menu menu = Add<Ingame_Menu>(canvas);
        menu.UI = Obj("UI", canvas.transform);
        menu.TapToStart = Obj("TapToStart", menu.UI.transform);
        menu.InGameMenu = Obj("InGameMenu", canvas.transform, false);
        menu.Ad = Obj("Ad", menu.InGameMenu.transform, false);
        menu.DetailMenu = Obj("DetailMenu", menu.InGameMenu.transform, false);
        menu.img_Bar_Counter = Add<Image>(Obj("img_Bar_Counter", menu.Ad.transform));
        menu.bar_Speed = 0.2f;
        menu.Delay_Timer_Max = 1.5f;
        menu.Normal = Color.white;
        menu.Record = Color.green;
        // One tracker per vehicle. Index i pairs with PlayerMainInfo.Vehicle_Names[i], which
        // therefore needs at least six entries.
        menu.AT_Retry = new AnalyticsTracker[6];
        for (int i = 0; i < 6; i++)
        {
            menu.AT_Retry[i] = Add<AnalyticsTracker>(Obj("AT_Retry_" + PlayerMainInfo.Vehicle_Names[i], canvas.transform));
        }
        // Every object Fill makes here lands under DetailMenu.
        Fill(menu, menu.DetailMenu.transform);
        // The next four lines move Menu, Menu_NoAd, RewardMenu and RateMenu out of DetailMenu.
        // These fields must be ones Fill created just above, or they would be null here. Fill
        // makes GameObject fields inactive, so all four stay hidden.
        menu.Menu.transform.parent = menu.InGameMenu.transform;
        menu.Menu_NoAd.transform.parent = menu.InGameMenu.transform;
        menu.RewardMenu.transform.parent = canvas.transform;
        menu.RateMenu.transform.parent = canvas.transform;
        ClickCoinGenerator coinGen = Add<ClickCoinGenerator>(menu.UI);
        coinGen.Labels = new Text[3];
        for (int i = 0; i < 3; i++)
        {
            // The three reward labels start hidden, with names txt_Reward1 to txt_Reward3.
            coinGen.Labels[i] = Add<Text>(Obj("txt_Reward" + (i + 1), menu.UI.transform, false));
        }

        // Starting at X -50 and moving 2 units a second, the backdrop passes End_X 50 after 50
        // seconds and resets.
        BackgroundMovement backdrop = Add<BackgroundMovement>(Obj("Backdrop"));
        backdrop.transform.position = new Vector3(-50f, 0f, 500f);
        backdrop.Speed = 2f;
        backdrop.End_X = 50f;
        SpaceObjGenerator spaceGen = Add<SpaceObjGenerator>(Obj("SpaceObjects"));
        spaceGen.Timer = 5f;
        // Each space object starts at X -150 and moves 40 a second toward End_X 150. A crossing of
        // 300 units therefore takes 7.5 seconds.
        spaceGen.SpaceObjs = new SpaceObjects[] { SpaceObj<SpaceObjects>("Planet"), SpaceObj<SpaceObjects>("Comet"), SpaceObj<SpaceObjectRot>("Station") };
        // The cast holds only because index 2 of the array above was built as a SpaceObjectRot.
        SpaceObjectRot station = (SpaceObjectRot)spaceGen.SpaceObjs[2];
        station.RotateModel = Obj("Model", station.transform);
        station.Rotate_Z = 60f;

        Ground();
        // The player's HUD fields are filled under the UI object built above.
        Player(menu.UI.transform, backdrop);
    }

    /// <summary>Three ground types of six tiles (one a pickup tile each), and the pools that fill them.</summary>
    private static void Ground()
    {
        GroundGenerator ground = Add<GroundGenerator>(Obj("Ground"));
        ground.GroundOffset_Z = 100f;
        // Each ground type gets six tiles from Tiles, and four pools of colliders serve as
        // obstacles and blowers.
        ground.NumberOfGround = 5;
        ground.PickUp_Max = 3;
        ground.GroundSelected_List = new List<GameObject>();
        ground.GroundAvailable_List = Tiles(1);
        ground.GroundAvailable_List2 = Tiles(2);
        ground.GroundAvailable_List3 = Tiles(3);
        ground.Obstacles = Pool("Obstacles", "Obstacle", 12, new Vector3(3f, 3f, 6f));
        ground.Obstacles2 = Pool("Obstacles2", "Obstacle", 12, new Vector3(3f, 3f, 6f));
        ground.Obstacles3 = Pool("Obstacles3", "Obstacle", 12, new Vector3(3f, 3f, 6f));
        // At 12 units wide, a blower spans both lanes at X 4.5 and -4.5, unlike the 3-wide
        // obstacles.
        ground.Blowers = Pool("Blowers", "Blower", 4, new Vector3(12f, 3f, 6f));
        ground.Pickups = Obj("Pickups").transform;
        PickUp_Info.PickUpType[] kinds = { PickUp_Info.PickUpType.HEALTH, PickUp_Info.PickUpType.SPEED, PickUp_Info.PickUpType.SHIELD, PickUp_Info.PickUpType.COIN };
        float[] amounts = { 1f, 10f, 0f, 50f };
        // With i % 4, the eight pickups cycle through the four kinds, two of each. For example, i
        // = 5 gives SPEED with an Amount of 10. kinds and amounts must stay the same length and in
        // the same order.
        for (int i = 0; i < 8; i++)
        {
            GameObject pickup = Obj("Pickup_" + kinds[i % 4], ground.Pickups, false);
            GameObject item = Obj("Item", pickup.transform);
            // The tag and collider sit on the Item child. The Pickup_ parent starts inactive.
            item.tag = "Pickup";
            Add<Collider>(item).size = new Vector3(3f, 3f, 6f);
            PickUp_Info info = Add<PickUp_Info>(item);
            info.pickUp = kinds[i % 4];
            info.Amount = amounts[i % 4];
        }
    }

    private static List<GameObject> Tiles(byte type)
    {
        List<GameObject> tiles = new List<GameObject>();
        for (int i = 0; i < 6; i++)
        {
            // Tiles are root objects that start inactive and are named by type and index, for
            // example Ground2_3. Only the last tile (i == 5) is marked as a pickup tile.
            GameObject tile = Obj("Ground" + type + "_" + i, null, false);
            GroundInfo info = Add<GroundInfo>(tile);
            info.GroundType = type;
            info.IsPickUp = i == 5;
            info.Points = Obj("Points", tile.transform).transform;
            // One point on each lane, staggered so that a lane is always free.
            Obj("Point1", info.Points).transform.localPosition = new Vector3(4.5f, 0f, 25f);
            Obj("Point2", info.Points).transform.localPosition = new Vector3(-4.5f, 0f, 75f);
            info.Points_Blower = Obj("Points_Blower", tile.transform).transform;
            // The single blower point sits at the lane centre, X 0, halfway along the tile.
            Obj("Point", info.Points_Blower).transform.localPosition = new Vector3(0f, 0f, 50f);
            info.Objs = Obj("Objs", tile.transform).transform;
            tiles.Add(tile);
        }
        return tiles;
    }

    /// <summary>
    /// Creates count inactive children, each named and tagged with tag and given a box Collider of
    /// the given size, under one root object whose Transform is returned.
    /// </summary>
    private static Transform Pool(string name, string tag, int count, Vector3 size)
    {
        Transform pool = Obj(name).transform;
        for (int i = 0; i < count; i++)
        {
            GameObject o = Obj(tag, pool, false);
            o.tag = tag;
            Add<Collider>(o).size = size;
        }
        return pool;
    }

    /// <summary>The player with the six vehicles, one shown at a time, and its HUD.</summary>
    private static void Player(Transform hud, BackgroundMovement backdrop)
    {
        Player_Vehicle player = Add<Player_Vehicle>(Obj("Player"));
        player.StartPos = Vector3.zero;
        // SidePos X 4.5 matches the lane positions on the tiles. Every vehicle is placed there
        // locally.
        player.SidePos = new Vector3(4.5f, 0f, 0f);
        player.Dist_Reset = 100f;
        player.Timer_Hurt_Max = 1f;
        player.CameraShakeValues = new Vector2(0.3f, 0.3f);
        player.CoinGains = new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 12, 15, 20 };
        player.Health_LerpSpeed = 5f;
        player.Speed_Lerp = 5f;
        player.Env_Debris = Effects(Obj("Env_Debris"));
        player.Explosion = Obj("Explosion", null, false);
        player.Background1 = backdrop;
        player.Vehicles = new VehicleInfo[6];
        // Six vehicles start inactive. Each has a 2x2x4 trigger collider and a Player_Detector,
        // and has its four pickup effects hidden.
        for (int i = 0; i < 6; i++)
        {
            GameObject car = Obj(PlayerMainInfo.Vehicle_Names[i], player.transform, false);
            car.transform.localPosition = player.SidePos;
            Collider box = Add<Collider>(car);
            box.isTrigger = true;
            box.size = new Vector3(2f, 2f, 4f);
            Add<Player_Detector>(car);
            VehicleInfo vehicle = Add<VehicleInfo>(car);
            vehicle.Model = Obj("Model", car.transform).transform;
            vehicle.Thrusters = Effects(Obj("Thrusters", car.transform));
            vehicle.HurtEffect = Obj("Hurt", car.transform, false);
            vehicle.Shield = Obj("Shield", car.transform, false);
            vehicle.PickupVFX = new GameObject[4];
            for (int k = 0; k < 4; k++)
            {
                vehicle.PickupVFX[k] = Obj("PickupVFX" + k, car.transform, false);
            }
            player.Vehicles[i] = vehicle;
        }
        // These assignments must follow Fill. txt_Countdown and the three speed bars exist only
        // once Fill has created them under the HUD.
        Fill(player, hud);
        player.txt_Countdown.text = "TAP TO START";
        player.IMG_SpeedBar1.fillAmount = 0f;
        player.IMG_SpeedBar2.fillAmount = 0f;
        player.IMG_SpeedBar3.fillAmount = 0f;
    }

    /// <summary>Three sets of effects, one a stage.</summary>
    private static Thruster Effects(GameObject holder)
    {
        // Three plasma sets, all created inactive under the holder.
        Thruster thruster = Add<Thruster>(holder);
        thruster.PlasmaSets = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            thruster.PlasmaSets[i] = Obj("Set" + i, holder.transform, false);
        }
        return thruster;
    }

    private static T SpaceObj<T>(string name) where T : SpaceObjects, new()
    {
        T o = Add<T>(Obj(name, null, false));
        o.transform.position = new Vector3(-150f, 30f, 300f);
        o.Speed = 40f;
        o.End_X = 150f;
        return o;
    }

    /// <summary>
    /// A null parent makes a root object. Passing active false creates it hidden.
    /// </summary>
    private static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        GameObject o = new GameObject(name);
        o.transform.parent = parent;
        o.SetActive(active);
        return o;
    }

    private static T Add<T>(GameObject o) where T : Component, new()
    {
        return o.AddComponent<T>();
    }

    /// <summary>
    /// Gives each plain UI object, sound or analytics tracker that the script leaves empty a new object
    /// named after its field, under the given parent (the script's own object by default). Panels start
    /// hidden.
    /// </summary>
    private static void Fill(MonoBehaviour script, Transform under = null)
    {
        // Only public instance fields are considered. Fields of any type other than the six listed
        // stay null. GameObject fields are created inactive, while the component fields get active
        // objects.
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.GetValue(script) != null) { continue; }
            Transform parent = under ?? script.transform;
            if (f.FieldType == typeof(GameObject)) { f.SetValue(script, Obj(f.Name, parent, false)); }
            else if (f.FieldType == typeof(Text)) { f.SetValue(script, Add<Text>(Obj(f.Name, parent))); }
            else if (f.FieldType == typeof(Image)) { f.SetValue(script, Add<Image>(Obj(f.Name, parent))); }
            else if (f.FieldType == typeof(AudioSource)) { f.SetValue(script, Add<AudioSource>(Obj(f.Name, parent))); }
            else if (f.FieldType == typeof(AnalyticsTracker)) { f.SetValue(script, Add<AnalyticsTracker>(Obj(f.Name, parent))); }
            else if (f.FieldType == typeof(ScrollRect)) { f.SetValue(script, Add<ScrollRect>(Obj(f.Name, parent))); }
        }
    }
}
