/*
 * Runs one endless-run session: after TapStart and a countdown of one second per step, each frame
 * moves the object forward, accelerates, slides the active vehicle between two lanes on taps, and
 * maps speed to ground type, effects, audio, speed bars and achievements. Crossing Dist_Reset
 * rewinds the object and the ground to the origin. Obstacle hits through GetHurt drain health; at
 * zero the run pauses and the results go to the menu, achievements, leaderboards and the save.
 * Continue or ResetGame then prepares the next run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;

public class Player_Vehicle : MonoBehaviour
{
    [Header("Player Properties")]
    public VehicleInfo[] Vehicles;
    /// <summary>
    /// Index into Vehicles, read from PlayerMainInfo.VehicleIndex in Start and ResetGame;
    /// Vehicle_Cur and every call made through it need it in range.
    /// </summary>
    private int _Index_Vehicle;
    public float Health_Max;
    private float _Health_Current;
    /// <summary>
    /// Speed in internal units; the speedometer, the achievements, the final results and the
    /// leaderboard all receive twice this value.
    /// </summary>
    public float Speed_Current;
    public float Acceleration;
    public int Coins;
    public float Distance;
    /// <summary>
    /// GetClickCoinValue reads indices 0 to 12, so this needs at least 13 entries.
    /// </summary>
    public int[] CoinGains;
    public Vector3 StartPos;
    public Vector2 CameraShakeValues;
    public float Dist_Reset;
    /// <summary>
    /// Local position of the right lane; the left lane is its negation, so the two lanes mirror
    /// each other about the parent.
    /// </summary>
    public Vector3 SidePos;
    public float Speed_Side;
    /// <summary>
    /// Length of the hurt state, counted down in Invincible; while it runs, further GetHurt calls
    /// are ignored.
    /// </summary>
    public float Timer_Hurt_Max;
    private float _Timer_Hurt_Cur;
    public bool IsHurt;
    private bool IsMoving;
    public Thruster Env_Debris;
    public GameObject Explosion;
    private readonly float _Speed_Default = 50f;
    private bool IsMoveRight = true;
    private bool _IsPause;
    private bool _IsTapStart;
    private bool _IsHit;
    public BackgroundMovement Background1;

    [Header("Analytics Properties")]
    public AnalyticsTracker AT_Boomerang;
    public AnalyticsTracker AT_Phantom;
    public AnalyticsTracker AT_Unknown;
    /// <summary>
    /// Each flag stays true until the speed first enters its range, so the analytics event fires
    /// once and UpdateLevelsReached learns it is the first time; only ResetGame sets them back, so
    /// Continue does not refire them.
    /// </summary>
    private bool _IsReached_Boomerang_Once = true;
    private bool _IsReached_Phantom_Once = true;
    private bool _IsReached_Unknown_Once = true;

    private VehicleInfo Vehicle_Cur
    {
        get
        {
            return Vehicles[_Index_Vehicle];
        }
    }
    public ClickCoinGenerator CoinGen
    {
        get
        {
            return ClickCoinGenerator.instance;
        }
    }
    public CameraShake CamShake
    {
        get
        {
            return CameraShake.instance;
        }
    }
    public GoogleServiceScript Google
    {
        get
        {
            return GoogleServiceScript.instance;
        }
    }
    public AchievementsController Achievement
    {
        get
        {
            return AchievementsController.instance;
        }
    }
    private GroundGenerator Ground
    {
        get
        {
            return GroundGenerator.instance;
        }
    }
    private RemoteData RD
    {
        get
        {
            return RemoteData.instance;
        }
    }
    public bool IsStartGame
    {
        get
        {
            // The countdown steps 3, 2, 1, 0, -1 once per second after TapStart; play begins at
            // -1, one step after GO! is shown.
            return _CountDown <= -1;
        }
    }
    public Ingame_Menu Menu
    {
        get
        {
            return Ingame_Menu.instance;
        }
    }
    private Game_Audio GA
    {
        get
        {
            return Game_Audio.instance;
        }
    }

    [Header("UI Properties")]
    public Image IMG_HealthBar;
    public float Health_LerpSpeed;
    public Text txt_Countdown;
    public Text TXT_Speedometer;
    public Image IMG_SpeedBar1;
    public Image IMG_SpeedBar2;
    public Image IMG_SpeedBar3;
    public float Speed_Lerp;
    public Vector2 SpeedRange1;
    public Vector2 SpeedRange2;
    public Vector2 SpeedRange3;
    public Text TXT_Coins;
    public Text TXT_Distance;

    /// <summary>
    /// Countdown state; both must be back at 3 and 1 before TapStart, which Continue and ResetGame
    /// ensure.
    /// </summary>
    private int _CountDown = 3;
    private float _Timer = 1f;

    public static Player_Vehicle instance;

    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // The vehicle index has to be read before Vehicle_Cur is used at the end of Start.
        Health_Max = PlayerMainInfo.Health_Max;

        _Health_Current = Health_Max;
        Acceleration = PlayerMainInfo.Acceleration;
        Speed_Side = PlayerMainInfo.Speed_Side;
        _Index_Vehicle = PlayerMainInfo.VehicleIndex;
        Speed_Current = _Speed_Default;

        UpdateSpeedRangeValue();

        GA.PlayAmbience();

        Vehicle_Cur.gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing advances until TapStart, and while _IsPause is set after death the whole run is
        // frozen, distance included.
        if (_IsTapStart)
        {
            if (!IsStartGame)
            {
                Count_CountDown();
            }
            else
            {
                if (!_IsPause)
                {
                    Moving_Vehicle();
                    TurnVehicle();
                    UpdateSpeed();

                    if (transform.position.z >= Dist_Reset)
                    {
                        CheckPosCon();
                    }

                    if (IsHurt)
                    {
                        Invincible();
                    }

                    if (IMG_HealthBar.fillAmount != HealthPer())
                    {
                        UpdateHealth();
                    }

                    // Example: at an internal speed of 50 for two seconds this adds 100, shown as
                    // 100KM.
                    Distance += Speed_Current * Time.deltaTime;

                    UpdateDistCoinText();

                    Achievement.UpdateDistance_Race(Distance);
                }
            }
        }
    }

    /// <summary>
    /// Builds three adjacent ranges from remote values; with Speed1 100, Speed2 200 and Speed3 300
    /// they are 0 to 100, 100 to 200 and 200 to 300, and faster speeds reach the last branch of
    /// UpdateSpeed.
    /// </summary>
    private void UpdateSpeedRangeValue()
    {
        SpeedRange1.x = 0;
        SpeedRange1.y = RD.Speed1;

        SpeedRange2.x = RD.Speed1;
        SpeedRange2.y = RD.Speed2;

        SpeedRange3.x = RD.Speed2;
        SpeedRange3.y = RD.Speed3;
    }

    private void UpdateDistCoinText()
    {
        TXT_Coins.text = "COIN: " + Coins.ToString();
        TXT_Distance.text = "DIST: " + Distance.ToString("F0") + "KM";
    }

    private void UpdateSpeed()
    {
        TXT_Speedometer.text = (Speed_Current * 2f).ToString("F0");

        // Ranges are tested in order with inclusive upper bounds; with the example bounds of 100,
        // 200 and 300, a speed of 150 picks the second branch and 300.5 the fourth.
        if (Speed_Current <= SpeedRange1.y)
        {
            Ground.SetGroundType(1);

            PlayThruster(0);
            PlayDebris(0);

            // Eases the current bar toward its fill fraction while lower bars show full and higher
            // ones empty.
            IMG_SpeedBar1.fillAmount = Mathf.Lerp(IMG_SpeedBar1.fillAmount, SpeedPer(SpeedRange1), Speed_Lerp * Time.deltaTime);
            IMG_SpeedBar2.fillAmount = 0;
            IMG_SpeedBar3.fillAmount = 0;
        }
        else if(Speed_Current > SpeedRange2.x && Speed_Current <= SpeedRange2.y)
        {
            Ground.SetGroundType(2);
            GA.PlayBoomerang();
            PlayThruster(1);
            PlayDebris(1);

            IMG_SpeedBar2.fillAmount = Mathf.Lerp(IMG_SpeedBar2.fillAmount, SpeedPer(SpeedRange2), Speed_Lerp * Time.deltaTime);
            IMG_SpeedBar1.fillAmount = 1f;
            IMG_SpeedBar3.fillAmount = 0;
            // Called every frame in this range; the last argument tells whether this is the first
            // frame here in the run, and the third whether vehicle index 1 is in use.
            Achievement.UpdateLevelsReached(1, _IsHit, _Index_Vehicle == 1, _IsReached_Boomerang_Once);

            if (PlayerMainInfo.IsAnalytics && _IsReached_Boomerang_Once)
            {
                AT_Boomerang.TriggerEvent();
            }

            // Cleared after the first frame in range, so the block above runs once until
            // ResetGame.
            _IsReached_Boomerang_Once = false;
        }
        else if(Speed_Current > SpeedRange3.x && Speed_Current <= SpeedRange3.y)
        {
            Ground.SetGroundType(3);
            GA.PlayPhantom();
            PlayThruster(2);
            PlayDebris(2);

            IMG_SpeedBar3.fillAmount = Mathf.Lerp(IMG_SpeedBar3.fillAmount, SpeedPer(SpeedRange3), Speed_Lerp * Time.deltaTime);
            IMG_SpeedBar1.fillAmount = 1f;
            IMG_SpeedBar2.fillAmount = 1f;

            Achievement.UpdateLevelsReached(2, _IsHit, _Index_Vehicle == 1, _IsReached_Phantom_Once);

            if (PlayerMainInfo.IsAnalytics && _IsReached_Phantom_Once)
            {
                AT_Phantom.TriggerEvent();
            }

            _IsReached_Phantom_Once = false;
        }
        else
        {
            // Past the top range the ground types cycle and all bars show full;
            // StartCyclingGround is called every frame in this state.
            Ground.StartCyclingGround();
            GA.PlayUnknown();
            PlayThruster(2);
            PlayDebris(2);

            IMG_SpeedBar1.fillAmount = 1f;
            IMG_SpeedBar2.fillAmount = 1f;
            IMG_SpeedBar3.fillAmount = 1f;

            Achievement.UpdateLevelsReached(3, _IsHit, _Index_Vehicle == 1, _IsReached_Unknown_Once);

            if (PlayerMainInfo.IsAnalytics && _IsReached_Unknown_Once)
            {
                AT_Unknown.TriggerEvent();
            }

            _IsReached_Unknown_Once = false;
        }

        Achievement.UpdateSpeed(Speed_Current * 2f);
    }

    /// <summary>
    /// UpdateSpeed calls this every frame, so ThrusterPlay runs only when the requested index
    /// differs from the one in use.
    /// </summary>
    private void PlayThruster(int index)
    {
        if(Vehicle_Cur.PlasmaIndex != index)
        {
            Vehicle_Cur.ThrusterPlay(index);
        }
    }

    private void PlayDebris(int index)
    {
        if (Env_Debris.Index_Cur != index)
        {
            Env_Debris.PlayPlasmaSet(index);
        }
    }

    private void PlayDebris_NOSTOP(int index)
    {
        if (Env_Debris.Index_Cur != index)
        {
            Env_Debris.PlayPlasmaSet_NOSTOP(index);
        }
    }

    /// <summary>
    /// Fraction of the way through a range: with 100 to 200 and a speed of 150 this is 0.5.
    /// </summary>
    private float SpeedPer(Vector2 range)
    {
        return (Speed_Current - range.x) / (range.y - range.x);
    }

    private void UpdateHealth()
    {
        IMG_HealthBar.fillAmount = Mathf.Lerp(IMG_HealthBar.fillAmount, HealthPer(), Health_LerpSpeed * Time.deltaTime);
    }

    private float HealthPer()
    {
        return _Health_Current / Health_Max;
    }

    /// <summary>
    /// Ends the hurt state once its timer runs out; GetHurt ignores hits until then.
    /// </summary>
    private void Invincible()
    {
        _Timer_Hurt_Cur -= Time.deltaTime;
        if(_Timer_Hurt_Cur <= 0)
        {
            IsHurt = false;
            Vehicle_Cur.HurtVehicle(false);
        }
    }

    /// <summary>
    /// A tap flips the target lane and pays coins for the current speed; MoveTowards then slides
    /// the vehicle a step per frame until it sits exactly on SidePos or -SidePos, with
    /// TurnVehicle's first flag set while heading right, its second while heading left, both
    /// cleared on arrival.
    /// </summary>
    private void TurnVehicle()
    {
        if (Input.GetMouseButtonDown(0))
        {
            IsMoving = true;
            IsMoveRight = !IsMoveRight;
            Coins += GetClickCoinValue();
            CoinGen.ShowReward(GetClickCoinValue().ToString() + "+");
            GA.PlayTurn();
        }

        if (IsMoving)
        {
            if (IsMoveRight)
            {
                if (Vehicle_Cur.transform.localPosition != SidePos)
                {
                    Vehicle_Cur.transform.localPosition = Vector3.MoveTowards(Vehicle_Cur.transform.localPosition, SidePos, Speed_Side * Time.deltaTime);
                    Vehicle_Cur.TurnVehicle(true, false);
                }
                else
                {
                    IsMoving = false;
                    Vehicle_Cur.TurnVehicle(false, false);
                }
            }
            else
            {
                if (Vehicle_Cur.transform.localPosition != -SidePos)
                {
                    Vehicle_Cur.transform.localPosition = Vector3.MoveTowards(Vehicle_Cur.transform.localPosition, -SidePos, Speed_Side * Time.deltaTime);
                    Vehicle_Cur.TurnVehicle(false, true);
                }
                else
                {
                    IsMoving = false;
                    Vehicle_Cur.TurnVehicle(false, false);
                }
            }
        }
    }

    /// <summary>
    /// Speed bands use the internal value with inclusive upper bounds: 250 falls in 200 to 300 and
    /// returns CoinGains[2], and anything above 1000 returns CoinGains[12].
    /// </summary>
    private int GetClickCoinValue()
    {
        if(Speed_Current <= 100)
        {
            return CoinGains[0];
        }
        else if(Speed_Current > 100 && Speed_Current <= 200)
        {
            return CoinGains[1];
        }
        else if (Speed_Current > 200 && Speed_Current <= 300)
        {
            return CoinGains[2];
        }
        else if (Speed_Current > 300 && Speed_Current <= 350)
        {
            return CoinGains[3];
        }
        else if (Speed_Current > 350 && Speed_Current <= 400)
        {
            return CoinGains[4];
        }
        else if (Speed_Current > 400 && Speed_Current <= 450)
        {
            return CoinGains[5];
        }
        else if (Speed_Current > 450 && Speed_Current <= 500)
        {
            return CoinGains[6];
        }
        else if (Speed_Current > 500 && Speed_Current <= 600)
        {
            return CoinGains[7];
        }
        else if (Speed_Current > 600 && Speed_Current <= 700)
        {
            return CoinGains[8];
        }
        else if (Speed_Current > 700 && Speed_Current <= 800)
        {
            return CoinGains[9];
        }
        else if (Speed_Current > 800 && Speed_Current <= 900)
        {
            return CoinGains[10];
        }
        else if (Speed_Current > 900 && Speed_Current <= 1000)
        {
            return CoinGains[11];
        }
        else if(Speed_Current > 1000)
        {
            return CoinGains[12];
        }

        // Reached only when Speed_Current is NaN, since the bands above cover every other value.
        return 0;
    }

    /// <summary>
    /// Rewinds the player to the origin, moves the ground back with it and then picks the next
    /// ground section.
    /// </summary>
    private void CheckPosCon()
    {
        if (transform.position.z >= Dist_Reset)
        {
            ResetPos();
            GroundGenerator.instance.ResetGroundPos();           
            GroundGenerator.instance.SelectGround();
        }
    }

    /// <summary>
    /// Moves along the object's own z axis, using the speed from before this frame's acceleration.
    /// </summary>
    private void Moving_Vehicle()
    {
        transform.Translate(0f, 0f, Speed_Current * Time.deltaTime);
        // Acceleration is a gain per second, so the speed grows alike at any frame rate.
        Speed_Current += Acceleration * Time.deltaTime;
    }

    /// <summary>
    /// Each call either counts the timer down or, once it is at or below zero, resets it to one
    /// second and steps the count: 2 and 1 show their number and play a cue, 0 shows GO!, and -1
    /// hides the text and starts the thruster audio and background.
    /// </summary>
    private void Count_CountDown()
    {
        if (_Timer <= 0f)
        {
            _Timer = 1f;
            _CountDown -= 1;

            if (_CountDown > 0)
            {
                txt_Countdown.text = _CountDown.ToString();

                if(_CountDown == 2)
                {
                    GA.Play2();
                }
                else if(_CountDown == 1)
                {
                    GA.Play1();
                }
            }
            else if (_CountDown == 0)
            {
                txt_Countdown.text = "GO!";
                GA.PlayGO();
            }

            if (IsStartGame)
            {
                txt_Countdown.gameObject.SetActive(false);
                GA.PlayThruster();
                Background1.IsStart = true;
            }
        }
        else
        {
            _Timer -= Time.deltaTime;
        }
    }

    private void ExplosionAnim(bool IsPlay)
    {
        if (IsPlay)
        {
            Explosion.transform.position = Vehicle_Cur.transform.position;
            Explosion.SetActive(true);
        }
        else
        {
            Explosion.SetActive(false);
        }
    }

    /// <summary>
    /// Hits are ignored during the hurt state; a hit with the shield active removes the shield
    /// instead of health, but still starts the hurt timer and shakes the camera.
    /// </summary>
    public void GetHurt()
    {
        if (!IsHurt)
        {
            if (PlayerMainInfo.IsVibration)
            {
                Handheld.Vibrate();
            }

            _IsHit = true;
            IsHurt = true;
            _Timer_Hurt_Cur = Timer_Hurt_Max;
            Vehicle_Cur.HurtVehicle(true);

            if (!Vehicle_Cur.IsSheildActive())
            {
                // Each unshielded hit costs one health point whatever Health_Max is.
                _Health_Current = _Health_Current <= 0 ? 0 : _Health_Current -1;
            }
            else
            {
                Vehicle_Cur.SetShieldActive(false);
            }

            CamShake.ShakeOnce(CameraShakeValues.x, CameraShakeValues.y);
            
            // Death freezes the run through _IsPause, stops the effects, swaps the vehicle for the
            // explosion and starts the menu's delay timer, then reports the results.
            if(_Health_Current <= 0)
            {
                _IsPause = true;
                Background1.IsStart = false;
                Env_Debris.StopAll();
                Vehicle_Cur.ForceStopAll();
                Vehicle_Cur.PickupVFX_StopAll();
                ExplosionAnim(true);
                Vehicle_Cur.gameObject.SetActive(false);
                GA.StopThruster();
                GA.PlayExplosion();
                GA.PlayFire();
                Menu.StartDelayTimer();

                // Speed_Current now holds the displayed value and Continue halves it back: 123.4
                // becomes Ceil(246.8) = 247 here, and Continue later makes it Ceil(123.5) = 124.
                Speed_Current = Mathf.Ceil(Speed_Current * 2f);
                Distance = Mathf.Ceil(Distance);
                // Bonus coins: with a distance of 1234 and a reported speed of 247 this adds 12 +
                // 123 = 135.
                Coins += (int)(Distance / 100f) + (int)(Speed_Current / 2f);

                Menu.UpdateDets(Speed_Current, Distance, Coins);

                if (PlayerMainInfo.IsAnalytics)
                {
                    string vehicleAnalyticName = PlayerMainInfo.GetVehicleName() + "_Info";
                    Analytics.CustomEvent(vehicleAnalyticName, new Dictionary<string, object>()
                    {
                        { "Speed", Speed_Current },
                        { "Distance", Distance },
                        { "Coins", Coins },
                    });
                }

                Achievement.UpdateCoins(Coins);
                Achievement.UpdateDistance_Total(Distance);
                Achievement.UpdateDeath();
                // These literals are the ids GoogleServiceScript reads ranks from; the call does
                // nothing while signed out.
                Google.AddScoreToLeaderboard("LEADERBOARD_ID_SPEED_PLACEHOLDER", (long)Speed_Current);
                Google.AddScoreToLeaderboard("LEADERBOARD_ID_DISTANCE_PLACEHOLDER", (long)Distance);
                Menu.UpdateRanks();
                PlayerMainInfo.SaveGame();
            }
            else
            {
                GA.PlayHurt();
            }
        }
    }

    /// <summary>
    /// Same lane switch as a tap, without the coin reward or turn sound.
    /// </summary>
    public void PushVehicle()
    {
        IsMoving = true;
        IsMoveRight = !IsMoveRight;
        Achievement.UpdatePush();
    }

    /// <summary>
    /// Starts the countdown that Update runs from the next frame.
    /// </summary>
    public void TapStart()
    {
        _IsTapStart = true;
        txt_Countdown.text = "3";
        GA.Play3();
    }

    /// <summary>
    /// Health is capped at Health_Max: with 2 of 3 and a gain of 5 it becomes 3.
    /// </summary>
    public void IncreaseHealth(float Health)
    {
        _Health_Current = _Health_Current + Health < Health_Max ? _Health_Current + Health : Health_Max;
        
        CoinGen.ShowReward(Health.ToString("F0") + " HEALTH +");
        Achievement.UpdateItems(3);
    }

    public void IncreaseSpeed(float Speed)
    {
        Speed_Current += Speed;

        CoinGen.ShowReward(Speed.ToString("F0") + " KM/H +");

        Achievement.UpdateItems(4);
    }

    public void IncreaseCoin(float Coin)
    {
        Coins += Mathf.RoundToInt(Coin);
        CoinGen.ShowReward(Coin.ToString("F0") + " +");

        Achievement.UpdateItems(1);
    }

    public void AddShield()
    {
        Vehicle_Cur.SetShieldActive(true);
        CoinGen.ShowReward("1 SHEILD +");
        Achievement.UpdateItems(2);
    }

    public void PickupVFX_Play(int type)
    {
        Vehicle_Cur.PickupVFX_Play(type);
        GA.PlayPickUp();
    }

    /// <summary>
    /// Resumes after death without starting over: Distance, vehicle choice and the once-per-run
    /// flags are kept, while health, coins, the countdown and position are reset and speed returns
    /// to internal units.
    /// </summary>
    public void Continue()
    {
        _IsTapStart = false;
        Ingame_Menu.instance.TapToStartVisible(true);
        _CountDown = 3;
        _Timer = 1f;
        Health_Max = PlayerMainInfo.Health_Max;
        _Health_Current = Health_Max;

        ResetStartPos();
        ExplosionAnim(false);
        GA.StopFire();
        txt_Countdown.text = "TAP TO START";
        Vehicle_Cur.HurtVehicle(false);

        Coins = 0;

        UpdateDistCoinText();

        Speed_Current = Mathf.Ceil(Speed_Current / 2f);

        _IsPause = false;
        txt_Countdown.gameObject.SetActive(true);
        // The vehicle is placed at x 4.5 with IsMoveRight true, so the first tap sends it toward
        // -SidePos.
        Vehicle_Cur.transform.position = new Vector3(4.5f, 0, StartPos.z);
        IsMoveRight = true;

        Vehicle_Cur.TurnVehicle(false, false);
        Vehicle_Cur.gameObject.SetActive(true);
    }

    /// <summary>
    /// Full restart for a new run: unlike Continue, this rereads PlayerMainInfo so a changed
    /// vehicle or stats apply, and clears distance, speed, the hit flag and the first-reach flags.
    /// </summary>
    public void ResetGame()
    {
        _IsTapStart = false;
        Ingame_Menu.instance.TapToStartVisible(true);
        _CountDown = 3;
        _Timer = 1f;
        _IsHit = false;

        _IsReached_Boomerang_Once = true;
        _IsReached_Phantom_Once = true;
        _IsReached_Unknown_Once = true;

        Health_Max = PlayerMainInfo.Health_Max;
        _Health_Current = Health_Max;
        Acceleration = PlayerMainInfo.Acceleration;
        Speed_Side = PlayerMainInfo.Speed_Side;
        // Set before Vehicle_Cur is used below, so the calls that follow reach the newly chosen
        // vehicle.
        _Index_Vehicle = PlayerMainInfo.VehicleIndex;

        ResetStartPos();
        ExplosionAnim(false);
        GA.StopFire();
        txt_Countdown.text = "TAP TO START";
        Vehicle_Cur.HurtVehicle(false);

        Speed_Current = _Speed_Default;

        Coins = 0;
        Distance = 0;

        _IsPause = false;
        txt_Countdown.gameObject.SetActive(true);

        UpdateDistCoinText();

        TXT_Speedometer.text = "0";
        IMG_SpeedBar1.fillAmount = 0;
        IMG_SpeedBar2.fillAmount = 0;
        IMG_SpeedBar3.fillAmount = 0;

        GA.ResetGameAudio();

        Vehicle_Cur.transform.position = new Vector3(4.5f, 0, StartPos.z);
        IsMoveRight = true;

        Vehicle_Cur.TurnVehicle(false, false);
        Vehicle_Cur.gameObject.SetActive(true);
    }

    /// <summary>
    /// Used when the z limit is reached and by a ResetPos trigger; both callers also rewind the
    /// ground.
    /// </summary>
    public void ResetPos()
    {
        transform.position = Vector3.zero;
    }

    public void ResetStartPos()
    {
        transform.position = StartPos;
    }
}
