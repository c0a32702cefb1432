/*
 * Controls one runner cat for a whole stage run. Start finds scene objects and managers by name,
 * initSkill turns the RunEffect list into stats and timer coroutines, and Update runs each frame
 * to test the ground, read keys and touches, size the collider, place effect sprites and catch
 * falls. OnTriggerEnter2D applies damage, pickups, heaven balls and friend markers, changing the
 * HP, score, coin and collect counters that the digit sprites, HPManager and ReportData read. Most
 * skills are coroutines that count time in 0.1 s steps only while the run is not paused, dead or
 * passed, and then restart themselves to form cycles. Pause, Resume, Rocket, Die and Pass set the
 * scroll speeds of the gain and background managers. Pass, or Die once no revive is taken, leads
 * to goReport, which fills ReportData and then loads the report scene, opens a connection error or
 * sends the result to the server.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using ChartboostSDK;

/// <summary>
/// Sits on the cat's sprite object, whose Animator is anim. Player, found by name from CatIndex, is
/// the object whose Rigidbody2D and position the jump, fall and hole-save code drive.
/// transform.parent is pushed by Fly and read by Update_Heaven.
/// </summary>
public class CatAction : MonoBehaviour
{
    /// <summary>
    /// Vertical offsets added to Player's y to place groundCheck for the ground linecast. Start
    /// picks the cat 4 pair, the cat 11 strong pair or the shared pair by CatID. The Big values
    /// apply while isBig has doubled the scale, so the check point moves down with the larger body.
    /// </summary>
    private const float CAT4_offsetY_Normal = -0.75f;
    private const float CAT4_offsetY_Big = -1.3f;

    private const float CAT11_offsetY_Strong_Normal = -0.95f;
    private const float CAT11_offsetY_Strong_Big = -2f;

    private const float CAT_offsetY_Normal = -0.55f;
    private const float CAT_offsetY_Big = -1.1f;
    /// <summary>
    /// initSkill adds the jumpCount effect value to this default to get jumpCount. Jump itself
    /// allows one ground jump and then one air jump through dblJump.
    /// </summary>
    private const int defaultjumpCount = 2;
    /// <summary>
    /// Base drain interval in seconds. initSkill adds the loseHP effect's triggerTime to it, and
    /// other code reads the result through getloseHPTriggerTime.
    /// </summary>
    private const float defaultloseHPTriggerTime = 1f;
    /// <summary>
    /// HP removed by each minusHP call.
    /// </summary>
    private const int loseHP = 1;
    private const float CAT4_SLIDE_BOX_CENTER_X = 0.1f;
    private const float CAT4_SLIDE_BOX_CENTER_Y = -0.35f;
    private const float CAT4_SLIDE_BOX_SIZE_X = 0.75f;
    private const float CAT4_SLIDE_BOX_SIZE_Y = 0.5f;
    private const float CAT4_RUN_BOX_CENTER_X = 0.1f;
    private const float CAT4_RUN_BOX_CENTER_Y = -0.08f;
    private const float CAT4_RUN_BOX_SIZE_X = 0.6f;
    private const float CAT4_RUN_BOX_SIZE_Y = 1f;
    private const float CAT11_STRONG_SLIDE_BOX_CENTER_X = 0f;
    private const float CAT11_STRONG_SLIDE_BOX_CENTER_Y = -0.15f;
    private const float CAT11_STRONG_SLIDE_BOX_SIZE_X = 1f;
    private const float CAT11_STRONG_SLIDE_BOX_SIZE_Y = 1.5f;
    private const float CAT11_STRONG_RUN_BOX_CENTER_X = 0f;
    private const float CAT11_STRONG_RUN_BOX_CENTER_Y = 0f;
    private const float CAT11_STRONG_RUN_BOX_SIZE_X = 0.6f;
    private const float CAT11_STRONG_RUN_BOX_SIZE_Y = 1.8f;
    private const float CAT_SLIDE_BOX_CENTER_X = 0f;
    private const float CAT_SLIDE_BOX_CENTER_Y = -0.25f;
    private const float CAT_SLIDE_BOX_SIZE_X = 0.75f;
    private const float CAT_SLIDE_BOX_SIZE_Y = 0.5f;
    private const float CAT_RUN_BOX_CENTER_X = 0f;
    private const float CAT_RUN_BOX_CENTER_Y = 0f;
    private const float CAT_RUN_BOX_SIZE_X = 0.6f;
    private const float CAT_RUN_BOX_SIZE_Y = 1f;

    private GameCamera myCamera;
    private AudioClip treasureAudioClip;
    private AudioClip jumpAudioClip;
    private AudioClip slideAudioClip;
    private AudioClip hurtAudioClip;
    private AudioClip die1AudioClip;
    private AudioClip die2AudioClip;
    private AudioClip passAudioClip;
    private AudioClip rocketAudioClip;
    private AudioClip attackAudioClip;
    private AudioClip goAudioClip;
    public AudioClip coinAudioClip;
    public AudioClip scoreAudioClip;
    public Animator anim;
    private RuntimeAnimatorController catAnimatorController;
    private RuntimeAnimatorController contr;
    private RuntimeAnimatorController special_contr;
    private CircleCollider2D catCircle;
    public int CatID;
    public int CatIndex;
    public bool isAI;
    public bool isFriend;

    /// <summary>
    /// Starts true. initSkill sets it false unless the protect effect gives a protectCount above 0.
    /// The try-play branch does not touch it, so it stays true there.
    /// </summary>
    public bool isProtect = true;
    /// <summary>
    /// Countdown shown while resuming. waitResume sets it to 3 and lowers it every 0.8 s until it
    /// drops below 0.
    /// </summary>
    public int resumeCount = 1;
    /// <summary>
    /// Seconds left on the revive offer. reviveCountertimer lowers it once per second, and Die
    /// sends the run straight to the report when it is 0. Revive sets it back to 5 only when MapID
    /// is 2.
    /// </summary>
    public int reviveCounter = 5;
    /// <summary>
    /// Index of the message that was last requested. It is -1 until showMsgTimer or
    /// showClueMsgTimer sets it, and 1 is the low-HP message that also turns on the dark
    /// background.
    /// </summary>
    public int showMsg = -1;
    /// <summary>
    /// Random cat picture for the message, from 1 to 11.
    /// </summary>
    public int showCatIndex = 1;
    public bool grounded = true;

    /// <summary>
    /// Ground-check offsets chosen in Start. The SKILL pair is set only for cat 11 and is read only
    /// while isStrong is true.
    /// </summary>
    private float CAT_OFFSET_Y_NORMAL;
    private float CAT_OFFSET_Y_BIG;

    private float CAT_OFFSET_Y_SKILL_NORMAL;
    private float CAT_OFFSET_Y_SKILL_BIG;

    /// <summary>
    /// Heaven entries during this run. goReport and SaveGameData subtract 10 columns per entry from
    /// runLength, the same 10 that heaventimer rewinds current_col_index by.
    /// </summary>
    private int goHeavenCount;


    public bool isDie;
    public bool isRocket;
    public bool isBig;
    public bool isSmall;
    public bool isHurt;
    public bool isSlide;
    public bool isPause;
    public bool isResume;
    public bool isPass;
    public bool isMagnetic;
    public bool isClueShow;
    /// <summary>
    /// Hits the protect effect can absorb. nohurtEffect lowers it by one after every hit and sets
    /// isProtect from whether it is still above 0.
    /// </summary>
    public int protectCount;
    public bool isHeaven;
    public bool isHeavenFly;
    public bool isSuperFly;
    public bool isFly;
    public bool isHoleSave;
    /// <summary>
    /// Set when death happens during a slide, so Update_Die keeps requesting the slide death
    /// animation instead of the standing one.
    /// </summary>
    public bool hadSlideDie;
    private PetAction myPet;
    private GameObject savePet;
    //訊息
    public bool isShowMsg;
    /// <summary>
    /// isShowMsg is true for the 4 s a message is up. isShowMsgBg turns on the low-HP background in
    /// Update while not in heaven; it is set by message 1 and cleared by minusHP, Revive or a heal
    /// above 5.
    /// </summary>
    public bool isShowMsgBg;
    private GainManager mGainManager;
    private CreateItemManager mCreateItemManager;
    private BgFarManager mBgFarManager;
    private BgMidManager mBgMidManager;
    private BgNearManager mBgNearManager;
    private HeavenManager mHeavenManager;
    private HeavenEffectManager mHeavenEffectManager;
    private FireManager mFireManager;
    private HPManager mHPManager;
    /// <summary>
    /// BigScale is twice NormalScale. Update_GroundPosition moves Player's localScale toward one of
    /// them every frame, depending on isBig.
    /// </summary>
    Vector3 BigScale;
    Vector3 NormalScale;
    Vector3 CameraTransform;
    Vector3 BigPosition;
    Vector3 NormalPosition;
    Vector3 JumpNormalPosition;
    Vector3 JumpNormal2Position;
    Vector3 JumpBigPosition;
    public GameObject Player;
    private GameObject UserCat;
    /// <summary>
    /// With operationMode 1, Start swaps the on-screen positions of the Jump and Slide buttons.
    /// </summary>
    SpriteRenderer JumpButton;
    SpriteRenderer SlideButton;
    SpriteRenderer PauseButton;
    private Sprite PauseDown;
    private Sprite PauseUp;
    /// <summary>
    /// One sprite slice per whole second of cat 11's charge phase. splitSprite builds them, and
    /// strong_timerforCat_Trigger shows them one by one as the charge fills.
    /// </summary>
    private SpriteRenderer[] ChangeSpriteRenderer;
    /// <summary>
    /// Set when the stage treasure is kicked aside by a slide or rocket, or by Pass on a boss
    /// stage. After that, treasure collisions are ignored, and the value is reported as
    /// isKickTreasure.
    /// </summary>
    public bool kickTresure;
    /// <summary>
    /// Digit sprites, units first: 5 for coins, 8 for score and the collect counter.
    /// </summary>
    private SpriteRenderer[] CoinSpriteRenderer;
    private SpriteRenderer[] ScoreSpriteRenderer;
    private SpriteRenderer[] CollectSpriteRenderer;
    public int coinCount;
    public int scoreCount;
    public int collectCount;
    /// <summary>
    /// Count of score pickups worth exactly 5, reported as stageItem.
    /// </summary>
    public int stageItemCount;
    private Transform groundCheck;
    /// <summary>
    /// Arms one air jump. A jump from the ground sets it, and the air jump clears it.
    /// </summary>
    private bool dblJump;
    /// <summary>
    /// Extra upward velocity from the jumpHigh effect, added to both jump speeds.
    /// </summary>
    private float jumpHigh;
    private int jumpCount;
    public bool isSuper;
    /// <summary>
    /// Collider on Road_Player1. It is enabled only while a SuperTimer runs.
    /// </summary>
    private BoxCollider2D SuperBar;
    /// <summary>
    /// HP is kept in whole points. Every heal is capped at HPMax, and damage stops HP at 0.
    /// </summary>
    private int HPMax;
    private int HP;
    private float loseHPTriggerTime;
    private int bonusHP;
    /// <summary>
    /// reviveHP is the HP restored by a free revive, and reviveCount is how many free revives
    /// remain; both come from the revive effect.
    /// </summary>
    private int reviveHP;
    private int reviveCount;
    /// <summary>
    /// UseReviveTool remembers whether the last Revive used a tool, so getReviveHP can return HPMax
    /// / 2. isUseRevive marks the revive offer as open. A true hadUseRevive makes Die skip the
    /// offer.
    /// </summary>
    private bool UseReviveTool;
    public bool isUseRevive;
    public bool hadUseRevive;
    public int UseReviveToolCount;
    /// <summary>
    /// Scroll speed passed to the gain manager. initSkill sets it, increaseSpeed raises it, and
    /// rocket mode runs at speed + 0.07.
    /// </summary>
    private float speed;
    /// <summary>
    /// Durations in seconds. A TriggerTime is the active wait before a cat or pet skill turns on,
    /// and a KeepTime is how long it lasts. A 0 leaves the matching timer unstarted.
    /// </summary>
    private float rocketKeepTimeforItem;
    private float rocketTriggerTimeforCat;
    private float rocketKeepTimeforCat;
    private float magneticKeepTimeforItem;
    private float magneticSizeforPet;
    private float magneticSizeforCat;
    private float magneticTriggerTimeforCat;
    private float magneticKeepTimeforCat;
    private float magneticTriggerTimeforPet;
    private float magneticKeepTimeforPet;
    private float flyKeepTimeforItem;
    private float flyTriggerTimeforPet;
    private float flyKeepTimeforPet;
    private float bodyBigKeepTimeforItem;
    private float bodyBigTriggerTimeforCat;
    private float bodyBigKeepTimeforCat;
    private float bodySmallKeepTimeforItem;
    private float bodySmallTriggerTimeforCat;
    private float bodySmallKeepTimeforCat;
    private float heavenKeepTime;
    private float extendHeavenKeepTime;
    private int holeSaveCount;
    private int holeSaveHP;
    private float holeFillTriggerTimeforCat;
    private float reduceDamagePro;
    private float reduceDamageHP;
    /// <summary>
    /// Seconds between pet item requests for each creation timer. Each value comes from its
    /// effect's triggerTime, and 0 leaves that timer unstarted.
    /// </summary>
    private float createRandomItemTriggerTimeforPet;
    private float createRainbowBallItemTriggerTimeforPet;
    private float createHeavenItemTriggerTimeforPet;
    private float createSmallHPTriggerTimeforPet;
    private float createBigHPTriggerTimeforPet;
    private float createSmallScoreTriggerTimeforPet;
    private float createBigScoreTriggerTimeforPet;
    private float createSmallCoinTriggerTimeforPet;
    private float createBigCoinTriggerTimeforPet;
    private float createSmallBodyTriggerTimeforPet;
    private float createBigBodyTriggerTimeforPet;
    private float createMagneticItemTriggerTimeforPet;
    private float createRocketItemTriggerTimeforPet;
    /// <summary>
    /// When true, score or coin pickups count double while the matching state is active: rocket,
    /// magnet, fly, or an obstacle marked playerChange.
    /// </summary>
    private bool rocketCoin;
    private bool obstacleCoin;
    private bool magneticCoin;
    private bool flyCoin;
    private bool rocketScore;
    private bool obstacleScore;
    private bool magneticScore;
    private bool flyScore;
    /// <summary>
    /// Seconds added to the keep time of every item. When the effect is present, cat 4 also gets
    /// its 10 s / 5 s happy cycle.
    /// </summary>
    private float extendItemUseTime;
    private float happyTriggerTime;
    private float happyKeepTime;
    /// <summary>
    /// Added to every pet creation wait.
    /// </summary>
    private float shortenItemCreateTime;
    private float strongTriggerTime;
    private float strongKeepTime;
    /// <summary>
    /// isStrong marks the active phase of cat 11's cycle. It switches the collider, ground offset
    /// and dust to the skill values and makes obstacle hits harmless. isSpecialSkill keeps cat 9's
    /// obstacle-clearing loop running.
    /// </summary>
    private bool isStrong = false;
    private bool isSpecialSkill = false;
    /// <summary>
    /// Chance values handed to the pet together with two item IDs when a creation timer fires.
    /// </summary>
    private float createHeavenItemPro;
    private float createBigHPPro;
    private float createBigCoinPro;
    private float createBigScorePro;
    /// <summary>
    /// Set from the predictClue effect and copied into ToolData.isUseClue.
    /// </summary>
    public bool predictClue;
    private float throwdestroyObstacleTriggerTime;
    private float throwdestroyObstacleKeepTime;
    private float disapperAllObstacleTriggerTime;
    private float disapperAllObstacleKeepTime;
    /// <summary>
    /// Set from the lightScence effect value.
    /// </summary>
    private bool lightScence;
    /// <summary>
    /// Effect objects found by path under Player{CatIndex}/player in Start. Update moves them with
    /// the cat each frame and toggles their renderers.
    /// </summary>
    private GameObject dust;
    private GameObject dust_heaven;
    private GameObject dust_jump;
    private GameObject effect_heaven;
    private GameObject effect_kick;
    private GameObject effect_hurt;
    private GameObject effect_nohurt;
    private GameObject effect_protect;
    private GameObject effect_magnetic;
    private GameObject cat9_effect_1;
    private GameObject cat9_effect_2;
    private GameObject cat11_change_bar;
    private GameObject cat11_change_effect;
    private GameObject nohp_Bg;
    /// <summary>
    /// Found by tag. Its BossAction is used only when the stage has a boss.
    /// </summary>
    private GameObject Boss;
    private GameObject Collect;
    /// <summary>
    /// The addSpeed field below totals what increaseSpeed has added. Resume and RocketFinish add it
    /// to each background layer's stage speed, so speed-ups survive a pause or rocket.
    /// </summary>
    private float currentTmpSpeed;
    //加速用
    private float addSpeed;
    /// <summary>
    /// False until the cat first touches ground, and Slide is ignored until then.
    /// </summary>
    private bool initFinish;
    //好友排行
    public RankFriend rankfriend;
    /// <summary>
    /// Friend ranking state. friendIndex walks mFriendRankInfo from its end toward 0 and is -1 once
    /// exhausted. nextFriendScore is the score to beat next, and passedFriendScore is the last one
    /// beaten.
    /// </summary>
    public int nextFriendScore;
    private int currentIndex;
    private int passedFriendScore;
    private FriendRankInfo friendRankInfoItem;

    public int friendIndex = -1;

    /// <summary>
    /// Dust and magnet-effect offsets from Player, chosen per cat in Start.
    /// </summary>
    private Vector3 CAT_DUST_VT;

    private Vector3 CAT_DUST_HEAVEN_VT;

    private Vector3 CAT_BIG_DUST_HEAVEN_VT;

    private Vector3 CAT_BIG_DUST_VT;

    private Vector3 CAT_SKILL_DUST_VT;

    private Vector3 CAT_SKILL_BIG_DUST_VT;

    private Vector3 CAT_SLIDE_EFFECT_MAGNETIC_VT;

    private Vector3 CAT_RUN_EFFECT_MAGNETIC_VT;
    private float CAT_SLIDE_BOX_CENTER_XX;

    private float CAT_SLIDE_BOX_CENTER_YY;

    private float CAT_SLIDE_BOX_SIZE_XX;

    private float CAT_SLIDE_BOX_SIZE_YY;

    private float CAT_RUN_BOX_CENTER_XX;

    private float CAT_RUN_BOX_CENTER_YY;

    private float CAT_RUN_BOX_SIZE_XX;

    private float CAT_RUN_BOX_SIZE_YY;

    private float CAT_SKILL_SLIDE_BOX_CENTER_XX;

    private float CAT_SKILL_SLIDE_BOX_CENTER_YY;

    private float CAT_SKILL_SLIDE_BOX_SIZE_XX;

    private float CAT_SKILL_SLIDE_BOX_SIZE_YY;

    private float CAT_SKILL_RUN_BOX_CENTER_XX;

    private float CAT_SKILL_RUN_BOX_CENTER_YY;

    private float CAT_SKILL_RUN_BOX_SIZE_XX;

    private float CAT_SKILL_RUN_BOX_SIZE_YY;

    /// <summary>
    /// Counts AIJump calls that return without jumping.
    /// </summary>
    private int testCount;

    /// <summary>
    /// Offsets from Player for dust and magnet effects. Cats 4 and 11 have their own sets, and the
    /// CAT_ set covers the rest.
    /// </summary>
    private Vector3 CAT4_BIG_HEAVEN_DUST_VECTOR = new Vector3(-0.9427469f, -0.9f, 0f);

    private Vector3 CAT4_BIG_DUST_VECTOR = new Vector3(-0.9427469f, -0.75f, 0f);

    private Vector3 CAT4_DUST_VECTOR = new Vector3(-0.4427469f, -0.3031168f, 0f);

    private Vector3 CAT4_DUST_HEAVEN_VECTOR = new Vector3(-0.4427469f, -0.3731168f, 0f);

    private Vector3 CAT_BIG_DUST_VECTOR = new Vector3(-0.9427469f, -0.6f, 0f);

    private Vector3 CAT_DUST_VECTOR = new Vector3(-0.4427469f, -0.3031168f, 0f);

    private Vector3 CAT_DUST_HEAVEN_VECTOR = new Vector3(-0.4427469f, -0.3731168f, 0f);

    private Vector3 CAT_BIG_DUST_HEAVEN_VECTOR = new Vector3(-0.9427469f, -0.75f, 0f);


    Vector3 CAT11_STRONG_BIG_DUST_VECTOR = new Vector3(-0.9427469f, -1.5f, 0f);
    Vector3 CAT11_STRONG_DUST_VECTOR = new Vector3(-0.4427469f, -0.8031168f, 0f);
    Vector3 CAT11_BIG_DUST_VECTOR = new Vector3(-0.9427469f, -0.6031168f, 0f);
    Vector3 CAT4_SLIDE_EFFECT_MAGNETIC_VECTOR = new Vector3(0.03851628f, -0.3459722f, 0f);
    Vector3 CAT4_RUN_EFFECT_MAGNETIC_VECTOR = new Vector3(0.08309007f, -0.1038626f, 0f);

    Vector3 CAT_SLIDE_EFFECT_MAGNETIC_VECTOR = new Vector3(0f, -0.2f, 0f);
    Vector3 CAT_RUN_EFFECT_MAGNETIC_VECTOR = new Vector3(0f, 0f, 0f);
    /// <summary>
    /// Times of the last slide sound and attack sound, so each plays at most once per 0.5 s.
    /// </summary>
    private float slideCurrentTime;
    private float slidelastTime;
    private float attackCurrentTime;
    private float attacklastTime;

    /// <summary>
    /// True while score is within 50 below nextFriendScore.
    /// </summary>
    public bool isNearFriend;
    /// <summary>
    /// Seconds of the cat 11 charge phase: strongMax is the target and strongCount the elapsed
    /// count.
    /// </summary>
    public float strongMax;
    public int strongCount;
    /// <summary>
    /// Elapsed time of the current rocket item and big-body item. A new pickup sets it back to 0,
    /// so the effect restarts at full length instead of stacking.
    /// </summary>
    private float rocketWaitTime;
    private float bodyBigWaitTime;

    /// <summary>
    /// keydown turns true on any handled key and is never set back to false in this class, so the
    /// touch-release check at the end of TouchClick stops after the first key press. slidekeydown
    /// is true while S is held, and checkSlideUp ignores calls then.
    /// </summary>
    bool keydown = false;
    bool slidekeydown = false;

    public int getHPMax()
    {
        return HPMax;
    }

    public int getHP()
    {
        return HP;
    }

    public float getloseHPTriggerTime()
    {
        return loseHPTriggerTime;
    }

    /// <summary>
    /// Subtracts loseHP and handles the low-HP message. When HP falls to 5 or less and the
    /// background is off, showMsgTimer(1) starts and sets isShowMsgBg before its first wait, so
    /// later drops do not restart it. Once a call leaves HP at 5 or more, the flag clears. Example:
    /// HP 6 → 5 starts the message, 5 → 4 does nothing more, and after healing to 9, 9 → 8 clears
    /// the flag.
    /// </summary>
    public void minusHP()
    {
        HP = HP - loseHP;
        if (HP <= 5 && !isShowMsgBg)
        {
            StartCoroutine(showMsgTimer(1));
        } else if (HP >= 5)
        {
            isShowMsgBg = false;
        }
    }
    /// <summary>
    /// After a tool revive this returns half of HPMax; otherwise it returns the revive effect's HP.
    /// </summary>
    public int getReviveHP()
    {
        if (UseReviveTool)
        {
            return HPMax / 2;
        }
        return reviveHP;
    }

    public float getSpeed()
    {
        return speed;
    }

    /// <summary>
    /// Raises speed by one step unless a rocket is running. High quality uses steps of 0.003 up to
    /// 0.15; low quality uses steps of 0.001 up to 0.03. The cap is tested before adding, so speed
    /// can end just past it: 0.148 becomes 0.151, and the next call only logs. addSpeed grows by
    /// the same step.
    /// </summary>
    public void increaseSpeed()
    {
        if (isRocket)
        {
            return;
        }
        if (Singleton<GameData>.Instance.highQualityOn)
        {
            if (speed >= 0.15f)
            {
                UnityEngine.Debug.Log("Speed highest!!!");
            }
            else
            {
                speed = speed + 0.003f;
                addSpeed = addSpeed + 0.003f;
            }
        }
        else
        {
            if (speed >= 0.03f)
            {
                UnityEngine.Debug.Log("Speed highest!!!");
            }
            else
            {
                speed = speed + 0.001f;
                addSpeed = addSpeed + 0.001f;
            }
        }
        UnityEngine.Debug.Log("Speed Up:" + speed);
        mGainManager.setSpeed(speed);
    }

    /// <summary>
    /// Turns the RunEffect list into stats, collider radii and started timer coroutines. Each key
    /// is looked up with Find, and a missing key gives the default. It uses mGainManager,
    /// mHPManager, myPet, catCircle and cat11_change_bar, so Start calls it only after finding
    /// those. With a lost connection it opens the error message and returns, leaving the stats
    /// unset.
    /// </summary>
    private void initSkill()
    {
        if (Singleton<GameData>.Instance.hadLostConnection)
        {
            Singleton<GameData>.Instance.msgType = GameData.MSG_CONNECT_ERROR;
            GameCamera._GameCamera.OpenMsgView();
            return;
        }
        // Update_GroundCheck sets it back on the first grounded frame.
        initFinish = false;
        if (Singleton<GameData>.Instance.soundOn)
        {
            // Clips are loaded only with sound on, by CatID under paths like
            // Audio/jump/cat<ID>_jump. Unused assets are then unloaded and a collection is forced.
            scoreAudioClip = (AudioClip)Resources.Load("Audio/game/score");
            coinAudioClip = (AudioClip)Resources.Load("Audio/game/game_coin");
            jumpAudioClip = (AudioClip)Resources.Load("Audio/jump/cat" + CatID + "_jump");
            slideAudioClip = (AudioClip)Resources.Load("Audio/slide/cat" + CatID + "_slide");
            hurtAudioClip = (AudioClip)Resources.Load("Audio/hurt/cat" + CatID + "_hurt");
            die1AudioClip = (AudioClip)Resources.Load("Audio/die1/cat" + CatID + "_die1");
            die2AudioClip = (AudioClip)Resources.Load("Audio/die2/cat" + CatID + "_die2");
            passAudioClip = (AudioClip)Resources.Load("Audio/pass/cat" + CatID + "_pass");
            rocketAudioClip = (AudioClip)Resources.Load("Audio/rocket/cat" + CatID + "_rocket");
            attackAudioClip = (AudioClip)Resources.Load("Audio/attack/cat" + CatID + "_attack");
            goAudioClip = (AudioClip)Resources.Load("Audio/go/cat" + CatID + "_go");
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }
        //如果是試玩版
        if (Singleton<GameData>.Instance.isTryPlay)
        {
            // Try-play run: default speed (plus fpsOffsetSpeed in low quality), fixed 60 HP, two
            // jumps and default item times, with no RunEffect lookups.
            if (Singleton<GameData>.Instance.highQualityOn)
            {
                speed = defaultCatSpeed;
            }
            else
            {
                speed = defaultCatSpeed + fpsOffsetSpeed;
            }
            UnityEngine.Debug.Log("------------Speed:" + speed);
            mGainManager.setSpeed(speed);
            loseHPTriggerTime = defaultloseHPTriggerTime;
            bonusHP = 0;
            magneticKeepTimeforItem = defaultMagneticItemKeepTime;
            magneticSizeforPet = defaultMagneticSizeforPet;
            magneticSizeforCat = defaultMagneticSizeforCat;
            catCircle.radius = magneticSizeforCat;
            HP = 60;
            HPMax = 60;
            mHPManager.init(0, 0, HPMax, CatIndex);
            reviveHP = HPMax / 2;
            reviveCount = 0;
            // This later assignment wins, so reviveHP ends as HPMax. With reviveCount at 0, Die
            // takes no free revive in try-play.
            reviveHP = HPMax;
            jumpCount = defaultjumpCount;
            rocketKeepTimeforItem = defaultRocketItemKeepTime;
            bodyBigKeepTimeforItem = defaultBodyBigItemKeepTime;
            heavenKeepTime = defaultHeavenItemKeepTime;
            holeSaveCount = 0;
        }
        else
        {
            //速度相關
            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("speed"); }) == null)
            {
                // Speed is the default plus the speed effect value, with fpsOffsetSpeed added in
                // low quality. Example in low quality with a 0.01 effect: 0.085 + 0.075 + 0.01 =
                // 0.17.
                if (Singleton<GameData>.Instance.highQualityOn)
                {
                    speed = defaultCatSpeed;
                }
                else
                {
                    speed = defaultCatSpeed + fpsOffsetSpeed;
                }
            }
            else
            {
                if (Singleton<GameData>.Instance.highQualityOn)
                {
                    speed = defaultCatSpeed + Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("speed"); }).value;
                }
                else
                {
                    speed = defaultCatSpeed + fpsOffsetSpeed + Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("speed"); }).value;
                }
            }
            mGainManager.setSpeed(speed);

            // The loseHP effect lengthens the drain interval by its triggerTime. A 0.5 effect
            // gives 1 + 0.5 = 1.5 s.
            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("loseHP"); }) == null)
            {
                loseHPTriggerTime = defaultloseHPTriggerTime;
            }
            else
            {
                loseHPTriggerTime = defaultloseHPTriggerTime + Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("loseHP"); }).triggerTime;
            }

            // Extra HP added on top of every small or big HP pickup.
            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("bonusHP"); }) == null)
            {
                bonusHP = 0;
            }
            else
            {
                bonusHP = (int)Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("bonusHP"); }).value;
            }


            //碰撞相關
            magneticKeepTimeforItem = defaultMagneticItemKeepTime;
            // The magnet radii start from the defaults, and catCircle takes the cat radius, so it
            // is set even when no magnetic effect exists.
            magneticSizeforPet = defaultMagneticSizeforPet;
            magneticSizeforCat = defaultMagneticSizeforCat;
            catCircle.radius = magneticSizeforCat;

            // The protect effect's value is the number of hits it absorbs.
            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("protect"); }) == null)
            {
                isProtect = false;
            }
            else
            {
                protectCount = (int)Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("protect"); }).value;
                if (protectCount > 0) { isProtect = true; }
            }


            // Pet magnet. Without the effect, the pet collider is off and its body kinematic. With
            // it, the radius grows by the effect value, but the collider stays off until
            // magnetic_timerforPet_Keep turns it on after the trigger time.
            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("magneticPet"); }) == null)
            {
                magneticKeepTimeforPet = 0;
                magneticTriggerTimeforPet = 0;
                magneticSizeforPet = defaultMagneticSizeforPet;
                myPet.GetComponent<CircleCollider2D>().enabled = false;
                myPet.rigidbody2D.isKinematic = true;
            }
            else
            {
                magneticSizeforPet = defaultMagneticSizeforPet + Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("magneticPet"); }).value;
                magneticKeepTimeforPet = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("magneticPet"); }).keepTime;
                magneticTriggerTimeforPet = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("magneticPet"); }).triggerTime;
                myPet.GetComponent<CircleCollider2D>().enabled = false;
                myPet.GetComponent<CircleCollider2D>().radius = magneticSizeforPet;
                myPet.rigidbody2D.isKinematic = false;

            }
            if (magneticTriggerTimeforPet > 0)
            {
                StartCoroutine(magnetic_timerforPet_Trigger());
            }

            // Cat magnet radius is 2 plus the effect value, written to catCircle.
            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("magnetic"); }) == null)
            {
                magneticSizeforCat = defaultMagneticSizeforCat;
            }
            else
            {
                magneticSizeforCat = defaultMagneticSizeforCat + Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("magnetic"); }).value;
                catCircle.radius = magneticSizeforCat;
            }

            // This block must follow the pet magnet block, because the cat keep time adds
            // magneticKeepTimeforPet.
            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("magneticCat"); }) == null)
            {
                magneticKeepTimeforCat = 0;
            }
            else
            {
                magneticKeepTimeforCat = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("magneticCat"); }).keepTime + magneticKeepTimeforPet;
            }

            // The extendItemUseTime effect also fixes the happy cycle at 10 s normal and 5 s
            // special.
            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("extendItemUseTime"); }) == null)
            {
                extendItemUseTime = 0;
                happyTriggerTime = 0;
                happyKeepTime = 0;
            }
            else
            {
                extendItemUseTime = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("extendItemUseTime"); }).keepTime;
                happyTriggerTime = 10;
                happyKeepTime = 5;
            }
            // The happy cycle runs only for cat 4.
            if (CatID == 4)
                if (happyTriggerTime > 0)
                {
                    StartCoroutine(happy_timerforCat_Trigger());
                }

            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("shortenItemCreateTime"); }) == null)
            {
                shortenItemCreateTime = 0f;
            }
            else
            {
                shortenItemCreateTime = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("shortenItemCreateTime"); }).triggerTime;
            }
            //blood
            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("basicHP"); }) != null)
            {
                // HPMax comes from the basicHP effect, or 60 without it. CatHP is the level HP for
                // this cat's HPLV in the cat table, and HPManager gets the base part and the extra
                // part separately. Example: basicHP 80 with level HP 60 gives HPMax 80 and
                // effectHP 20.
                HPMax = (int)Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("basicHP"); }).value;
                HP = HPMax;
                int CatHPLV = Singleton<UserInfo>.Instance.UserCat.Find(delegate (UserCat x) { return x.CatID == CatID; }).HPLV;
                int CatHP = Singleton<GlobalTable>.Instance.mCat.Find(delegate (Cat x) { return x.CatID == CatID; }).CatHP.Find(delegate (CatHP y) { return y.LV == CatHPLV; }).HP;
                int effectHP = HPMax - CatHP;
                UnityEngine.Debug.Log("HPMax:" + HPMax);
                UnityEngine.Debug.Log("CatHP:" + CatHP);
                UnityEngine.Debug.Log("effectHP:" + (HPMax - CatHP));
                mHPManager.init(CatHP, effectHP, HPMax, CatIndex);


            }
            else
            {
                HPMax = 60;
                HP = HPMax;
                int CatHPLV = Singleton<UserInfo>.Instance.UserCat.Find(delegate (UserCat x) { return x.CatID == CatID; }).HPLV;
                int CatHP = Singleton<GlobalTable>.Instance.mCat.Find(delegate (Cat x) { return x.CatID == CatID; }).CatHP.Find(delegate (CatHP y) { return y.LV == CatHPLV; }).HP;
                int effectHP = HPMax - CatHP;
                UnityEngine.Debug.Log("HPMax:" + HPMax);
                UnityEngine.Debug.Log("CatHP:" + CatHP);
                UnityEngine.Debug.Log("effectHP:" + (HPMax - CatHP));
                mHPManager.init(CatHP, effectHP, HPMax, CatIndex);

            }

            //revive
            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("revive"); }) == null)
            {
                // The revive effect's value is the HP restored, and its keepTime is the number of
                // free revives. Below, reviveHP is capped to HPMax.
                reviveHP = 0;
            }
            else
            {
                reviveHP = (int)Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("revive"); }).value;
            }
            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("revive"); }) == null)
            {
                reviveCount = 0;
            }
            else
            {
                reviveCount = (int)Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("revive"); }).keepTime;
            }

            if (reviveHP > HPMax)
            {
                reviveHP = HPMax;
            }

            //跳躍次數
            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("jumpCount"); }) == null)
            {
                // Both jump values come from the jumpCount and jumpHigh effects.
                jumpCount = defaultjumpCount;
            }
            else
            {
                jumpCount = defaultjumpCount + (int)Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("jumpCount"); }).value;
            }
            //跳躍高度
            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("jumpHigh"); }) == null)
            {
                jumpHigh = 0;
            }
            else
            {
                // The cast drops fractions, so a jumpHigh of 1.7 adds 1 to the jump speed.
                jumpHigh = (int)Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("jumpHigh"); }).value;
            }
            //天堂場景
            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("lightScence"); }) == null)
            {
                // If the effect is present with value 0, lightScence keeps its previous value.
                lightScence = false;
            }
            else if ((int)Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("lightScence"); }).value > 0)
            {
                lightScence = true;
            }

            // The rocket item always lasts the default 5 s. The cat's own rocket cycle starts only
            // when both its trigger and keep times are above 0.
            rocketKeepTimeforItem = defaultRocketItemKeepTime;
            //火箭技能
            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("rocket"); }) == null)
            {
                rocketTriggerTimeforCat = 0;
                rocketKeepTimeforCat = 0;
            }
            else
            {
                rocketTriggerTimeforCat = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("rocket"); }).triggerTime;
                rocketKeepTimeforCat = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("rocket"); }).keepTime;
            }
            if (rocketTriggerTimeforCat > 0 && rocketKeepTimeforCat > 0)
            {
                StartCoroutine(rocket_timerforCat_Trigger());
            }


            //飛行時間
            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("fly"); }) == null)
            {
                // The fly effect's keepTime starts one super-fly period at the very start of the
                // run.
                flyKeepTimeforItem = 0;
                Singleton<ToolData>.Instance.isUseFly = false;
            }
            else
            {
                flyKeepTimeforItem = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("fly"); }).keepTime;
            }
            if (flyKeepTimeforItem > 0)
            {
                StartCoroutine(fly_timerforItem_Keep());
            }

            //巨大化技能
            bodyBigKeepTimeforItem = defaultBodyBigItemKeepTime;
            // The big-body item keeps the default length. The cat's own big cycle needs both times
            // above 0.
            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("bodyBig"); }) == null)
            {
                bodyBigTriggerTimeforCat = 0;
                bodyBigKeepTimeforCat = 0;
            }
            else
            {
                bodyBigTriggerTimeforCat = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("bodyBig"); }).triggerTime;
                bodyBigKeepTimeforCat = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("bodyBig"); }).keepTime;
            }
            if (bodyBigTriggerTimeforCat > 0 && bodyBigKeepTimeforCat > 0)
            {
                StartCoroutine(bodyBig_timerforCat_Trigger());
            }

            //小技能
            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("bodySmallItem"); }) == null)
            {
                // The small-body item time and the cat's small cycle.
                bodySmallKeepTimeforItem = 0;
            }
            else
            {
                bodySmallKeepTimeforItem = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("bodySmallItem"); }).keepTime;
            }
            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("bodySmall"); }) == null)
            {
                bodySmallTriggerTimeforCat = 0;
                bodySmallKeepTimeforCat = 0;
            }
            else
            {
                bodySmallTriggerTimeforCat = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("bodySmall"); }).triggerTime;
                bodySmallKeepTimeforCat = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("bodySmall"); }).keepTime;
            }
            if (bodySmallTriggerTimeforCat > 0 && bodySmallKeepTimeforCat > 0)
            {
                StartCoroutine(bodySmall_timerforCat_Trigger());
            }

            //天堂技能
            heavenKeepTime = defaultHeavenItemKeepTime;
            // Heaven lasts 10 s plus the extendHeavenKeepTime effect, and heaventimer adds
            // extendItemUseTime on top.
            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("extendHeavenKeepTime"); }) == null)
            {
                extendHeavenKeepTime = 0;
            }
            else
            {
                extendHeavenKeepTime = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("extendHeavenKeepTime"); }).keepTime;
            }

            //救援掉落
            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("holeSave"); }) == null)
            {
                holeSaveCount = 0;
                holeSaveHP = 0;
            }
            else
            {
                // The holeSave effect's value is the HP added per save, and its keepTime is the
                // number of saves.
                holeSaveHP = (int)Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("holeSave"); }).value;
                holeSaveCount = (int)Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("holeSave"); }).keepTime;
            }

            //自動補洞
            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("holeFill"); }) == null)
            {
                // With a positive trigger time, holeFill_timerforItem_Trigger asks the gain
                // manager to fill holes on that period.
                holeFillTriggerTimeforCat = 0;
            }
            else
            {
                holeFillTriggerTimeforCat = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("holeFill"); }).triggerTime;
            }
            if (holeFillTriggerTimeforCat > 0)
            {
                StartCoroutine(holeFill_timerforItem_Trigger());
            }

            //降低障礙物
            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("reduceDamagePro"); }) == null)
            {
                // Chances from 0 to 1. reduceDamagePro feeds isReduceAllDamage, and reduceDamageHP
                // feeds isReducePartDamage.
                reduceDamagePro = 0;
            }
            else
            {
                reduceDamagePro = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("reduceDamagePro"); }).value;
            }
            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("reduceDamageHP"); }) == null)
            {
                reduceDamageHP = 0;
            }
            else
            {
                reduceDamageHP = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("reduceDamageHP"); }).value;
            }

            //自動放道具
            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("createRandomItem"); }) == null)
            {
                // Each pet creation timer below starts only when its effect gives a trigger time
                // above 0.
                createRandomItemTriggerTimeforPet = 0;
            }
            else
            {
                createRandomItemTriggerTimeforPet = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("createRandomItem"); }).triggerTime;
            }
            if (createRandomItemTriggerTimeforPet > 0)
            {
                StartCoroutine(createRandomItem_timerforPet_Trigger());
            }

            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("createRainbowBallItem"); }) == null)
            {
                createRainbowBallItemTriggerTimeforPet = 0;
            }
            else
            {
                createRainbowBallItemTriggerTimeforPet = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("createRainbowBallItem"); }).triggerTime;
            }
            if (createRainbowBallItemTriggerTimeforPet > 0)
            {
                StartCoroutine(createRainbowBallItem_timerforPet_Trigger());
            }

            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("createSmallHP"); }) == null)
            {
                createSmallHPTriggerTimeforPet = 0;
            }
            else
            {
                createSmallHPTriggerTimeforPet = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("createSmallHP"); }).triggerTime;
            }
            if (createSmallHPTriggerTimeforPet > 0)
            {
                StartCoroutine(createSmallHP_timerforPet_Trigger());
            }

            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("createBigHP"); }) == null)
            {
                createBigHPTriggerTimeforPet = 0;
            }
            else
            {
                createBigHPTriggerTimeforPet = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("createBigHP"); }).triggerTime;
            }
            if (createBigHPTriggerTimeforPet > 0)
            {
                StartCoroutine(createBigHP_timerforPet_Trigger());
            }

            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("createSmallScore"); }) == null)
            {
                createSmallScoreTriggerTimeforPet = 0;
            }
            else
            {
                createSmallScoreTriggerTimeforPet = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("createSmallScore"); }).triggerTime;
            }
            if (createSmallScoreTriggerTimeforPet > 0)
            {
                StartCoroutine(createSmallScore_timerforPet_Trigger());
            }

            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("createBigScore"); }) == null)
            {
                createBigScoreTriggerTimeforPet = 0;
            }
            else
            {
                createBigScoreTriggerTimeforPet = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("createBigScore"); }).triggerTime;
            }
            if (createBigScoreTriggerTimeforPet > 0)
            {
                StartCoroutine(createBigScore_timerforPet_Trigger());
            }

            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("createSmallCoin"); }) == null)
            {
                createSmallCoinTriggerTimeforPet = 0;
            }
            else
            {
                createSmallCoinTriggerTimeforPet = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("createSmallCoin"); }).triggerTime;
            }
            if (createSmallCoinTriggerTimeforPet > 0)
            {
                StartCoroutine(createSmallCoin_timerforPet_Trigger());
            }

            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("createBigCoin"); }) == null)
            {
                createBigCoinTriggerTimeforPet = 0;
            }
            else
            {
                createBigCoinTriggerTimeforPet = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("createBigCoin"); }).triggerTime;
            }
            if (createBigCoinTriggerTimeforPet > 0)
            {
                StartCoroutine(createBigCoin_timerforPet_Trigger());
            }

            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("createSmallBodyItem"); }) == null)
            {
                createSmallBodyTriggerTimeforPet = 0;
            }
            else
            {
                createSmallBodyTriggerTimeforPet = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("createSmallBodyItem"); }).triggerTime;
            }
            if (createSmallBodyTriggerTimeforPet > 0)
            {
                StartCoroutine(createSmallBody_timerforPet_Trigger());
            }

            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("createBigBodyItem"); }) == null)
            {
                createBigBodyTriggerTimeforPet = 0;
            }
            else
            {
                createBigBodyTriggerTimeforPet = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("createBigBodyItem"); }).triggerTime;
            }
            if (createBigBodyTriggerTimeforPet > 0)
            {
                StartCoroutine(createBigBody_timerforPet_Trigger());
            }

            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("createMagneticItem"); }) == null)
            {
                createMagneticItemTriggerTimeforPet = 0;
            }
            else
            {
                createMagneticItemTriggerTimeforPet = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("createMagneticItem"); }).triggerTime;
            }
            if (createMagneticItemTriggerTimeforPet > 0)
            {
                StartCoroutine(createMagneticItem_timerforPet_Trigger());
            }

            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("createRocketItem"); }) == null)
            {
                createRocketItemTriggerTimeforPet = 0;
            }
            else
            {
                createRocketItemTriggerTimeforPet = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("createRocketItem"); }).triggerTime;
            }
            if (createRocketItemTriggerTimeforPet > 0)
            {
                StartCoroutine(createRocketItem_timerforPet_Trigger());
            }

            // The double-count flags turn on only when the effect value is above 0.
            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("rocketCoin"); }) == null)
            {
                rocketCoin = false;
            }
            else if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("rocketCoin"); }).value > 0)
            {
                rocketCoin = true;
            }

            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("obstacleCoin"); }) == null)
            {
                obstacleCoin = false;
            }
            else if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("obstacleCoin"); }).value > 0)
            {
                obstacleCoin = true;
            }

            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("magneticCoin"); }) == null)
            {
                magneticCoin = false;
            }
            else if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("magneticCoin"); }).value > 0)
            {
                magneticCoin = true;
            }

            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("flyCoin"); }) == null)
            {
                flyCoin = false;
            }
            else if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("flyCoin"); }).value > 0)
            {
                flyCoin = true;
            }

            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("rocketScore"); }) == null)
            {
                rocketScore = false;
            }
            else if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("rocketScore"); }).value > 0)
            {
                rocketScore = true;
            }

            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("obstacleScore"); }) == null)
            {
                obstacleScore = false;
            }
            else if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("obstacleScore"); }).value > 0)
            {
                obstacleScore = true;
            }

            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("magneticScore"); }) == null)
            {
                magneticScore = false;
            }
            else if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("magneticScore"); }).value > 0)
            {
                magneticScore = true;
            }

            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("flyScore"); }) == null)
            {
                flyScore = false;
            }
            else if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("flyScore"); }).value > 0)
            {
                flyScore = true;
            }

            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("createHeavenItemPro"); }) == null)
            {
                // Chances passed to the pet by the matching creation timers.
                createHeavenItemPro = 0;
            }
            else
            {
                createHeavenItemPro = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("createHeavenItemPro"); }).value;
            }

            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("createBigHPPro"); }) == null)
            {
                createBigHPPro = 0;
            }
            else
            {
                createBigHPPro = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("createBigHPPro"); }).value;
            }

            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("createBigCoinPro"); }) == null)
            {
                createBigCoinPro = 0;
            }
            else
            {
                createBigCoinPro = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("createBigCoinPro"); }).value;
            }

            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("createBigScorePro"); }) == null)
            {
                createBigScorePro = 0;
            }
            else
            {
                createBigScorePro = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("createBigScorePro"); }).value;
            }
            //看穿牆習性
            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("predictClue"); }) == null)
            {
                // Without the effect, ToolData.isUseClue is cleared as well.
                predictClue = false;
                Singleton<ToolData>.Instance.isUseClue = false;
            }
            else if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("predictClue"); }).value > 0)
            {
                predictClue = true;
                Singleton<ToolData>.Instance.isUseClue = true;
            }

            // Both times must be above 0 for the throw cycle to start.
            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("throwdestroyObstacle"); }) == null)
            {
                throwdestroyObstacleTriggerTime = 0;
                throwdestroyObstacleKeepTime = 0;
            }
            else
            {
                throwdestroyObstacleTriggerTime = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("throwdestroyObstacle"); }).triggerTime;
                throwdestroyObstacleKeepTime = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("throwdestroyObstacle"); }).keepTime;
            }

            if (throwdestroyObstacleTriggerTime > 0 && throwdestroyObstacleKeepTime > 0)
            {
                StartCoroutine(throwdestroyObstacle_timerforCat_Trigger());
            }

            //---cat 9 
            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("disapperAllObstacle"); }) == null)
            {
                // Cat 9's clear-all-obstacles cycle needs both trigger and keep times above 0.
                disapperAllObstacleTriggerTime = 0;
                disapperAllObstacleKeepTime = 0;
            }
            else
            {
                disapperAllObstacleTriggerTime = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("disapperAllObstacle"); }).triggerTime;
                disapperAllObstacleKeepTime = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("disapperAllObstacle"); }).keepTime;
            }
            if (disapperAllObstacleTriggerTime > 0 && disapperAllObstacleKeepTime > 0)
            {
                StartCoroutine(disapperAllObstacle_timerforCat_Trigger());
            }

            //---cat 11
            if (Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("strong"); }) == null)
            {
                // Cat 11's strong cycle. Its trigger time also sets the number of bar slices.
                strongTriggerTime = 0;
                strongKeepTime = 0;
            }
            else
            {
                strongTriggerTime = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("strong"); }).triggerTime;
                strongKeepTime = Singleton<RunEffect>.Instance.mEffect.Find(delegate (Effect x) { return x.key.Equals("strong"); }).keepTime;
            }

            if (strongTriggerTime > 0 && strongKeepTime > 0)
            {
                // Whole seconds of the trigger time give the slice count: 6.8 gives 6 slices. All
                // slices are built now and stay hidden until the charge phase.
                int split = (int)strongTriggerTime;
                ChangeSpriteRenderer = new SpriteRenderer[split];
                Sprite mySprite = Resources.Load<Sprite>("effect/effect_cat11_bar2");
                for (int i = 0; i < split; i++)
                {
                    splitSprite(mySprite, split, i);
                }
                StartCoroutine(strong_timerforCat_Trigger());
            }
        }
    }
    /// <summary>
    /// Cuts a 54 × 15 pixel region at the texture origin into count equal slices and parents each
    /// one to the change bar. Slice index starts at index × 54 / count pixels and sits index ×
    /// width / 100 world units right of the first, at 100 pixels per unit. Example: count 6 gives
    /// 9-pixel slices, and slice 2 starts at 18 px, 0.18 units along. Each renderer is stored at
    /// its index on the UI layer, disabled.
    /// </summary>
    private void splitSprite(Sprite spriteToCropSprite, int count, int index)
    {
        Texture2D spriteToCropTexture = spriteToCropSprite.texture;

        Rect spriteToCropRect = spriteToCropSprite.textureRect;

        int pixelsToUnits = 100;

        GameObject croppedTextureGameObject = new GameObject("change_" + index);

        Rect croppedRect = spriteToCropRect;

        //裁剪後Sprite長度
        croppedRect.width = 54f / count;
        croppedRect.x = 0 + index * croppedRect.width;
        croppedRect.height = 15;
        croppedRect.y = 0;

        Sprite croppedSprite = Sprite.Create(spriteToCropTexture, croppedRect, new Vector2(0, 0), pixelsToUnits);

        SpriteRenderer renderer = croppedTextureGameObject.AddComponent<SpriteRenderer>();
        renderer.sprite = croppedSprite;
        renderer.sortingLayerName = "UI";
        croppedTextureGameObject.transform.parent = cat11_change_bar.transform;
        croppedTextureGameObject.transform.position = new Vector3(-0.28f + cat11_change_bar.transform.position.x + (index * croppedRect.width / 100f), -0.072f + cat11_change_bar.transform.position.y, 0);
        ChangeSpriteRenderer[index] = renderer;
        ChangeSpriteRenderer[index].sprite = croppedSprite;
        ChangeSpriteRenderer[index].enabled = false;
    }

    /// <summary>
    /// fpsOffsetSpeed is added to the base speed in low quality. jump1_H and jump2_H are the upward
    /// velocities set by the ground jump and the air jump.
    /// </summary>
    private float fpsOffsetSpeed = 0.075f;
    private float defaultCatSpeed = 0.085f;
    private float defaultRocketItemKeepTime = 5f;
    private float defaultMagneticItemKeepTime = 5f;
    private float defaultMagneticSizeforPet = 0.5f;
    private float defaultMagneticSizeforCat = 2f;
    private float defaultBodyBigItemKeepTime = 5f;
    private float defaultBodySmallItemKeepTime = 5f;
    private float defaultHeavenItemKeepTime = 10;
    private float jump1_H = 9f;
    private float jump2_H = 11f;

    /// <summary>
    /// Asks the ad SDK to cache a rewarded video, then sets the frame pacing. High quality uses
    /// vsync every frame with HIGH_FPS as target, and low quality turns vsync off with LOW_FPS as
    /// target.
    /// </summary>
    void Awake()
    {
        //chartboost
        Chartboost.cacheRewardedVideo(CBLocation.Default);
        if (Singleton<GameData>.Instance.highQualityOn)
        {
            QualitySettings.vSyncCount = 1;
            UnityEngine.Debug.Log("High FPS:" + ConstantParam.HIGH_FPS);
            Application.targetFrameRate = ConstantParam.HIGH_FPS;
        }
        else
        {
            QualitySettings.vSyncCount = 0;
            UnityEngine.Debug.Log("Low FPS:" + ConstantParam.LOW_FPS);
            Application.targetFrameRate = ConstantParam.LOW_FPS;
        }
    }
    // Use this for initialization
    void Start()
    {
        //好友
        rankfriend = GameObject.Find("Rank").GetComponent<RankFriend>();
        // When this stage has ranked friends, friendIndex starts at the list count, and
        // getFriendScore steps down to the last entry whose score is not 0. Example: scores [900,
        // 500, 200] give friendIndex 2 and nextFriendScore 200.
        if (Singleton<FriendsInfo>.Instance.mFriendStageRank != null)
            if (Singleton<FriendsInfo>.Instance.mFriendStageRank.Find(delegate (FriendStageRank x) { return x.StageID == Singleton<GameData>.Instance.StageID; }).mFriendRankInfo.Count > 0)
            {
                friendIndex = Singleton<FriendsInfo>.Instance.mFriendStageRank.Find(delegate (FriendStageRank x) { return x.StageID == Singleton<GameData>.Instance.StageID; }).mFriendRankInfo.Count;
                getFriendScore();
            }

        // Start first finds everything by name or tag, then calls initSkill, fills the per-cat
        // geometry, and finally starts the HP timer; initSkill depends on objects found here.
        myCamera = GameObject.Find("Main Camera").GetComponent<GameCamera>();
        Player = GameObject.Find("Player" + CatIndex);
        UserCat = GameObject.Find("Player" + CatIndex + "/player");
        catCircle = GameObject.Find("Player" + CatIndex + "Circle").GetComponent<CircleCollider2D>();
        anim = GetComponent<Animator>();
        BigScale = new Vector3(2f, 2f, 1);
        NormalScale = new Vector3(1f, 1f, 1);

        myPet = GameObject.Find("pet").GetComponent<PetAction>();

        // Cats 4, 9 and 11 load a normal and a special animator controller, the special one with
        // an "s" suffix. When skinIndex is not 0, the skin variant is loaded. Their skill cycles
        // swap UserCat between these two controllers.
        if (CatID == 4 || CatID == 9 || CatID == 11)
        {
            if (Singleton<GameData>.Instance.skinIndex != 0)
            {
                contr = (RuntimeAnimatorController)Instantiate(Resources.Load("Animation/Controllers/cat" + CatID + "_skin" + Singleton<GameData>.Instance.skinIndex));
                special_contr = (RuntimeAnimatorController)Instantiate(Resources.Load("Animation/Controllers/cat" + CatID + "s_skin" + Singleton<GameData>.Instance.skinIndex));
            }
            else
            {
                contr = (RuntimeAnimatorController)Instantiate(Resources.Load("Animation/Controllers/cat" + CatID));
                special_contr = (RuntimeAnimatorController)Instantiate(Resources.Load("Animation/Controllers/cat" + CatID + "s"));
            }
        }

        groundCheck = transform.Find("groundCheck");
        dust = GameObject.Find("Player" + CatIndex + "/player/dust");
        dust_heaven = GameObject.Find("Player" + CatIndex + "/player/dust_heaven");
        dust_jump = GameObject.Find("Player" + CatIndex + "/player/dust_jump");
        effect_heaven = GameObject.Find("Player" + CatIndex + "/player/effect_heaven");
        effect_kick = GameObject.Find("Player" + CatIndex + "/player/effect_kick");
        effect_hurt = GameObject.Find("Player" + CatIndex + "/player/effect_hurt");
        effect_nohurt = GameObject.Find("Player" + CatIndex + "/player/effect_nohurt");
        effect_protect = GameObject.Find("Player" + CatIndex + "/player/effect_protect");
        effect_magnetic = GameObject.Find("Player" + CatIndex + "/player/effect_magnetic");
        cat9_effect_1 = GameObject.Find("Player" + CatIndex + "/player/effect-1");
        cat9_effect_2 = GameObject.Find("Player" + CatIndex + "/player/effect-2");
        cat11_change_bar = GameObject.Find("Player" + CatIndex + "/player/change_bar");
        cat11_change_effect = GameObject.Find("Player" + CatIndex + "/player/change_effect");

        // Other cats hide cat 11's charge bar and change effect. Only the CatID 11 branches turn
        // them on again.
        if (CatID != 11) { cat11_change_bar.SetActive(false); cat11_change_effect.SetActive(false); }

        nohp_Bg = GameObject.FindWithTag("nohpeffect");
        Boss = GameObject.FindWithTag("boss");
        savePet = GameObject.FindWithTag("savepet");
        mGainManager = GameObject.Find("gainObject").GetComponent<GainManager>();

        mBgFarManager = GameObject.Find("bg_far").GetComponent<BgFarManager>();
        mBgMidManager = GameObject.Find("bg_mid").GetComponent<BgMidManager>();
        mBgNearManager = GameObject.Find("bg_near").GetComponent<BgNearManager>();
        mFireManager = GameObject.Find("fire").GetComponent<FireManager>();
        mCreateItemManager = GameObject.Find("createItem").GetComponent<CreateItemManager>();
        mHPManager = GameObject.Find("bar").GetComponent<HPManager>();
        mHeavenManager = GameObject.Find("Heaven").GetComponent<HeavenManager>();
        mHeavenEffectManager = GameObject.Find("HeavenEffect").GetComponent<HeavenEffectManager>();

        Collect = GameObject.Find("UI/Collect");
        if (Singleton<GameData>.Instance.hasCollectActivity)
        {
            Collect.SetActive(true);
        }
        else
        {
            Collect.SetActive(false);
        }

        // SuperBar starts disabled and is switched only by SuperTimer.
        SuperBar = GameObject.Find("Road_Player1").GetComponent<BoxCollider2D>();
        SuperBar.enabled = false;

        // The collect array has 3 slots, but only slots 0 and 1 are filled and used by
        // showCollect.
        CollectSpriteRenderer = new SpriteRenderer[3];
        CoinSpriteRenderer = new SpriteRenderer[5];
        ScoreSpriteRenderer = new SpriteRenderer[8];
        for (int i = 0; i < 5; i++)
        {
            CoinSpriteRenderer[i] = GameObject.Find("Coin/coin" + i).GetComponent<SpriteRenderer>();
        }

        for (int i = 0; i < 8; i++)
        {
            ScoreSpriteRenderer[i] = GameObject.Find("score" + i).GetComponent<SpriteRenderer>();
        }

        if (Singleton<GameData>.Instance.hasCollectActivity)
        {
            for (int i = 0; i < 2; i++)
            {
                CollectSpriteRenderer[i] = GameObject.Find("Collect/collect" + i).GetComponent<SpriteRenderer>();
            }
        }
        // Draws the starting counters before play begins.
        showCoin();
        showScore();

        if (Singleton<GameData>.Instance.hasCollectActivity)
        {
            showCollect();
        }

        PauseButton = GameObject.Find("Pause").GetComponent<SpriteRenderer>();

        PauseUp = Resources.Load<Sprite>("game/play_btn_pause_0");
        PauseDown = Resources.Load<Sprite>("game/play_btn_pause_1");

        JumpButton = GameObject.Find("Jump").GetComponent<SpriteRenderer>();
        SlideButton = GameObject.Find("Slide").GetComponent<SpriteRenderer>();

        if (Singleton<GameData>.Instance.operationMode == 1)
        {
            Vector3 tmp = JumpButton.transform.position;
            JumpButton.transform.position = new Vector3(SlideButton.transform.position.x, SlideButton.transform.position.y, SlideButton.transform.position.z);
            SlideButton.transform.position = new Vector3(tmp.x, tmp.y, tmp.z);
        }
        else if (Singleton<GameData>.Instance.operationMode == 2) { }
        // Both button highlights start released.
        GameCamera._GameCamera.setJumpUI(false);
        GameCamera._GameCamera.setSlideUI(false);
        PauseButton.sprite = PauseUp;

        CameraTransform = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z);

        //Skill initial data
        initSkill();
        // initSkill has just run with the stats. This switch copies one cat's collider,
        // ground-offset and effect-offset set. Cat 11 uses the shared base values plus its strong
        // set, and its CAT_BIG_DUST_HEAVEN_VT is assigned twice, ending as
        // CAT_BIG_DUST_HEAVEN_VECTOR.
        switch (CatID)
        {
            case 4:
                CAT_OFFSET_Y_NORMAL = CAT4_offsetY_Normal;
                CAT_OFFSET_Y_BIG = CAT4_offsetY_Big;
                CAT_SLIDE_BOX_CENTER_XX = CAT4_SLIDE_BOX_CENTER_X;
                CAT_SLIDE_BOX_CENTER_YY = CAT4_SLIDE_BOX_CENTER_Y;
                CAT_SLIDE_BOX_SIZE_XX = CAT4_SLIDE_BOX_SIZE_X;
                CAT_SLIDE_BOX_SIZE_YY = CAT4_SLIDE_BOX_SIZE_Y;
                CAT_RUN_BOX_CENTER_XX = CAT4_RUN_BOX_CENTER_X;
                CAT_RUN_BOX_CENTER_YY = CAT4_RUN_BOX_CENTER_Y;
                CAT_RUN_BOX_SIZE_XX = CAT4_RUN_BOX_SIZE_X;
                CAT_RUN_BOX_SIZE_YY = CAT4_RUN_BOX_SIZE_Y;
                CAT_DUST_VT = CAT4_DUST_VECTOR;
                CAT_DUST_HEAVEN_VT = CAT4_DUST_HEAVEN_VECTOR;
                CAT_BIG_DUST_VT = CAT4_BIG_DUST_VECTOR;
                CAT_BIG_DUST_HEAVEN_VT = CAT4_BIG_HEAVEN_DUST_VECTOR;
                CAT_SLIDE_EFFECT_MAGNETIC_VT = CAT4_SLIDE_EFFECT_MAGNETIC_VECTOR;
                CAT_RUN_EFFECT_MAGNETIC_VT = CAT4_RUN_EFFECT_MAGNETIC_VECTOR;
                break;
            case 11:
                CAT_OFFSET_Y_NORMAL = CAT_offsetY_Normal;
                CAT_OFFSET_Y_BIG = CAT_offsetY_Big;
                CAT_SLIDE_BOX_CENTER_XX = CAT_SLIDE_BOX_CENTER_X;
                CAT_SLIDE_BOX_CENTER_YY = CAT_SLIDE_BOX_CENTER_Y;
                CAT_SLIDE_BOX_SIZE_XX = CAT_SLIDE_BOX_SIZE_X;
                CAT_SLIDE_BOX_SIZE_YY = CAT_SLIDE_BOX_SIZE_Y;
                CAT_RUN_BOX_CENTER_XX = CAT_RUN_BOX_CENTER_X;
                CAT_RUN_BOX_CENTER_YY = CAT_RUN_BOX_CENTER_Y;
                CAT_RUN_BOX_SIZE_XX = CAT_RUN_BOX_SIZE_X;
                CAT_RUN_BOX_SIZE_YY = CAT_RUN_BOX_SIZE_Y;
                CAT_DUST_VT = CAT_DUST_VECTOR;
                CAT_DUST_HEAVEN_VT = CAT_DUST_HEAVEN_VECTOR;
                CAT_BIG_DUST_HEAVEN_VT = CAT_BIG_DUST_VECTOR;
                CAT_OFFSET_Y_SKILL_NORMAL = CAT11_offsetY_Strong_Normal;
                CAT_OFFSET_Y_SKILL_BIG = CAT11_offsetY_Strong_Big;
                CAT_SKILL_SLIDE_BOX_CENTER_XX = CAT11_STRONG_SLIDE_BOX_CENTER_X;
                CAT_SKILL_SLIDE_BOX_CENTER_YY = CAT11_STRONG_SLIDE_BOX_CENTER_Y;
                CAT_SKILL_SLIDE_BOX_SIZE_XX = CAT11_STRONG_SLIDE_BOX_SIZE_X;
                CAT_SKILL_SLIDE_BOX_SIZE_YY = CAT11_STRONG_SLIDE_BOX_SIZE_Y;
                CAT_SKILL_RUN_BOX_CENTER_XX = CAT11_STRONG_RUN_BOX_CENTER_X;
                CAT_SKILL_RUN_BOX_CENTER_YY = CAT11_STRONG_RUN_BOX_CENTER_Y;
                CAT_SKILL_RUN_BOX_SIZE_XX = CAT11_STRONG_RUN_BOX_SIZE_X;
                CAT_SKILL_RUN_BOX_SIZE_YY = CAT11_STRONG_RUN_BOX_SIZE_Y;
                CAT_SKILL_DUST_VT = CAT11_STRONG_DUST_VECTOR;
                CAT_BIG_DUST_VT = CAT11_BIG_DUST_VECTOR;
                CAT_SKILL_BIG_DUST_VT = CAT11_STRONG_BIG_DUST_VECTOR;
                CAT_BIG_DUST_HEAVEN_VT = CAT_BIG_DUST_HEAVEN_VECTOR;
                CAT_SLIDE_EFFECT_MAGNETIC_VT = CAT_SLIDE_EFFECT_MAGNETIC_VECTOR;
                CAT_RUN_EFFECT_MAGNETIC_VT = CAT_RUN_EFFECT_MAGNETIC_VECTOR;
                break;
            default:
                CAT_OFFSET_Y_NORMAL = CAT_offsetY_Normal;
                CAT_OFFSET_Y_BIG = CAT_offsetY_Big;
                CAT_SLIDE_BOX_CENTER_XX = CAT_SLIDE_BOX_CENTER_X;
                CAT_SLIDE_BOX_CENTER_YY = CAT_SLIDE_BOX_CENTER_Y;
                CAT_SLIDE_BOX_SIZE_XX = CAT_SLIDE_BOX_SIZE_X;
                CAT_SLIDE_BOX_SIZE_YY = CAT_SLIDE_BOX_SIZE_Y;
                CAT_RUN_BOX_CENTER_XX = CAT_RUN_BOX_CENTER_X;
                CAT_RUN_BOX_CENTER_YY = CAT_RUN_BOX_CENTER_Y;
                CAT_RUN_BOX_SIZE_XX = CAT_RUN_BOX_SIZE_X;
                CAT_RUN_BOX_SIZE_YY = CAT_RUN_BOX_SIZE_Y;
                CAT_DUST_VT = CAT_DUST_VECTOR;
                CAT_DUST_HEAVEN_VT = CAT_DUST_HEAVEN_VECTOR;
                CAT_BIG_DUST_VT = CAT_BIG_DUST_VECTOR;
                CAT_BIG_DUST_HEAVEN_VT = CAT_BIG_DUST_HEAVEN_VECTOR;
                CAT_SLIDE_EFFECT_MAGNETIC_VT = CAT_SLIDE_EFFECT_MAGNETIC_VECTOR;
                CAT_RUN_EFFECT_MAGNETIC_VT = CAT_RUN_EFFECT_MAGNETIC_VECTOR;
                break;
        }
        // The HP drain timer starts last, after HP and the drain interval are set.
        mHPManager.startHPTimer();
    }
    /// <summary>
    /// Lifts Player toward (-2.45, 1) by 0.05 units a frame, with the rescue pet 0.5 above it.
    /// MoveTowards returns the exact target once it is within reach, so the equality checks end the
    /// save. It then restores physics, starts the run animation and clears isHoleSave, leaving
    /// isSuper for the 5 s SuperTimer to clear. Example: rising from y -5 takes 120 frames.
    /// </summary>
    void Update_HoleSave()
    {
        //游戏缺口处理
        savePet.SetActive(true);
        Player.transform.position = Vector3.MoveTowards(Player.transform.position, new Vector3(-2.45f, 1, Player.transform.position.z), 0.05f);
        savePet.transform.position = new Vector3(Player.transform.position.x, Player.transform.position.y + 0.5f, Player.transform.position.z);
        if (Player.transform.position.x == -2.45f)
        {
            if (Player.transform.position.y == 1)
            {
                Player.rigidbody2D.isKinematic = false;
                anim.SetTrigger("Run");
                isHoleSave = false;
                isSuper = true;
            }
        }
    }
    /// <summary>
    /// Requests the death animation again every frame until the Animator is in a death state.
    /// hadSlideDie picks the sliding one.
    /// </summary>
    void Update_Die()
    {
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("cat_die") || anim.GetCurrentAnimatorStateInfo(0).IsName("cat_slide_die"))
        {
            return;
        }
        else
        {
            if (hadSlideDie)
            {
                anim.SetTrigger("Slide_Die");
            }
            else
            {
                anim.SetTrigger("Die");
            }
        }
    }
    /// <summary>
    /// Keeps the fly animation and pins Player at x -2.45, with y set to this frame's deltaTime, so
    /// just above 0.
    /// </summary>
    void Update_SuperFly()
    {
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("cat_fly"))
        {
        }
        else
        {
            anim.SetTrigger("Fly");
        }
        Player.transform.position = new Vector3(-2.45f, 0 + Time.deltaTime, Player.transform.position.z);
    }
    /// <summary>
    /// Heaven has two phases. Before flying, the cat becomes airborne once its parent rises to y
    /// -1.5. While flying, landing switches to the Fly_Run animation and ends flying; otherwise the
    /// fly animation is re-requested.
    /// </summary>
    void Update_Heaven()
    {
        if (isHeavenFly)
        {

            if (grounded)
            {
                anim.SetTrigger("Fly_Run");
                isHeavenFly = false;
            }
            else
            {
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("cat_fly"))
                {

                }
                else
                {
                    anim.SetTrigger("Fly");
                }
            }
        }
        else
        {
            //當前位置
            if (transform.parent.transform.position.y >= -1.5)
            {
                isHeavenFly = true;
            }
        }
    }
    /// <summary>
    /// On the ground during a rocket, re-requests the rocket animation unless the Animator is
    /// already rocketing, sliding or jumping.
    /// </summary>
    void Update_Rocket()
    {
        if (grounded)
        {
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("cat_rocket") || anim.GetCurrentAnimatorStateInfo(0).IsName("cat_slide") || anim.GetCurrentAnimatorStateInfo(0).IsName("cat_jump_01") || anim.GetCurrentAnimatorStateInfo(0).IsName("cat_jump_02"))
                return;
            else
            {
                anim.SetTrigger("Rocket");
            }
        }
    }
    /// <summary>
    /// Linecasts from Player to groundCheck against the RoadCheck layer only; Jump also accepts
    /// Road. On a hit it clears the jump UI, puts the sprite upright and sets initFinish.
    /// </summary>
    void Update_GroundCheck()
    {
        grounded = Physics2D.Linecast(Player.transform.position, groundCheck.position, 1 << LayerMask.NameToLayer("RoadCheck"));
        if (grounded)
        {
            JumpFinish();
            if (UserCat.transform.rotation.z != 0)
            {
                UserCat.transform.rotation = Quaternion.identity;
            }
            initFinish = true;
            // Until the tutorial has been seen, every grounded frame asks the camera to pause the
            // cat.
            if (!Singleton<GameData>.Instance.hadSeeTutorial)
            {
                GameCamera._GameCamera.PauseCat();
            }
        }
    }
    /// <summary>
    /// Runs every frame while Player is below y -5, and does nothing when dead or invulnerable.
    /// With saves left, it uses one, freezes physics, heals by holeSaveHP capped at HPMax and gives
    /// 5 s of invulnerability; Update_HoleSave then lifts the cat. With none left, the fall kills.
    /// Example: HP 50, HPMax 60, holeSaveHP 20 gives 60.
    /// </summary>
    void Update_HoleDieCheck()
    {
        if (!isDie && !isSuper)
        {
            UnityEngine.Debug.Log("hole Save............." + holeSaveCount);
            if (holeSaveCount > 0)
            {
                holeSaveCount--;
                isHoleSave = true;
                Player.rigidbody2D.isKinematic = true;
                int tmpHP = HP + holeSaveHP;
                if (tmpHP > HPMax)
                {
                    HP = HPMax;
                }
                else
                {
                    HP = tmpHP;
                }
                mHPManager.reshow();
                anim.SetTrigger("Hole_Save");
                StartCoroutine(SuperTimer(5));
            }
            else
            {
                anim.SetTrigger("hole_die");
                Die();
            }
        }
    }

    /// <summary>
    /// Places groundCheck and the dust sprites for the current size and strong state, and eases the
    /// scale.
    /// </summary>
    void Update_GroundPosition()
    {
        if (isBig)
        {
            if (isStrong)
            {
                groundCheck.position = new Vector3(Player.transform.position.x, Player.transform.position.y + CAT_OFFSET_Y_SKILL_BIG, Player.transform.position.z);
                dust.transform.position = Player.transform.position + CAT_SKILL_BIG_DUST_VT;
            }
            else
            {
                groundCheck.position = new Vector3(Player.transform.position.x, Player.transform.position.y + CAT_OFFSET_Y_BIG, Player.transform.position.z);
                dust.transform.position = Player.transform.position + CAT_BIG_DUST_VT;
            }
            // Lerp covers 10% of the remaining gap each frame toward 2x. The normal branch uses
            // MoveTowards at 0.1 per frame, so shrinking from 2x to 1x takes 10 frames.
            Player.transform.localScale = Vector3.Lerp(Player.transform.localScale, BigScale, 0.1f);
            dust_heaven.transform.position = Player.transform.position + CAT_BIG_DUST_HEAVEN_VT;
        }
        else
        {
            if (isStrong)
            {
                groundCheck.position = new Vector3(Player.transform.position.x, Player.transform.position.y + CAT_OFFSET_Y_SKILL_NORMAL, Player.transform.position.z);
                dust.transform.position = Player.transform.position + CAT_SKILL_DUST_VT;
            }
            else
            {
                groundCheck.position = new Vector3(Player.transform.position.x, Player.transform.position.y + CAT_OFFSET_Y_NORMAL, Player.transform.position.z);
                dust.transform.position = Player.transform.position + CAT_DUST_VT;
            }
            Player.transform.localScale = Vector3.MoveTowards(Player.transform.localScale, NormalScale, 0.1f);
            // Only at normal size is x pinned to the run lane, -2.45.
            Player.transform.position = new Vector3(-2.45f, Player.transform.position.y, Player.transform.position.z);
            dust_heaven.transform.position = Player.transform.position + CAT_DUST_HEAVEN_VT;
        }
    }
    // Update is called once per frame
    void Update()
    {
        // The frame runs in this order: periodic collection, then an early exit for hole save,
        // death or resume countdown. Then come cat 11's controller swap, pet state, the ground
        // check, key and touch input, positioning, collider sizing, effect toggles and the fall
        // checks.
        if (Singleton<GameData>.Instance.highQualityOn)
        {
            // Forces a garbage collection every 50 frames in high quality and every 30 in low
            // quality.
            if (Time.frameCount % 50 == 0)
                System.GC.Collect();
        }
        else
        {
            if (Time.frameCount % 30 == 0)
                System.GC.Collect();
        }
        // During a hole save nothing else runs, including input and the fall checks.
        if (isHoleSave)
        {
            //游戏缺口处理
            Update_HoleSave();
            return;
        }


        // After a save, the rescue pet floats up to y 10 at 0.05 a frame and hides there.
        if (savePet.activeSelf)
        {
            savePet.transform.position = Vector3.MoveTowards(savePet.transform.position, new Vector3(savePet.transform.position.x, 10, savePet.transform.position.z), 0.05f);
            if (savePet.transform.position.y == 10)
            {
                savePet.SetActive(false);
            }
        }

        // While dead, only the death animation is kept up.
        if (isDie)
        {
            Update_Die();
            return;
        }

        // During the resume countdown the cat is frozen, and no input is read.
        if (isResume)
        {
            return;
        }

        #region Cat11超級技能變化
        // Cat 11 uses the special controller while strong and outside heaven. Otherwise it uses
        // the normal one and shows the charge bar 1.4 units above the cat. Comparing before
        // assigning avoids resetting the Animator every frame.
        if (CatID == 11 && isStrong && !isHeaven)
        {
            cat11_change_bar.SetActive(false);
            if (UserCat.GetComponent<Animator>().runtimeAnimatorController != special_contr)
            {
                UserCat.GetComponent<Animator>().runtimeAnimatorController = special_contr;
            }
        }
        else if (CatID == 11)
        {
            cat11_change_bar.SetActive(true);
            cat11_change_bar.transform.position = Player.transform.position + new Vector3(0f, 1.4f, 0f);
            cat11_change_effect.transform.position = Player.transform.position + new Vector3(0f, 0f, 0f);
            if (UserCat.GetComponent<Animator>().runtimeAnimatorController != contr)
            {
                UserCat.GetComponent<Animator>().runtimeAnimatorController = contr;
            }
        }
        #endregion
        if (isSuperFly)
        {
            Update_SuperFly();
        }
        // The pet mirrors the cat's state: flying in heaven, rocketing with a rocket, otherwise
        // running.
        if (isHeaven)
        {
            Update_Heaven();
            if (myPet != null)
            {
                myPet.Fly();
            }
        }
        else if (isRocket)
        {
            if (myPet != null)
            {
                myPet.Rocket();
            }
        }
        else if (myPet != null)
        {
            myPet.Run();
        }

        if (isRocket && !isDie)
        {
            Update_Rocket();
        }


        //--GroundCheck偵測地板
        Update_GroundCheck();

        //--Key/TouchClick
        KeyClick();
        TouchClick();

        //--行為改變位置
        //Normal BackGround
        Update_GroundPosition();



        // Sets the collider to the slide or run box each frame. The strong box is used only while
        // strong and not in heaven, passing, dead or resuming. The magnet ring follows the
        // matching offset.
        if (isSlide)
        {
            if (isStrong && !isHeaven && !isPass && !isDie && !isResume)
            {
                GetComponent<BoxCollider2D>().center = new Vector2(CAT_SKILL_SLIDE_BOX_CENTER_XX, CAT_SKILL_SLIDE_BOX_CENTER_YY);
                GetComponent<BoxCollider2D>().size = new Vector2(CAT_SKILL_SLIDE_BOX_SIZE_XX, CAT_SKILL_SLIDE_BOX_SIZE_YY);
            }
            else
            {
                GetComponent<BoxCollider2D>().center = new Vector2(CAT_SLIDE_BOX_CENTER_XX, CAT_SLIDE_BOX_CENTER_YY);
                GetComponent<BoxCollider2D>().size = new Vector2(CAT_SLIDE_BOX_SIZE_XX, CAT_SLIDE_BOX_SIZE_YY);
            }
            effect_magnetic.transform.position = Player.transform.position + CAT_SLIDE_EFFECT_MAGNETIC_VT;
        }
        else
        {
            if (isStrong && !isHeaven && !isPass && !isDie && !isResume)
            {
                GetComponent<BoxCollider2D>().center = new Vector2(CAT_SKILL_RUN_BOX_CENTER_XX, CAT_SKILL_RUN_BOX_CENTER_YY);
                GetComponent<BoxCollider2D>().size = new Vector2(CAT_SKILL_RUN_BOX_SIZE_XX, CAT_SKILL_RUN_BOX_SIZE_YY);
            }
            else
            {
                GetComponent<BoxCollider2D>().center = new Vector2(CAT_RUN_BOX_CENTER_XX, CAT_RUN_BOX_CENTER_YY);
                GetComponent<BoxCollider2D>().size = new Vector2(CAT_RUN_BOX_SIZE_XX, CAT_RUN_BOX_SIZE_YY);
            }
            effect_magnetic.transform.position = Player.transform.position + CAT_RUN_EFFECT_MAGNETIC_VT;
        }
        effect_heaven.transform.position = Player.transform.position;
        effect_nohurt.transform.position = Player.transform.position;
        effect_kick.transform.position = new Vector3(Player.transform.position.x + 0.5f, Player.transform.position.y - 0.4f, Player.transform.position.z);
        effect_hurt.transform.position = new Vector3(Player.transform.position.x + 0.6f, Player.transform.position.y, Player.transform.position.z);
        effect_protect.transform.position = new Vector3(Player.transform.position.x + 0.5f, Player.transform.position.y, Player.transform.position.z);
        dust_jump.transform.position = new Vector3(Player.transform.position.x - 0.4f, Player.transform.position.y - 0.6f, Player.transform.position.z);


        //--依狀態顯示Effect
        if (isProtect)
        {
            effect_protect.GetComponent<SpriteRenderer>().enabled = true;
        }
        else
        {
            effect_protect.GetComponent<SpriteRenderer>().enabled = false;
        }
        if (isMagnetic)
        {
            effect_magnetic.GetComponent<SpriteRenderer>().enabled = true;
        }
        else
        {
            effect_magnetic.GetComponent<SpriteRenderer>().enabled = false;
        }
        // In heaven the charge bar is hidden. The heaven dust shows only while running on the
        // heaven road, and ordinary dust is restored after leaving.
        if (isHeaven)
        {
            cat11_change_bar.SetActive(false);
            if (isHeavenFly)
            {
                dust_heaven.GetComponent<SpriteRenderer>().enabled = false;
            }
            else
            {
                dust.GetComponent<SpriteRenderer>().enabled = false;
                dust_heaven.GetComponent<SpriteRenderer>().enabled = true;
            }
        }
        else
        {
            dust_heaven.GetComponent<SpriteRenderer>().enabled = false;
            dust.GetComponent<SpriteRenderer>().enabled = true;
        }
        // The low-HP background is shown only outside heaven.
        if (isShowMsgBg && !isHeaven) { nohp_Bg.GetComponent<SpriteRenderer>().enabled = true; }
        else { nohp_Bg.GetComponent<SpriteRenderer>().enabled = false; }

        // Below y -5 the cat has fallen into a hole, and the save-or-die check runs each frame.
        if (Player.transform.position.y < -5)
        {
            Update_HoleDieCheck();
        }
        // Pushed back past x -5.5, the cat dies outright, with no hole save.
        if (Player.transform.position.x < -5.5f)
        {
            anim.SetTrigger("hole_die");
            Die();
        }

    }
    //飛行道具用
    public void Fly()
    {
        // Clears the parent body's velocity, so each press starts a fresh climb. The 450 upward
        // force is added only below y 1.6, which keeps repeated presses from lifting the cat past
        // that height.
        anim.SetTrigger("Fly");
        transform.parent.rigidbody2D.velocity = Vector2.zero;
        if (Player.transform.position.y < 1.6f)
        {
            transform.parent.rigidbody2D.AddForce(new Vector2(0, 450));
        }
    }

    /// <summary>
    /// Waits 0.25 s before sliding.
    /// </summary>
    IEnumerator AISlide()
    {
        yield return new WaitForSeconds(0.25f);
        Slide();
    }
    IEnumerator AIJump()
    {
        // The first 10 calls end at once without jumping. Later calls each wait 0.5 s and then
        // jump.
        if (testCount < 10)
        {
            testCount++;
            yield return null;
        }
        else
        {
            yield return new WaitForSeconds(0.5f);
            Jump();
        }
    }
    //給貓咪跳多下用
    public void Jump()
    {
        // Ignored while super-flying, passing, dead or below y -2.6. Touching RoadCheck or Road
        // gives the ground jump and arms dblJump. In the air with dblJump armed it gives the air
        // jump and disarms it. Otherwise the press does nothing, so at most two jumps happen per
        // airtime.
        if (isSuperFly || isPass || isDie || Player.transform.position.y < -2.6f) { return; }
        if (Physics2D.Linecast(Player.transform.position, groundCheck.position, 1 << LayerMask.NameToLayer("RoadCheck")) || Physics2D.Linecast(Player.transform.position, groundCheck.position, 1 << LayerMask.NameToLayer("Road")))
        {
            Jump1();
            dblJump = true;
        }
        else if (dblJump)
        {
            Jump2();
            dblJump = false;
        }
    }

    /// <summary>
    /// Forces the first jump state and sets vertical velocity to 9 + jumpHigh. Setting rather than
    /// adding means any fall speed does not shorten the jump.
    /// </summary>
    void Jump1()
    {
        anim.Play("cat_jump_01");
        anim.SetTrigger("Jump");
        audio.PlayOneShot(jumpAudioClip);
        Player.GetComponent<Rigidbody2D>().velocity = new Vector3(0f, jump1_H + jumpHigh, 0f);
        dust_jump.GetComponent<SpriteRenderer>().enabled = true;
        GameCamera._GameCamera.setJumpUI(true);
    }

    /// <summary>
    /// The air jump sets velocity to 11 + jumpHigh and hides the take-off dust.
    /// </summary>
    void Jump2()
    {
        dust_jump.GetComponent<SpriteRenderer>().enabled = false;
        anim.Play("cat_jump_02");
        audio.PlayOneShot(jumpAudioClip);
        Player.GetComponent<Rigidbody2D>().velocity = new Vector3(0f, jump2_H + jumpHigh, 0f);
        GameCamera._GameCamera.setJumpUI(true);
    }
    /// <summary>
    /// Releases the jump button highlight and hides the take-off dust.
    /// </summary>
    public void JumpFinish()
    {
        GameCamera._GameCamera.setJumpUI(false); dust_jump.GetComponent<SpriteRenderer>().enabled = false;
    }
    /// <summary>
    /// Ignored while dead, super-flying or before the first landing. The slide sound plays at most
    /// once per 0.5 s: slides at t = 1.0 and 1.3 play once, and one at 1.6 plays again.
    /// </summary>
    public void Slide()
    {
        if (isDie || isSuperFly || !initFinish)
        {
            return;
        }
        isSlide = true;
        anim.SetTrigger("Slide");

        slideCurrentTime = Time.time;
        if (slideCurrentTime - slidelastTime > 0.5f)
        {
            audio.PlayOneShot(slideAudioClip);
            slidelastTime = slideCurrentTime;
        }
        GameCamera._GameCamera.setSlideUI(true);
    }
    /// <summary>
    /// Clears the slide pose flag and the button highlight. Update then switches the collider back
    /// to the run box.
    /// </summary>
    public void SlideFinish()
    {
        isSlide = false;
        GameCamera._GameCamera.setSlideUI(false);
    }
    /* PauseButton Code */
    //Pause
    void OnApplicationPause(bool pauseStatus)
    {
        // Leaving the app pauses the run unless it is already paused. Returning does not resume;
        // with a lost connection it only saves the run data.
        if (pauseStatus)
        {
            if (!isPause)
            {
                Pause();
            }
        }
        else
        {
            if (Singleton<GameData>.Instance.hadLostConnection)
            {
                SaveGameData();
                UnityEngine.Debug.Log("hadLostConnection But keep running......");
            }
        }
    }
    /// <summary>
    /// Toggles pause. Run data is saved first, even when dead. The resume path hides the ad and
    /// starts the 3.2 s countdown. The pause path shows a banner only to players who have seen the
    /// tutorial, have no blue diamonds and have not paid, then zeroes all speeds and freezes the
    /// Animator and physics.
    /// </summary>
    public void Pause()
    {
        SaveGameData();
        if (isDie)
        {
            return;
        }
        if (isPause)
        {
            UnityEngine.Debug.Log("resume....");
            AdMobObserver.hideAd();
            isResume = true;
            StartCoroutine(waitResume());
            if (Singleton<GameData>.Instance.isTryPlay)
            {
                AdMobObserver.hideAd();
            }
        }
        else
        {
            UnityEngine.Debug.Log("pause");
            if (Singleton<GameData>.Instance.hadSeeTutorial)
            {
                if (Singleton<UserInfo>.Instance.BlueDiamond > 0 || Singleton<UserInfo>.Instance.HadPay == 1)
                {
                    AdMobObserver.hideAd();
                }
                else
                {
                    AdMobObserver.hideAd();
                    AdMobObserver.showBanner("ca-app-pub-0000000000000000/0000000000", string.Empty, gameObject.name, "MR", "cp", false);
                    AdMobObserver.setAdPos(330, 0);
                }
            }
            StopPlay();
            anim.enabled = false;
            Player.GetComponent<Rigidbody2D>().isKinematic = true;
            PauseButton.sprite = PauseDown;
            isPause = true;
        }
    }
    /// <summary>
    /// Counts 3, 2, 1, 0 with 0.8 s per step, so 3.2 s in all, then clears isResume and calls
    /// Resume.
    /// </summary>
    IEnumerator waitResume()
    {
        audio.PlayOneShot(goAudioClip);
        resumeCount = 3;
        while (resumeCount >= 0)
        {
            yield return new WaitForSeconds(0.8f);
            resumeCount--;
        }
        isResume = false;
        Resume();
    }
    /// <summary>
    /// Restores speeds. A running rocket adds 0.07 to the gain and every background layer, matching
    /// Rocket.
    /// </summary>
    void Resume()
    {
        PauseButton.sprite = PauseUp;
        isPause = false;
        if (isRocket)
        {
            mGainManager.setSpeed(0.07f + speed);
            mBgFarManager.setSpeed(addSpeed + 0.07f + Singleton<StageData>.Instance.scenceFarSpeed);
            mBgMidManager.setSpeed(addSpeed + 0.07f + Singleton<StageData>.Instance.scenceMidSpeed);
            mBgNearManager.setSpeed(addSpeed + 0.07f + Singleton<StageData>.Instance.scenceNearSpeed);
        }
        else
        {
            mGainManager.setSpeed(speed);
            mBgFarManager.setSpeed(addSpeed + Singleton<StageData>.Instance.scenceFarSpeed);
            mBgMidManager.setSpeed(addSpeed + Singleton<StageData>.Instance.scenceMidSpeed);
            mBgNearManager.setSpeed(addSpeed + Singleton<StageData>.Instance.scenceNearSpeed);
        }
        anim.enabled = true;
        Player.GetComponent<Rigidbody2D>().isKinematic = false;
    }
    /// <summary>
    /// After a 2 s wait, clears the slide, hurt, rocket, big and strong states. It puts Player back
    /// at (-2.45, 1) if it left through the left edge or a hole. HP becomes HPMax / 2 with a tool,
    /// or reviveHP without. Then it re-enables the buttons, restarts the run animation and speeds,
    /// gives 5 s of invulnerability and shows the boss again. Only MapID 2 resets the offer
    /// counter.
    /// </summary>
    public IEnumerator Revive(bool useTool)
    {
        //Player reset
        yield return new WaitForSeconds(2f);
        SlideFinish();
        isSlide = false;
        isDie = false;
        isHurt = false;
        isRocket = false;
        isBig = false;
        isStrong = false;
        if (Player.transform.position.x < -5.5f)
        {
            Player.transform.position = new Vector3(-2.45f, 1, Player.transform.position.z);
        }
        if (Player.transform.position.y < -5)
        {
            Player.transform.position = new Vector3(-2.45f, 1, Player.transform.position.z);
        }
        UseReviveTool = useTool;
        if (useTool)
        {
            HP = HPMax / 2;
        }
        else
        {
            HP = reviveHP;
        }
        mHPManager.Revive();

        //Active Button
        GameObject.Find("Jump").GetComponent<BoxCollider2D>().enabled = true;
        GameObject.Find("Slide").GetComponent<BoxCollider2D>().enabled = true;

        //Cat Reset
        anim.Play("cat_run");
        Resume();

        StartCoroutine(SuperTimer(5f));
        if (myPet != null)
        {
            myPet.Run();
        }
        if (Singleton<StageData>.Instance.hasBoss)
        {
            Boss.GetComponent<BossAction>().Show();
        }
        isShowMsgBg = false;
        //Game Logic reset
        if (Singleton<GameData>.Instance.MapID == 2)
        {
            reviveCounter = 5;
            hadUseRevive = false;
        }
    }
    /// <summary>
    /// Re-enables the Jump and Slide colliders after 1 s.
    /// </summary>
    IEnumerator reActiveButton()
    {
        yield return new WaitForSeconds(1f);
        GameObject.Find("Jump").GetComponent<BoxCollider2D>().enabled = true;
        GameObject.Find("Slide").GetComponent<BoxCollider2D>().enabled = true;
    }
    IEnumerator superEffect(int maxcount)
    {
        // Blinks the cat between half and full opacity, maxcount times at 0.4 s per blink.
        int supereffect_count = 0;
        while (supereffect_count != maxcount)
        {
            UserCat.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0.5f);
            yield return new WaitForSeconds(0.2f);
            UserCat.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 1f);
            yield return new WaitForSeconds(0.2f);
            supereffect_count++;
        }
    }
    /// <summary>
    /// Gives supersec seconds of invulnerability: isSuper true and SuperBar on, with a 5-blink
    /// effect. When dead or passed it only waits. Timers are not tracked, so each one clears
    /// isSuper and SuperBar when its own wait ends.
    /// </summary>
    public IEnumerator SuperTimer(float supersec)
    {
        if (isDie || isPass)
        {
            yield return new WaitForSeconds(supersec);
        }
        else
        {
            StartCoroutine(superEffect(5));
            isSuper = true;
            SuperBar.enabled = true;
            UserCat.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 1);
            yield return new WaitForSeconds(supersec);
            isSuper = false;
            SuperBar.enabled = false;
        }
    }
    public void Rocket()
    {
        if (isDie)
        {
            return;
        }

        // Priority is raised only for this clip's start, then reset.
        audio.priority = 200;
        audio.PlayOneShot(rocketAudioClip);
        audio.priority = 0;
        // The rocket's extra 0.07 goes to the fire effect and the gain speed. Backgrounds get it
        // only through Resume.
        isRocket = true;
        anim.SetTrigger("Rocket");
        if (myPet != null)
        {
            myPet.Rocket();
        }
        mFireManager.readyFire(CatIndex, 0.07f + speed);
        mGainManager.setSpeed(0.07f + speed);
    }
    void RocketFinish()
    {
        // Gives 1 s of invulnerability as the rocket ends. When called from Die or Pass, isDie or
        // isPass is already set, so this timer only waits. When dead, speeds are left as StopPlay
        // set them.
        StartCoroutine(SuperTimer(1f));
        isRocket = false;
        StopCoroutine("rocket_timerforCat_Keep");
        StopCoroutine("rocket_timerforCat_Trigger");
        mFireManager.finishFire();
        JumpFinish();
        SlideFinish();
        if (isDie)
        {
            return;
        }

        mGainManager.setSpeed(speed);
        mBgFarManager.setSpeed(addSpeed + Singleton<StageData>.Instance.scenceFarSpeed);
        mBgMidManager.setSpeed(addSpeed + Singleton<StageData>.Instance.scenceMidSpeed);
        mBgNearManager.setSpeed(addSpeed + Singleton<StageData>.Instance.scenceNearSpeed);
        if (!isPass)
        {
            anim.SetTrigger("Run");
        }
    }
    IEnumerator ResetPlayer()
    {
        // Half a second after a hit, starts the blink that ends the hurt state. If the Animator is
        // still in the hurt state, it returns to slide or run.
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(nohurtEffect());
        if (isDie || isPass)
        {

        }
        else if (anim.GetCurrentAnimatorStateInfo(0).IsName("cat_hurt"))
        {
            if (isSlide)
            {
                anim.SetTrigger("Slide");
            }
            else
            {
                anim.SetTrigger("Run");
            }
        }
    }
    public void Die()
    {
        // Saves first, so the data is written even on a repeated call. The first call sets isDie
        // after choosing the death animation, then ends slide, jump and rocket, zeroes speeds,
        // issues named stops for the skill timers, cancels HP drain and disables the buttons.
        // Order of outcomes: try-play reports; a free revive is used if any remain; an exhausted
        // offer, prior use, 5 tool revives or a lost connection reports; otherwise the revive
        // offer opens.
        SaveGameData();
        if (isDie) { return; }

        if (isSlide)
        {
            hadSlideDie = true;
            anim.SetTrigger("Slide_Die");
        }
        else
        {
            anim.SetTrigger("Die");
        }
        audio.priority = 200;
        audio.PlayOneShot(die2AudioClip);
        audio.priority = 0;
        isDie = true;
        SlideFinish();
        JumpFinish();
        RocketFinish();
        StopPlay();
        StopSkillTimer();
        mHPManager.cancelHPTimer();

        GameObject.Find("Jump").GetComponent<BoxCollider2D>().enabled = false;
        GameObject.Find("Slide").GetComponent<BoxCollider2D>().enabled = false;
        if (myPet != null)
        {
            myPet.Die();
        }
        if (Singleton<StageData>.Instance.hasBoss)
        {
            Boss.GetComponent<BossAction>().Leave();
        }

        if (Singleton<GameData>.Instance.isTryPlay)
        {
            StartCoroutine(goReport());
        }
        else if (reviveCount > 0)
        {
            reviveCount--;
            UnityEngine.Debug.Log("reviveCount:" + reviveCount);
            StartCoroutine(Revive(false));
        }
        else if (reviveCounter == 0 || hadUseRevive || UseReviveToolCount == 5 || Singleton<GameData>.Instance.hadLostConnection)
        {
            UnityEngine.Debug.Log("goReport.....");
            StartCoroutine(goReport());
        }
        else
        {
            UnityEngine.Debug.Log("waitForReviveUI.....");
            StartCoroutine(waitForReviveUI());
        }
    }
    IEnumerator waitForReviveUI()
    {
        // After 2 s, opens the revive offer and starts the 1 s countdown by name.
        yield return new WaitForSeconds(2f);
        isUseRevive = true;
        StartCoroutine("reviveCountertimer");
    }
    //碰到岩漿用
    public void SlideDie()
    {
        Die();
    }
    /// <summary>
    /// Plays the hurt sound and animation only; HP is changed by the caller.
    /// </summary>
    public void Hurt()
    {
        audio.PlayOneShot(hurtAudioClip);
        anim.SetTrigger("Hurt");
    }
    void StopPlay()
    {
        StopCoroutine("rocket_timerforCat_Keep");
        StopCoroutine("rocket_timerforCat_Trigger");
        // Zeroes the gain and all three background speeds, freezing the scrolling world.
        mGainManager.setSpeed(0f);
        mBgFarManager.setSpeed(0f);
        mBgMidManager.setSpeed(0f);
        mBgNearManager.setSpeed(0f);
    }
    public void Pass()
    {
        // On a boss stage with the boss still alive, reaching the goal counts as death with no
        // revive, because hadUseRevive is set and reviveCount is zeroed. Otherwise the cat stops,
        // plays the pass animation, is pushed upward and reports. isPass is set before
        // RocketFinish, so no run animation is requested. A boss stage clear also counts the
        // treasure as kicked.
        SaveGameData();
        if (Singleton<StageData>.Instance.hasBoss)
        {
            if (Boss.GetComponent<BossAction>().HP > 0)
            {
                hadUseRevive = true;
                reviveCount = 0;
                Die();
                return;
            }
        }
        isPass = true;
        isBig = false;
        RocketFinish();
        StopPlay();
        anim.SetTrigger("Pass");
        Player.GetComponent<Rigidbody2D>().AddForceAtPosition(new Vector2(0, 450), new Vector2(Player.transform.position.x, 2));
        audio.priority = 200;
        audio.PlayOneShot(passAudioClip);
        audio.priority = 0;

        if (Singleton<StageData>.Instance.hasBoss)
        {
            kickTresure = true;
        }
        StartCoroutine(goReport());

    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // A dead cat ignores all triggers.
        if (isDie)
        {
            return;
        }
        if (col.gameObject.name.Contains("Rank"))
        {
            UnityEngine.Debug.Log("hit friend...");
            // Each friend marker scores once: isCollide blocks repeats. It gives 100 points and
            // moves on to the next friend score.
            if (!rankfriend.isCollide)
            {
                if (Singleton<GameData>.Instance.soundOn)
                {
                    AudioClip friendCatAudio = (AudioClip)Resources.Load("Audio/hurt/cat" + rankfriend.friendID + "_hurt");
                    audio.PlayOneShot(friendCatAudio);
                }

                rankfriend.isCollide = true;
                scoreCount += 100;
                showScore();
                getFriendScore();
            }
        }
        //吃道具
        if (col.gameObject.name.Contains("line"))
        {
            // Every gain object named with "line" carries a GainUnit. isEat makes each one count
            // once, even if the trigger fires again.
            GainUnit unit = col.gameObject.GetComponent<GainUnit>();
            //吃過直接撤離
            if (unit.isEat) { return; }
            unit.isEat = true;
            //吃通關寶箱旗子
            if (unit.isCollect)
            {
                // A collect item plays its 2-cycle clear effect and is destroyed when that ends.
                unit.isEat = true;
                unit.isCollectOK = true;
                unit.isMagnetic = false;
                collectCount++;
                StartCoroutine(eatEffect(9, col.gameObject));
                showCollect();
            }
            else if (unit.hurtLV > 0)
            {
                // Obstacle branch. The first case handles a cat not already hurt, or any treasure;
                // a hurt cat touching a normal obstacle takes no further damage.
                if ((!isHurt || unit.isTreasure))
                {
                    // An unkicked treasure is kicked aside by a slide or rocket, and any other
                    // touch is treated as an obstacle hit.
                    if (unit.isTreasure && !kickTresure)
                    {
                        //滑過去 可以踢開 但不死亡
                        if (isSlide || isRocket)
                        {
                            kickTresure = true;
                            StartCoroutine(kickTreasureEffect());
                            UnityEngine.Debug.Log("Get Treasure....");
                            audio.PlayOneShot(treasureAudioClip, 1.0F);
                            col.gameObject.GetComponent<SpriteRenderer>().sprite = Singleton<ResourceManager>.Instance.treasureboxSprite;
                        }
                        else
                        {
                            // Big, rocket and strong cats pass the treasure without harm.
                            if (isBig || isRocket || isStrong) { return; }
                            if (unit.hurtLV == 1)
                            {
                                Singleton<ReportData>.Instance.ob1++;
                            }
                            else if (unit.hurtLV == 2)
                            {
                                Singleton<ReportData>.Instance.ob2++;
                            }
                            else if (unit.hurtLV == 3)
                            {
                                Singleton<ReportData>.Instance.ob3++;
                            }
                            // A full-block roll cancels the hit entirely. Otherwise the cat turns
                            // hurt, and protection absorbs the hit; here isProtect is left for
                            // nohurtEffect to update.
                            if (isReduceAllDamage())
                            {
                                UnityEngine.Debug.Log("no damage...");
                                Singleton<ReportData>.Instance.noDamage++;
                            }
                            else
                            {
                                isHurt = true;
                                StartCoroutine(hurtEffect());
                                if (isProtect)
                                {
                                    StartCoroutine(nohurtEffect());
                                    return;
                                }
                                else
                                {
                                    if (isReducePartDamage())
                                    {
                                        UnityEngine.Debug.Log("less damage...");
                                        Singleton<ReportData>.Instance.lessDamage++;
                                        // Partial block removes one less point: hurtLV 3 costs 2,
                                        // and hurtLV 1 costs nothing.
                                        HP = HP - unit.hurtLV + 1;
                                    }
                                    else
                                    {
                                        HP = HP - unit.hurtLV;
                                        Singleton<ReportData>.Instance.getHurt++;
                                    }
                                    if (HP < 0)
                                    {
                                        HP = 0;
                                    }
                                    UnityEngine.Debug.Log("Get Hurt....");
                                    StartCoroutine(ResetPlayer());
                                    // At 0 HP, HPManager handles the death in both branches.
                                    if (HP == 0)
                                    {
                                        if (isSlide)
                                        {
                                            mHPManager.Die();
                                        }
                                        else
                                        {
                                            mHPManager.Die();
                                        }
                                    }
                                    else
                                    {
                                        Hurt();
                                        mHPManager.Hurt();
                                    }
                                }
                            }
                        }
                        // After any unkicked treasure encounter isSuper is set with no timer.
                        // Later obstacle hits then take the harmless branch until a SuperTimer
                        // ends and clears it.
                        isSuper = true;
                    }
                    else
                    {
                        // A kicked treasure, or a big, invulnerable, rocketing, strong or
                        // super-flying cat, ignores the obstacle. Big and strong contacts are
                        // flagged on the unit.
                        if ((unit.isTreasure && kickTresure) || (isBig || isSuper || isRocket || isStrong || isSuperFly))
                        {
                            if (isBig)
                            {
                                unit.playerBigCollide = true;
                            }
                            if (isStrong)
                            {
                                unit.playerStrongCollide = true;
                            }
                            return;
                        }
                        else
                        {
                            if (isReduceAllDamage())
                            {
                                UnityEngine.Debug.Log("no damage...");
                                Singleton<ReportData>.Instance.noDamage++;
                            }
                            else
                            {
                                isHurt = true;
                                StartCoroutine(hurtEffect());
                                // Here protection absorbs one hit and is turned off at once.
                                // nohurtEffect then recomputes it from protectCount.
                                if (isProtect) { StartCoroutine(nohurtEffect()); isProtect = false; return; }
                                else
                                {
                                    if (unit.hurtLV == 1)
                                    {
                                        Singleton<ReportData>.Instance.ob1++;
                                    }
                                    else if (unit.hurtLV == 2)
                                    {
                                        Singleton<ReportData>.Instance.ob2++;
                                    }
                                    else if (unit.hurtLV == 3)
                                    {
                                        Singleton<ReportData>.Instance.ob3++;
                                    }
                                    if (isReducePartDamage())
                                    {
                                        UnityEngine.Debug.Log("less damage...");
                                        Singleton<ReportData>.Instance.lessDamage++;
                                        HP = HP - unit.hurtLV + 1;
                                    }
                                    else
                                    {
                                        HP = HP - unit.hurtLV;
                                        Singleton<ReportData>.Instance.getHurt++;
                                    }
                                    if (HP < 0)
                                    {
                                        HP = 0;
                                    }
                                    UnityEngine.Debug.Log("Get Hurt....");
                                    StartCoroutine(ResetPlayer());
                                    if (HP == 0)
                                    {
                                        if (isSlide)
                                        {
                                            mHPManager.Die();
                                        }
                                        else
                                        {
                                            mHPManager.Die();
                                        }
                                    }
                                    else
                                    {
                                        Hurt();
                                        mHPManager.Hurt();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (unit.isHeavenBall)
            {
                // Under a magnet the ball is pulled toward this cat.
                if (isMagnetic)
                {
                    unit.setMagnetic(CatIndex);
                }
                //大魔王 給道具/傷害boss
                if (Singleton<StageData>.Instance.hasBoss)
                {
                    // On boss stages, balls act as attacks and boosts. Odd numbers 1, 3, 5 and 7
                    // hit the boss, 2 heals 2 HP, 4 heals 5 HP, and 6 gives 3 s of
                    // invulnerability, with heals capped at HPMax. The attack sound plays at most
                    // once per 0.5 s.
                    attackCurrentTime = Time.time;
                    if (attackCurrentTime - attacklastTime > 0.5f)
                    {
                        audio.PlayOneShot(attackAudioClip);
                        attacklastTime = attackCurrentTime;
                    }
                    mHeavenManager.checkAttack(unit.heavenNum, true);
                    if (unit.heavenNum == 1 || unit.heavenNum == 3 || unit.heavenNum == 5 || unit.heavenNum == 7)
                    {
                        Boss.GetComponent<BossAction>().Attacked();
                    }
                    else if (unit.heavenNum == 2)
                    {
                        int tmpHP = HP + 2;
                        if (tmpHP > HPMax)
                        {
                            HP = HPMax;
                        }
                        else
                        {
                            HP = tmpHP;
                        }
                        mHPManager.reshow();
                    }
                    else if (unit.heavenNum == 4)
                    {
                        int tmpHP = HP + 5;
                        if (tmpHP > HPMax)
                        {
                            HP = HPMax;
                        }
                        else
                        {
                            HP = tmpHP;
                        }
                        mHPManager.reshow();
                    }
                    else if (unit.heavenNum == 6) { StartCoroutine(SuperTimer(3f)); }
                }
                else
                {
                    // Elsewhere, the heaven manager decides whether this ball completes the set.
                    // If it does, the cat is moved up to y 8 and flies, the road, background and
                    // music switch to heaven, and heaventimer, started by name, ends it later.
                    StartCoroutine(eatHeavenEffect(unit.heavenNum));
                    bool goHeaven = mHeavenManager.showBallAndcheckHeaven(unit.heavenNum);
                    if (goHeaven)
                    {
                        mGainManager.loadHeavenArray();
                        Player.transform.position = new Vector3(-2.45f, 8f, Player.transform.position.z);
                        if (myPet != null)
                        {
                            myPet.Fly();
                        }
                        Fly();
                        mGainManager.isHeaven = true;
                        isHeaven = true;
                        isHeavenFly = true;
                        goHeavenCount++;
                        //切換前回覆速度
                        mGainManager.playerChangeRoad();
                        mHeavenEffectManager.isHeaven = true;
                        mHeavenEffectManager.setBg(true);
                        mHeavenEffectManager.changeCount = 0;
                        mBgFarManager.changeSprite(true);
                        mBgMidManager.changeSprite(true);
                        mBgNearManager.changeSprite(true);
                        StartCoroutine("heaventimer");
                        myCamera.playBgMusic(true);
                    }
                }
                // The ball is removed whichever branch ran.
                Destroy(col.gameObject);
                col = null;
            }
            else if (unit.isFlag)
            {
                // A flag only adds to the report counter.
                Singleton<ReportData>.Instance.flag = Singleton<ReportData>.Instance.flag + 1;
            }
            //碰到物件
            else
            {
                // Pickups of every other kind.
                unit.EatFinish = true;
                //加分/加幣
                if (unit.isScore)
                {
                    // Score counts double when any matching double flag is on. Example: a 5-point
                    // item during a rocket with rocketScore gives 10.
                    if ((isRocket && rocketScore) || (isMagnetic && magneticScore) || (isFly && flyScore) || (unit.playerChange && obstacleScore))
                    {
                        scoreCount += (unit.score * 2);
                        Singleton<ReportData>.Instance.score_plus = Singleton<ReportData>.Instance.score_plus + 1;
                    }
                    else
                    {
                        scoreCount = scoreCount + unit.score;
                        Singleton<ReportData>.Instance.score_normal = Singleton<ReportData>.Instance.score_normal + 1;
                    }
                    // Items worth exactly 5 also count as stage items, whether doubled or not.
                    if (unit.score == 5)
                    {
                        stageItemCount = stageItemCount + 1;
                    }
                    showScore();
                    StartCoroutine(eatEffect(unit.score, col.gameObject));
                    Player.audio.PlayOneShot(scoreAudioClip, 1.0F);
                }
                else if (unit.isCoin)
                {
                    // Coins double under the same kinds of conditions, using the coin flags.
                    if ((isRocket && rocketCoin) || (isMagnetic && magneticCoin) || (isFly && flyCoin) || (unit.playerChange && obstacleCoin))
                    {
                        coinCount = coinCount + (unit.coin * 2);
                        Singleton<ReportData>.Instance.coin_plus = Singleton<ReportData>.Instance.coin_plus + 1;
                    }
                    else
                    {
                        coinCount = coinCount + unit.coin;
                        Singleton<ReportData>.Instance.coin_normal = Singleton<ReportData>.Instance.coin_normal + 1;
                    }
                    showCoin();
                    StartCoroutine(eatEffect(unit.coin, col.gameObject));
                    Player.audio.PlayOneShot(coinAudioClip);
                }
                else if (unit.isRocket)
                {
                    // The item rocket is started by name, so the named stop ends a running one.
                    // Resetting rocketWaitTime makes a second pickup restart the full duration.
                    StartCoroutine(eatEffect(6, col.gameObject));
                    Singleton<ReportData>.Instance.rocket = Singleton<ReportData>.Instance.rocket + 1;
                    StopCoroutine("rocket_timerforItem_Keep");
                    rocketWaitTime = 0;
                    StartCoroutine("rocket_timerforItem_Keep");
                }
                else if (unit.isBig)
                {
                    // Big body works the same way, restarted by name with bodyBigWaitTime reset,
                    // and it also clears the hurt state.
                    StopCoroutine("bodyBig_timerforItemKeep");
                    StartCoroutine(eatEffect(6, col.gameObject));
                    Singleton<ReportData>.Instance.big_body = Singleton<ReportData>.Instance.big_body + 1;
                    isBig = true;
                    isHurt = false;
                    bodyBigWaitTime = 0;
                    StartCoroutine("bodyBig_timerforItemKeep");
                }
                else if (unit.isMagnetic)
                {
                    // Each magnet pickup starts another keep timer without stopping the first, and
                    // whichever ends first clears isMagnetic.
                    StartCoroutine(eatEffect(6, col.gameObject));
                    Singleton<ReportData>.Instance.magnetic = Singleton<ReportData>.Instance.magnetic + 1;
                    isMagnetic = true;
                    StartCoroutine(magnetic_timerforItem_Keep());
                }
                else if (unit.isSmallHP)
                {
                    // Heals 10 plus bonusHP, capped. Example: HP 55, HPMax 60, bonus 2 gives 67,
                    // capped to 60.
                    StartCoroutine(eatEffect(7, col.gameObject));
                    Singleton<ReportData>.Instance.small_hp = Singleton<ReportData>.Instance.small_hp + 1;
                    int tmpHP = HP + 10 + bonusHP;
                    if (tmpHP > HPMax)
                    {
                        HP = HPMax;
                    }
                    else
                    {
                        HP = tmpHP;
                    }
                    mHPManager.reshow();
                }
                else if (unit.isBigHP)
                {
                    // Heals 15 plus bonusHP, capped at HPMax.
                    StartCoroutine(eatEffect(8, col.gameObject));
                    Singleton<ReportData>.Instance.big_hp = Singleton<ReportData>.Instance.big_hp + 1;
                    int tmpHP = HP + 15 + bonusHP;
                    if (tmpHP > HPMax)
                    {
                        HP = HPMax;
                    }
                    else
                    {
                        HP = tmpHP;
                    }
                    mHPManager.reshow();
                }
                else if (unit.isAddMoney)
                {
                    StartCoroutine(eatEffect(6, col.gameObject));
                    mGainManager.playerEatAddMoney();
                }
                else if (unit.isAddScore)
                {
                    StartCoroutine(eatEffect(6, col.gameObject));
                    mGainManager.playerEatAddScore();
                }
                else if (unit.isClue)
                {
                    mGainManager.findClue();
                }
            }
        }
    }
    IEnumerator nohurtEffect()
    {
        // Blinks up to 5 times at 0.4 s each, ending early if isHurt is cleared elsewhere, such as
        // by a big-body pickup. While paused, dead or passed it waits without counting. It then
        // restores opacity and clears isHurt. protectCount falls by one on every call, including
        // hits without protection, so it can go below 0, and isProtect stays false then.
        int nohurteffect_count = 0;
        while (nohurteffect_count != 5 && isHurt)
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.2f);
            }
            else
            {
                UserCat.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 1);
                yield return new WaitForSeconds(0.2f);
                UserCat.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0.5f);
                yield return new WaitForSeconds(0.2f);
                nohurteffect_count++;
            }
        }

        UserCat.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 1);
        isHurt = false;
        protectCount--;
        if (protectCount > 0) { isProtect = true; } else { isProtect = false; }
    }
    IEnumerator hurtEffect()
    {
        // Shows the hit spark for 0.1 s.
        effect_hurt.GetComponent<SpriteRenderer>().sprite = Singleton<ResourceManager>.Instance.effectHurtSprite;
        yield return new WaitForSeconds(0.1f);
        effect_hurt.GetComponent<SpriteRenderer>().sprite = null;
    }
    IEnumerator kickTreasureEffect()
    {
        // Shows the kick spark for 0.1 s.
        effect_kick.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("effect/effect_kick");
        yield return new WaitForSeconds(0.1f);
        effect_kick.GetComponent<SpriteRenderer>().sprite = null;
    }
    IEnumerator eatHeavenEffect(int num)
    {
        // Flashes the two frames of this ball number's effect twice, 0.2 s per cycle, holding
        // while paused, dead or passed.
        int eatheaveneffect_count = 0;
        while (eatheaveneffect_count != 2)
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                effect_heaven.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("effect/effect_mid_" + num + "_1");
                yield return new WaitForSeconds(0.1f);
                effect_heaven.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("effect/effect_mid_" + num + "_2");
                yield return new WaitForSeconds(0.1f);
                eatheaveneffect_count++;
            }
        }

        effect_heaven.GetComponent<SpriteRenderer>().sprite = null;
    }
    public IEnumerator eatEffect(int type, GameObject eatObj)
    {
        // Swaps the eaten object through two clear frames per cycle: 4 cycles (0.8 s) normally, 2
        // cycles (0.4 s) for type 9. Null checks cover objects destroyed meanwhile. Only type 9,
        // the collect item, is destroyed here at the end.
        int eateffect_count = 0;
        int showCount = 4;
        if (type == 9)
        {
            showCount = 2;
        }
        else
        {
            showCount = 4;
        }
        while (eateffect_count != showCount)
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                if (eatObj != null)
                    eatObj.GetComponent<SpriteRenderer>().sprite = Singleton<ResourceManager>.Instance.getClear(type, 1);
                yield return new WaitForSeconds(0.1f);
                if (eatObj != null)
                    eatObj.GetComponent<SpriteRenderer>().sprite = Singleton<ResourceManager>.Instance.getClear(type, 2);
                eateffect_count++;
            }
        }
        if (type == 9)
        {
            Destroy(eatObj);
        }
    }
    public IEnumerator goReport()
    {
        // Stops collect creation and HP drain, waits 0.5 s, then writes the final counters to
        // ReportData. Try-play waits 2 s more and loads the GameReport scene. A lost connection
        // opens the error message. Otherwise the result goes to the server with the eaten clue
        // IDs.
        mCreateItemManager.cancelcreateCollect();
        mHPManager.cancelHPTimer();
        yield return new WaitForSeconds(0.5f);
        Singleton<ReportData>.Instance.Coin = coinCount;
        Singleton<ReportData>.Instance.Score = scoreCount;
        Singleton<ReportData>.Instance.game_col = mGainManager.col_index - mGainManager.total_heaven_col_index;
        Singleton<ReportData>.Instance.heaven_col = mGainManager.total_heaven_col_index;
        Singleton<ReportData>.Instance.eatCollect = collectCount;
        // Heaven columns and 10 per heaven entry are removed. Example: col_index 500, 60 heaven
        // columns and 2 entries give 500 − 60 − 20 = 420.
        Singleton<ReportData>.Instance.runLength = mGainManager.col_index - mGainManager.total_heaven_col_index - (10 * goHeavenCount);
        Singleton<ReportData>.Instance.isClearStage = isPass;
        Singleton<ReportData>.Instance.isKickTreasure = kickTresure;
        Singleton<ReportData>.Instance.stageItem = stageItemCount;
        // The clue IDs are copied before the shared list is cleared, so the server report still
        // gets them.
        int[] findclue = new int[Singleton<GameData>.Instance.eatclue_id.Count];
        for (int i = 0; i < Singleton<GameData>.Instance.eatclue_id.Count; i++)
        {
            findclue[i] = Singleton<GameData>.Instance.eatclue_id[i];
        }
        Singleton<GameData>.Instance.eatclue_id.Clear();
        if (Singleton<GameData>.Instance.isTryPlay)
        {
            yield return new WaitForSeconds(2f);
            Application.LoadLevel("GameReport");
        }
        else if (Singleton<GameData>.Instance.hadLostConnection)
        {
            Singleton<GameData>.Instance.msgType = GameData.MSG_CONNECT_ERROR;
            GameCamera._GameCamera.OpenMsgView();
            
        }
        else
        {
            Singleton<SFS2XServer>.Instance.ReportGame(Singleton<ReportData>.Instance.isClearStage, Singleton<ReportData>.Instance.runLength, Singleton<ReportData>.Instance.Score, Singleton<ReportData>.Instance.Coin, Singleton<ReportData>.Instance.isKickTreasure, Singleton<ReportData>.Instance.stageItem, findclue);
        }
    }
    public void showCollect()
    {
        // Splits collectCount into two digits, units in slot 0, so 0 to 99 display correctly.
        // Example: 27 gives tens 2 and units 7.
        int number = collectCount;
        int tens = number / 10;
        int units = (number - tens * 10);


        CollectSpriteRenderer[0].sprite = Singleton<ResourceManager>.Instance.valueImage[units];
        CollectSpriteRenderer[1].sprite = Singleton<ResourceManager>.Instance.valueImage[tens];
    }
    public void showCoin()
    {
        // Splits coinCount into five digits, units in slot 0. Each digit stays 0 to 9 while
        // coinCount is between 0 and 99,999. Example: 12345 gives 1, 2, 3, 4, 5 from ten-thousands
        // down.
        int number = coinCount;
        int tenThousands = number / 10000;
        int thousands = (number - tenThousands * 10000) / 1000;
        int hundreds = (number - (tenThousands * 10000) - (thousands * 1000)) / 100;
        int tens = (number - (tenThousands * 10000) - (thousands * 1000) - (hundreds * 100)) / 10;
        int units = (number - (tenThousands * 10000) - (thousands * 1000) - (hundreds * 100) - tens * 10);
        CoinSpriteRenderer[0].sprite = Singleton<ResourceManager>.Instance.valueImage[units];
        CoinSpriteRenderer[1].sprite = Singleton<ResourceManager>.Instance.valueImage[tens];
        CoinSpriteRenderer[2].sprite = Singleton<ResourceManager>.Instance.valueImage[hundreds];
        CoinSpriteRenderer[3].sprite = Singleton<ResourceManager>.Instance.valueImage[thousands];
        CoinSpriteRenderer[4].sprite = Singleton<ResourceManager>.Instance.valueImage[tenThousands];
    }
    public void getFriendScore()
    {
        // Moves to the next friend once the current one's score has been passed. friendIndex steps
        // toward 0 while passedFriendScore equals nextFriendScore, skipping entries with the same
        // score, and stops at -1 when the list runs out. Example: with [900, 500, 200] and 200
        // passed, it moves to index 1 and nextFriendScore 500.
        while (passedFriendScore == nextFriendScore && friendIndex != -1)
        {
            friendIndex--;
            if (friendIndex != -1)
            {
                friendRankInfoItem = null;
                friendRankInfoItem = Singleton<FriendsInfo>.Instance.mFriendStageRank.Find(delegate (FriendStageRank x) { return x.StageID == Singleton<GameData>.Instance.StageID; }).mFriendRankInfo[friendIndex];
                nextFriendScore = friendRankInfoItem.Score;
            }
        }
    }
    public FriendRankInfo getFriendInfo()
    {
        // Returns the friend entry currently targeted, or null once the list is exhausted.
        if (friendIndex != -1)
        {
            return friendRankInfoItem;
        }
        else
        {
            return null;
        }
    }
    public void showFriendImage()
    {
        // Shows the head image of the targeted entry. If that entry is the player's own record,
        // the player's profile is used; otherwise the friend table is searched by UserID.
        if (friendIndex != -1)
        {
            if (friendRankInfoItem.UserID == Singleton<UserInfo>.Instance.UserID)
            {
                rankfriend.setHeadImage(Singleton<UserInfo>.Instance.Image, "" + Singleton<SFS2XServer>.Instance.SocialType, true, CatID, Singleton<UserInfo>.Instance.Nickname);
            }
            else
            {
                FriendsTable friend = Singleton<FriendsInfo>.Instance.mFriendsInfo.Find(delegate (FriendsTable x) { return x.UserID == friendRankInfoItem.UserID; });
                rankfriend.setHeadImage(friend.Image, friend.SocialType, false, friend.CatID,friend.NickName);
            }

            rankfriend.showImage();
        }
    }
    public void showScore()
    {
        // Splits scoreCount into eight digits, units in slot 0, valid from 0 to 99,999,999. It
        // also drives the friend marker, but only while no marker is shown or hit.
        int number = scoreCount;
        int tenMillions = number / 10000000;
        int millions = (number - tenMillions * 10000000) / 1000000;
        int hundredThousands = (number - tenMillions * 10000000 - millions * 1000000) / 100000;
        int tenThousands = (number - tenMillions * 10000000 - millions * 1000000 - hundredThousands * 100000) / 10000;
        int thousands = (number - tenMillions * 10000000 - millions * 1000000 - hundredThousands * 100000 - tenThousands * 10000) / 1000;
        int hundreds = (number - tenMillions * 10000000 - millions * 1000000 - hundredThousands * 100000 - tenThousands * 10000 - thousands * 1000) / 100;
        int tens = (number - tenMillions * 10000000 - millions * 1000000 - hundredThousands * 100000 - tenThousands * 10000 - thousands * 1000 - hundreds * 100) / 10;
        int units = (number - tenMillions * 10000000 - millions * 1000000 - hundredThousands * 100000 - tenThousands * 10000 - thousands * 1000 - hundreds * 100 - tens * 10);

        //非好友排行--距離超過或大於好友的分數後
        if (!rankfriend.isCollide && !rankfriend.isShow)
        {
            //目前分數大於下一個好友後
            if (number > 0 && number >= nextFriendScore)
            {
                // Passing the target records it and shows that friend's image. The number > 0 test
                // keeps a 0 score from matching a 0 target at the start.
                passedFriendScore = nextFriendScore;
                isNearFriend = false;
                showFriendImage();
            }
            else if (number >= nextFriendScore - 50)
            {
                // Within 50 points below the target, isNearFriend turns on.
                isNearFriend = true;
            }
        }

        ScoreSpriteRenderer[0].sprite = Singleton<ResourceManager>.Instance.value2Image[units];
        ScoreSpriteRenderer[1].sprite = Singleton<ResourceManager>.Instance.value2Image[tens];
        ScoreSpriteRenderer[2].sprite = Singleton<ResourceManager>.Instance.value2Image[hundreds];
        ScoreSpriteRenderer[3].sprite = Singleton<ResourceManager>.Instance.value2Image[thousands];
        ScoreSpriteRenderer[4].sprite = Singleton<ResourceManager>.Instance.value2Image[tenThousands];
        ScoreSpriteRenderer[5].sprite = Singleton<ResourceManager>.Instance.value2Image[hundredThousands];
        ScoreSpriteRenderer[6].sprite = Singleton<ResourceManager>.Instance.value2Image[millions];
        ScoreSpriteRenderer[7].sprite = Singleton<ResourceManager>.Instance.value2Image[tenMillions];
    }
    bool isReduceAllDamage()
    {
        // Rolls 0 to 99 and blocks the whole hit when the roll is above 100 − chance × 100.
        // Example: a chance of 0.3 blocks rolls 71 to 99, 29 of 100. A chance of 0 never blocks.
        int roll = UnityEngine.Random.Range(0, 100);
        UnityEngine.Debug.Log("getRandom:" + roll + ",reduceDamagePro:" + reduceDamagePro * 100);
        if (reduceDamagePro > 0)
        {
            if (roll > (100 - (reduceDamagePro * 100)))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }
    bool isReducePartDamage()
    {
        // Same roll and threshold as isReduceAllDamage, but using reduceDamageHP, and it decides a
        // one-point reduction instead of a full block.
        int roll = UnityEngine.Random.Range(0, 100);
        if (reduceDamageHP > 0)
        {
            if (roll > (100 - (reduceDamageHP * 100)))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }
    //--Cat11-------------------------------------------------
    IEnumerator strong_timerforCat_Trigger()
    {
        // Cat 11's cycle begins in the normal phase. After landing it plays the change effect,
        // gives 2 s of invulnerability and switches to the normal controller. Then it charges for
        // strongTriggerTime active seconds, revealing one bar slice per second. It then waits to
        // be alive and grounded, turns strong with the special controller for strongKeepTime
        // active seconds, and starts over. Example: trigger 6 and keep 5 give about 6 s charging
        // and 5 s strong, plus landing waits.
        UnityEngine.Debug.Log("strong_timerforCat_Trigger....");
        while (!grounded)
        {
            if (isPause || isDie || isPass || isHeaven)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                UnityEngine.Debug.Log("wait skill....1");
            }
        }
        cat11_change_effect.GetComponent<SpriteRenderer>().sprite = Singleton<ResourceManager>.Instance.cat11_change_effect1;
        yield return new WaitForSeconds(0.1f);
        cat11_change_effect.GetComponent<SpriteRenderer>().sprite = Singleton<ResourceManager>.Instance.cat11_change_effect2;
        yield return new WaitForSeconds(0.1f);
        cat11_change_effect.GetComponent<SpriteRenderer>().sprite = null;
        StartCoroutine(SuperTimer(2f));
        isStrong = false;
        UserCat.GetComponent<Animator>().runtimeAnimatorController = contr;
        if (isSlide)
        {
            anim.SetTrigger("Slide");
        }
        strongMax = strongTriggerTime;
        strongCount = 0;
        // Heaven also holds the charge. Each held pass waits 0.1 s without counting, while each
        // counted step takes 1 s.
        while (strongCount < strongMax)
        {
            if (isPause || isDie || isPass || isHeaven)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(1f);
                strongCount = strongCount + 1;
            }
            if (strongCount < ChangeSpriteRenderer.Length)
            {
                ChangeSpriteRenderer[strongCount].enabled = true;
            }
        }
        for (int i = 0; i < ChangeSpriteRenderer.Length; i++)
        {
            ChangeSpriteRenderer[i].enabled = false;
        }
        strongCount = 0;

        while (isDie)
        {
            yield return null;
        }

        while (!grounded)
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                UnityEngine.Debug.Log("wait skill....2");
            }
        }
        yield return new WaitForSeconds(0.1f);
        cat11_change_effect.GetComponent<SpriteRenderer>().sprite = Singleton<ResourceManager>.Instance.cat11_change_effect2;
        yield return new WaitForSeconds(0.1f);
        cat11_change_effect.GetComponent<SpriteRenderer>().sprite = null;
        StartCoroutine(SuperTimer(2f));
        isStrong = true;
        // Inside heaven the special controller is not applied here; Update applies it after heaven
        // ends.
        if (!isHeaven)
        {
            UserCat.GetComponent<Animator>().runtimeAnimatorController = special_contr;
            anim.SetTrigger("Run");
            if (UserCat.transform.rotation.z != 0)
            {
                UserCat.transform.rotation = Quaternion.identity;
            }
            if (isSlide)
            {
                anim.SetTrigger("Slide");
            }
        }

        float waitTime = 0;
        while (waitTime < strongKeepTime)
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                waitTime = waitTime + 0.1f;
            }
        }
        while (isDie)
        {
            yield return null;
        }
        StartCoroutine(strong_timerforCat_Trigger());
    }
    #region Cat4-------------------------------------------------
    /// <summary>
    /// Cat 4's cycle. After landing it uses the normal controller for happyTriggerTime active
    /// seconds, then after landing again the special one for happyKeepTime, then restarts. A slide
    /// in progress is re-requested after each swap, because a new controller resets the Animator.
    /// </summary>
    IEnumerator happy_timerforCat_Trigger()
    {
        UnityEngine.Debug.Log("happy_timerforCat_Trigger....");
        while (!grounded)
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                UnityEngine.Debug.Log("wait skill....1");
            }
        }

        UserCat.GetComponent<Animator>().runtimeAnimatorController = contr;
        if (isSlide)
        {
            anim.SetTrigger("Slide");
        }
        float waitTime = 0;
        while (waitTime < happyTriggerTime)
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                waitTime = waitTime + 0.1f;
            }
        }

        while (isDie)
        {
            yield return null;
        }

        while (!grounded)
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                UnityEngine.Debug.Log("wait skill....2");
            }
        }
        UserCat.GetComponent<Animator>().runtimeAnimatorController = special_contr;
        if (isSlide)
        {
            anim.SetTrigger("Slide");
        }

        waitTime = 0;
        while (waitTime < happyKeepTime)
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                waitTime = waitTime + 0.1f;
            }
        }

        while (isDie)
        {
            yield return null;
        }
        StartCoroutine(happy_timerforCat_Trigger());
    }
    /// <summary>
    /// Waits the trigger time, starts the throw effect, waits the keep time and restarts. Both
    /// waits count only active time.
    /// </summary>
    IEnumerator throwdestroyObstacle_timerforCat_Trigger()
    {
        float waitTime = 0;
        while (waitTime < throwdestroyObstacleTriggerTime)
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                waitTime = waitTime + 0.1f;
            }
        }
        StartCoroutine(throwdestroyObstacle_Effect());
        waitTime = 0;
        while (waitTime < throwdestroyObstacleKeepTime)
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                waitTime = waitTime + 0.1f;
            }
        }
        StartCoroutine(throwdestroyObstacle_timerforCat_Trigger());
    }
    /// <summary>
    /// Only waits 0.5 s.
    /// </summary>
    IEnumerator throwdestroyObstacle_Effect()
    {
        yield return new WaitForSeconds(0.5f);
    }
    #endregion
    #region Cat9-------------------------------------------------
    /// <summary>
    /// Cat 9's cycle. After landing, it turns the skill off and uses the normal controller for the
    /// trigger time. After landing again, it turns the skill on with the special controller, starts
    /// the clearing loop for the keep time, and restarts.
    /// </summary>
    IEnumerator disapperAllObstacle_timerforCat_Trigger()
    {

        while (!grounded)
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                UnityEngine.Debug.Log("wait skill....1");
            }
        }

        isSpecialSkill = false;
        UserCat.GetComponent<Animator>().runtimeAnimatorController = contr;
        cat9_effect_1.GetComponent<SpriteRenderer>().sprite = null;
        cat9_effect_2.GetComponent<SpriteRenderer>().sprite = null;
        if (isSlide)
        {
            anim.SetTrigger("Slide");
        }

        float waitTime = 0;
        while (waitTime < disapperAllObstacleTriggerTime)
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                waitTime = waitTime + 0.1f;
            }
        }

        while (isDie)
        {
            yield return null;
        }

        while (!grounded)
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                UnityEngine.Debug.Log("wait skill....2");
            }
        }
        isSpecialSkill = true;
        UserCat.GetComponent<Animator>().runtimeAnimatorController = special_contr;
        if (isSlide)
        {
            anim.SetTrigger("Slide");
        }
        StartCoroutine(disapperAllObstacle_Effect());

        waitTime = 0;
        while (waitTime < disapperAllObstacleKeepTime)
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                waitTime = waitTime + 0.1f;
            }
        }

        while (isDie)
        {
            yield return null;
        }
        StartCoroutine(disapperAllObstacle_timerforCat_Trigger());
    }

    IEnumerator disapperAllObstacle_Effect()
    {
        // While isSpecialSkill is true, asks the gain manager to destroy obstacles every 0.5 s by
        // restarting itself. The chain stops at the first check after the cycle clears the flag.
        if (isSpecialSkill)
        {
            mGainManager.playerDestroyOB();
            UnityEngine.Debug.Log("Run....");
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(disapperAllObstacle_Effect());
        }
    }
    #endregion
    #region Pet create item-------------------------------------------------
    /// <summary>
    /// Every pet creation timer works the same way. It waits its trigger time plus
    /// shortenItemCreateTime, counting only active time. Outside heaven it sets a request on the
    /// pet with a chance and two item IDs. Then it restarts, so requests repeat for the whole run.
    /// </summary>
    IEnumerator createRandomItem_timerforPet_Trigger()
    {
        float waitTime = 0;
        while (waitTime < (createRandomItemTriggerTimeforPet + shortenItemCreateTime))
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {


                yield return new WaitForSeconds(0.1f);
                waitTime = waitTime + 0.1f;
            }
        }
        if (!isHeaven)
        {
            myPet.createItem = true;
            myPet.createItemPro = 0;
            myPet.createItemID_1 = 42;
            myPet.createItemID_2 = 42;
        }
        StartCoroutine(createRandomItem_timerforPet_Trigger());
    }
    IEnumerator createRainbowBallItem_timerforPet_Trigger()
    {
        float waitTime = 0;
        while (waitTime < (createRainbowBallItemTriggerTimeforPet + shortenItemCreateTime))
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                waitTime = waitTime + 0.1f;
            }
        }
        if (!isHeaven)
        {
            myPet.createItem = true;
            myPet.createItemPro = createHeavenItemPro;
            myPet.createItemID_1 = 58;
            myPet.createItemID_2 = 35;
        }
        StartCoroutine(createRainbowBallItem_timerforPet_Trigger());
    }
    /// <summary>
    /// Waits on createRainbowBallItemTriggerTimeforPet, like the rainbow timer, but requests with
    /// chance 0.
    /// </summary>
    IEnumerator createHeavenItem_timerforPet_Trigger()
    {
        float waitTime = 0;
        while (waitTime < (createRainbowBallItemTriggerTimeforPet + shortenItemCreateTime))
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                waitTime = waitTime + 0.1f;
            }
        }
        if (!isHeaven)
        {
            myPet.createItem = true;
            myPet.createItemPro = 0;
            myPet.createItemID_1 = 35;
            myPet.createItemID_2 = 35;
        }

        StartCoroutine(createHeavenItem_timerforPet_Trigger());
    }
    IEnumerator createSmallHP_timerforPet_Trigger()
    {
        float waitTime = 0;
        while (waitTime < (createSmallHPTriggerTimeforPet + shortenItemCreateTime))
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                waitTime = waitTime + 0.1f;
            }
        }
        if (!isHeaven)
        {
            myPet.createItem = true;
            myPet.createItemPro = createBigHPPro;
            myPet.createItemID_1 = 31;
            myPet.createItemID_2 = 38;
        }

        StartCoroutine(createSmallHP_timerforPet_Trigger());
    }
    IEnumerator createBigHP_timerforPet_Trigger()
    {
        float waitTime = 0;
        while (waitTime < (createBigHPTriggerTimeforPet + shortenItemCreateTime))
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                waitTime = waitTime + 0.1f;
            }
        }
        if (!isHeaven)
        {
            myPet.createItem = true;
            myPet.createItemPro = 0;
            myPet.createItemID_1 = 38;
            myPet.createItemID_2 = 38;
        }

        StartCoroutine(createBigHP_timerforPet_Trigger());
    }
    IEnumerator createSmallScore_timerforPet_Trigger()
    {
        float waitTime = 0;
        while (waitTime < (createSmallScoreTriggerTimeforPet + shortenItemCreateTime))
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                waitTime = waitTime + 0.1f;
            }
        }
        if (!isHeaven)
        {
            myPet.createItem = true;
            myPet.createItemPro = createBigScorePro;
            myPet.createItemID_1 = 2;
            myPet.createItemID_2 = 3;
        }

        StartCoroutine(createSmallScore_timerforPet_Trigger());
    }
    IEnumerator createBigScore_timerforPet_Trigger()
    {
        float waitTime = 0;
        while (waitTime < (createBigScoreTriggerTimeforPet + shortenItemCreateTime))
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                waitTime = waitTime + 0.1f;
            }
        }
        if (!isHeaven)
        {
            myPet.createItem = true;
            myPet.createItemPro = 0;
            myPet.createItemID_1 = 3;
            myPet.createItemID_2 = 3;
        }

        StartCoroutine(createBigScore_timerforPet_Trigger());
    }
    IEnumerator createSmallCoin_timerforPet_Trigger()
    {
        float waitTime = 0;
        while (waitTime < (createSmallCoinTriggerTimeforPet + shortenItemCreateTime))
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                waitTime = waitTime + 0.1f;
            }
        }
        if (!isHeaven)
        {
            myPet.createItem = true;
            myPet.createItemPro = createBigCoinPro;
            myPet.createItemID_1 = 21;
            myPet.createItemID_2 = 39;
        }

        StartCoroutine(createSmallCoin_timerforPet_Trigger());
    }
    IEnumerator createBigCoin_timerforPet_Trigger()
    {
        float waitTime = 0;
        while (waitTime < (createBigCoinTriggerTimeforPet + shortenItemCreateTime))
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                waitTime = waitTime + 0.1f;
            }
        }
        if (!isHeaven)
        {
            myPet.createItem = true;
            myPet.createItemPro = 0;
            myPet.createItemID_1 = 39;
            myPet.createItemID_2 = 39;
        }

        StartCoroutine(createBigCoin_timerforPet_Trigger());
    }
    IEnumerator createSmallBody_timerforPet_Trigger()
    {
        float waitTime = 0;
        while (waitTime < (createSmallBodyTriggerTimeforPet + shortenItemCreateTime))
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                waitTime = waitTime + 0.1f;
            }
        }
        if (!isHeaven)
        {
            myPet.createItem = true;
            myPet.createItemPro = 0;
            myPet.createItemID_1 = 41;
            myPet.createItemID_2 = 41;
        }

        StartCoroutine(createSmallBody_timerforPet_Trigger());
    }
    IEnumerator createBigBody_timerforPet_Trigger()
    {
        float waitTime = 0;
        while (waitTime < (createBigBodyTriggerTimeforPet + shortenItemCreateTime))
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                waitTime = waitTime + 0.1f;
            }
        }
        if (!isHeaven)
        {
            myPet.createItem = true;
            myPet.createItemPro = 0;
            myPet.createItemID_1 = 32;
            myPet.createItemID_2 = 32;
        }

        StartCoroutine(createBigBody_timerforPet_Trigger());
    }
    IEnumerator createMagneticItem_timerforPet_Trigger()
    {
        float waitTime = 0;
        while (waitTime < (createMagneticItemTriggerTimeforPet + shortenItemCreateTime))
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                waitTime = waitTime + 0.1f;
            }
        }
        if (!isHeaven)
        {
            myPet.createItem = true;
            myPet.createItemPro = 0;
            myPet.createItemID_1 = 34;
            myPet.createItemID_2 = 34;
        }

        StartCoroutine(createMagneticItem_timerforPet_Trigger());
    }
    IEnumerator createRocketItem_timerforPet_Trigger()
    {
        float waitTime = 0;
        while (waitTime < (createRocketItemTriggerTimeforPet + shortenItemCreateTime))
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                waitTime = waitTime + 0.1f;
            }
        }
        if (!isHeaven)
        {
            myPet.createItem = true;
            myPet.createItemPro = 0;
            myPet.createItemID_1 = 33;
            myPet.createItemID_2 = 33;
        }

        StartCoroutine(createRocketItem_timerforPet_Trigger());
    }
    #endregion
    #region Cat5-------------------------------------------------
    /// <summary>
    /// Asks the gain manager to fill holes once per holeFillTriggerTimeforCat active seconds,
    /// indefinitely.
    /// </summary>
    IEnumerator holeFill_timerforItem_Trigger()
    {
        UnityEngine.Debug.Log("Hole Fill");
        float waitTime = 0;
        while (waitTime < holeFillTriggerTimeforCat)
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                waitTime = waitTime + 0.1f;
            }
        }
        mGainManager.playerHoleFill();
        StartCoroutine(holeFill_timerforItem_Trigger());
    }
    #endregion
    #region Cat10-------------------------------------------------
    /// <summary>
    /// Waits the pet trigger time, then hands over to the keep timer. The two restart each other,
    /// forming the cycle.
    /// </summary>
    IEnumerator magnetic_timerforPet_Trigger()
    {
        float waitTime = 0;
        while (waitTime < magneticTriggerTimeforPet)
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                waitTime = waitTime + 0.1f;
            }
        }
        StartCoroutine(magnetic_timerforPet_Keep());
    }
    /// <summary>
    /// Turns the pet's magnet collider on with its radius and physics for the keep time. It then
    /// shrinks the radius to 0, disables it and makes the body kinematic again.
    /// </summary>
    IEnumerator magnetic_timerforPet_Keep()
    {
        myPet.GetComponent<CircleCollider2D>().radius = magneticSizeforPet;
        myPet.GetComponent<CircleCollider2D>().enabled = true;
        myPet.rigidbody2D.isKinematic = false;
        float waitTime = 0;
        while (waitTime < magneticKeepTimeforPet)
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                waitTime = waitTime + 0.1f;
            }
        }
        myPet.GetComponent<CircleCollider2D>().radius = 0;
        myPet.GetComponent<CircleCollider2D>().enabled = false;
        myPet.rigidbody2D.isKinematic = true;
        StartCoroutine(magnetic_timerforPet_Trigger());
    }
    IEnumerator rocket_timerforItem_Keep()
    {
        // Starts the rocket and holds it for the item time plus the cat's rocket keep time plus
        // the extension. Example: 5 + 3 + 2 = 10 active seconds. rocketWaitTime is a field, so a
        // new pickup can reset it.
        Rocket();
        while (rocketWaitTime < (rocketKeepTimeforItem + rocketKeepTimeforCat + extendItemUseTime))
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                rocketWaitTime = rocketWaitTime + 0.1f;
            }
        }
        isRocket = false;
        RocketFinish();
    }
    IEnumerator rocket_timerforCat_Keep()
    {
        // Ends the cat's own rocket after its keep time, then waits for the next trigger.
        float waitTime = 0;
        while (waitTime < rocketKeepTimeforCat)
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                waitTime = waitTime + 0.1f;
            }
        }
        isRocket = false;
        RocketFinish();
        StartCoroutine(rocket_timerforCat_Trigger());
    }
    IEnumerator rocket_timerforCat_Trigger()
    {
        // Waits the cat's rocket trigger time, then starts the keep timer and the rocket.
        float waitTime = 0;
        while (waitTime < rocketTriggerTimeforCat)
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                waitTime = waitTime + 0.1f;
            }
        }


        StartCoroutine(rocket_timerforCat_Keep());
        Rocket();

    }
    #endregion
    #region Item1--flight-------------------------------------------------
    IEnumerator fly_timerforItem_Keep()
    {
        // Super-flight for the fly effect's time plus the extension, covered by invulnerability of
        // the same length. On landing the run animation resumes with 4 s more invulnerability.
        isSuperFly = true;
        StartCoroutine(SuperTimer(flyKeepTimeforItem + extendItemUseTime));
        float waitTime = 0;
        while (waitTime < flyKeepTimeforItem + extendItemUseTime)
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                waitTime = waitTime + 0.1f;
            }
        }
        anim.SetTrigger("Run");
        StartCoroutine(SuperTimer(4));
        isSuperFly = false;
    }
    IEnumerator fly_timerforPet_Keep()
    {
        // Alternates isFly with flyTriggerTimeforPet; while isFly is true, jump input calls Fly
        // instead of Jump.
        float waitTime = 0;
        while (waitTime < flyKeepTimeforPet)
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                waitTime = waitTime + 0.1f;
            }
        }
        isFly = false;
        StartCoroutine(fly_timerforPet_Trigger());
    }
    IEnumerator fly_timerforPet_Trigger()
    {
        float waitTime = 0;
        while (waitTime < flyTriggerTimeforPet)
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                waitTime = waitTime + 0.1f;
            }
        }
        StartCoroutine(fly_timerforPet_Keep());
        isFly = true;
    }
    #endregion
    #region Cat1--bodyBig-------------------------------------------------
    IEnumerator bodyBig_timerforItemKeep()
    {

        // Holds isBig for the item time plus the extension, measured in the shared
        // bodyBigWaitTime. Then it blinks 4 times and gives 1.5 s of invulnerability as the cat
        // shrinks back.
        while (bodyBigWaitTime < (bodyBigKeepTimeforItem + extendItemUseTime))
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                bodyBigWaitTime = bodyBigWaitTime + 0.1f;
            }
        }
        StartCoroutine(superEffect(4));
        isBig = false;
        StartCoroutine(SuperTimer(1.5f));

    }
    IEnumerator bodyBig_timerforCat_Keep()
    {
        // The cat's own big cycle: big for the keep time, then normal for the trigger time,
        // repeating.
        float waitTime = 0;
        while (waitTime < bodyBigKeepTimeforCat)
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                waitTime = waitTime + 0.1f;
            }
        }
        isBig = false;
        StartCoroutine(bodyBig_timerforCat_Trigger());
    }
    IEnumerator bodyBig_timerforCat_Trigger()
    {
        float waitTime = 0;
        while (waitTime < bodyBigTriggerTimeforCat)
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                waitTime = waitTime + 0.1f;
            }
        }
        StartCoroutine(bodyBig_timerforCat_Keep());
        isBig = true;
    }
    #endregion
    #region Cat3--bodySmall-------------------------------------------------
    IEnumerator bodySmall_timerforItemKeep()
    {
        // Clears isSmall after the item time plus the extension, counting only active time.
        float waitTime = 0;
        while (waitTime < bodySmallKeepTimeforItem + extendItemUseTime)
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                waitTime = waitTime + 0.1f;
            }
        }
        isSmall = false;
    }
    IEnumerator bodySmall_timerforCat_Keep()
    {
        // The cat's own small cycle: isSmall for the keep time, then off for the trigger time,
        // repeating.
        float waitTime = 0;
        while (waitTime < bodySmallKeepTimeforCat)
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                waitTime = waitTime + 0.1f;
            }
        }
        isSmall = false;
        StartCoroutine(bodySmall_timerforCat_Trigger());
    }
    IEnumerator bodySmall_timerforCat_Trigger()
    {
        float waitTime = 0;
        while (waitTime < bodySmallTriggerTimeforCat)
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                waitTime = waitTime + 0.1f;
            }
        }
        StartCoroutine(bodySmall_timerforCat_Keep());
        isSmall = true;
    }
    #endregion
    #region  Item2--magnetic-------------------------------------------------
    IEnumerator magnetic_timerforItem_Keep()
    {
        // Clears isMagnetic after the item time plus the extension, counting only active time.
        float waitTime = 0;
        while (waitTime < magneticKeepTimeforItem + extendItemUseTime)
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                waitTime = waitTime + 0.1f;
            }
        }
        isMagnetic = false;
    }
    #endregion
    #region Cat8--Heaven-------------------------------------------------
    IEnumerator heaventimer()
    {
        // Holds heaven for heavenKeepTime + extendHeavenKeepTime + extendItemUseTime active
        // seconds; for example 10 + 3 + 2 = 15. Cat 11's bar and effect are hidden meanwhile.
        if (CatID == 11)
        {
            cat11_change_bar.SetActive(false);
            cat11_change_effect.SetActive(false);
        }
        UnityEngine.Debug.Log("heaven time:" + (heavenKeepTime + extendHeavenKeepTime + extendItemUseTime));
        float waitTime = 0;
        while (waitTime < (heavenKeepTime + extendHeavenKeepTime + extendItemUseTime))
        {
            if (isPause || isDie || isPass)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                waitTime = waitTime + 0.1f;
            }
        }
        // On leaving, the road is switched, current_col_index is rewound by 10 and the road
        // switched again. This heaven's columns are added to total_heaven_col_index, which the
        // report subtracts from the run length. Then flags, backgrounds, balls and music return to
        // normal.
        mGainManager.playerChangeRoad();
        mGainManager.isHeaven = false;
        mGainManager.current_col_index = mGainManager.current_col_index - 10;
        mGainManager.playerChangeRoad();
        mGainManager.total_heaven_col_index = mGainManager.total_heaven_col_index + mGainManager.current_heaven_col_index;
        mGainManager.current_heaven_col_index = 0;
        //離開
        isHeaven = false;
        isHeavenFly = false;
        mHeavenEffectManager.setBg(false);
        mHeavenEffectManager.isHeaven = false;
        mHeavenEffectManager.changeCount = 0;
        mBgFarManager.changeSprite(false);
        mBgMidManager.changeSprite(false);
        mBgNearManager.changeSprite(false);
        mHeavenManager.resetBall();
        myCamera.playBgMusic(false);
        if (CatID == 11)
        {
            cat11_change_bar.SetActive(true);
            cat11_change_effect.SetActive(true);
        }
        anim.SetTrigger("Run");
        if (myPet != null)
        {
            myPet.Run();
        }
    }
    #endregion
    public IEnumerator reviveCountertimer()
    {
        // Lowers reviveCounter once per second, holding while the store is open. At 0 it reports
        // the run, unless a revive has been used meanwhile.
        while (reviveCounter > 0)
        {
            yield return new WaitForSeconds(1f);
            if (Singleton<GameData>.Instance.goToStore)
            {
            }
            else
            {
                reviveCounter -= 1;
            }
        }
        if (hadUseRevive)
        {

        }
        else
        {
            StartCoroutine(goReport());
        }
    }
    public void changeScence(int index)
    {
        // Switches all three background layers and the road sprite to scene index.
        mBgFarManager.changeBg(index);
        mBgMidManager.changeBg(index);
        mBgNearManager.changeBg(index);
        Singleton<ResourceManager>.Instance.changeRoadSprite(index);
    }
    void KeyClick()
    {
        // In the editor, R revives with a tool.
        if(Application.isEditor && Input.GetKeyDown(KeyCode.R)){keydown = true;StartCoroutine(Revive(true));}
        // J jumps, or flies while isFly is set. In heaven it forces flight. Friends jump through
        // AIJump's delays.
        if (Input.GetKeyDown(KeyCode.J))
        {
            keydown = true;
            if (isDie || isPause)
            {
                return;
            }
            //強制飛天
            if (isHeaven)
            {
                isHeavenFly = true;
                JumpFinish();
                Fly();
            }
            else
            {
                isHeavenFly = false;
                if (isFriend)
                {
                    if (isFly)
                    {
                        Fly();
                    }
                    else
                    {
                        StartCoroutine(AIJump());
                    }
                }
                else if (isFly) { Fly(); }
                else { Jump(); }
            }
        }
        // S starts a slide, or forces flight in heaven. slidekeydown holds off checkSlideUp while
        // the key is down.
        if (Input.GetKeyDown(KeyCode.S))
        {
            keydown = true;
            SlideFinish();

            slidekeydown = true;

            if (isDie || isPause)
            {
                return;
            }
            //強制飛天
            if (isHeaven)
            {
                Fly();
                isHeavenFly = true;
                SlideFinish();
            }
            else
            {
                isHeavenFly = false;
                if (isFriend) { StartCoroutine(AISlide()); } else { Slide(); }
            }
        }
        // Releasing S ends the slide. It returns to the rocket animation, or to the run state when
        // grounded and not already running.
        if (Input.GetKeyUp(KeyCode.S))
        {
            if (isDie || isHeaven)
            {
                return;
            }
            keydown = true;
            slidekeydown = false;
            SlideFinish();
            if (isRocket)
            {
                anim.SetTrigger("Rocket");
            }
            else if (!anim.GetCurrentAnimatorStateInfo(0).IsName("cat_run") && grounded)
            {
                anim.StopPlayback();
                anim.Play("cat_run");
            }
            slidekeydown = false;
        }
        // P toggles pause.
        if (Input.GetKeyDown(KeyCode.P))
        {
            keydown = true;
            Pause();
        }

    }
    /// <summary>
    /// Ends a grounded slide when called while S is not held and the game is not paused.
    /// </summary>
    public void checkSlideUp()
    {
        if(!slidekeydown)
        {
            if (!isPause)
            {
                UnityEngine.Debug.Log("checkSlideUp");
                if (isSlide && grounded)
                {
                    SlideFinish();
                    if (isRocket)
                    {
                        anim.SetTrigger("Rocket");
                    }
                    else if (!anim.GetCurrentAnimatorStateInfo(0).IsName("cat_run") && grounded)
                    {
                        anim.StopPlayback();
                        anim.Play("cat_run");
                    }
                }
            }
        }
    }
    /// <summary>
    /// Ends a grounded slide when no finger is on the screen.
    /// </summary>
    public void checkSlideTouch()
    {
        if (Input.touchCount == 0 && isSlide && grounded)
        {
            SlideFinish();
            if (isRocket)
            {
                anim.SetTrigger("Rocket");
            }
            else if (!anim.GetCurrentAnimatorStateInfo(0).IsName("cat_run") && grounded)
            {
                anim.StopPlayback();
                anim.Play("cat_run");
            }
        }
    }
    /// <summary>
    /// Hit-tests each new touch at its world point with a zero-length ray, then acts on the
    /// collider's name: Clue, Slide, Jump, Close, revive buttons or Pause. Touches are ignored
    /// while dead, passing, paused or resuming. With no key used yet, lifting every finger ends a
    /// grounded slide.
    /// </summary>
    void TouchClick()
    {
        //Touch:Jump,Slide
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch t = Input.GetTouch(i);
            if (t.phase == TouchPhase.Began)
            {
                RaycastHit2D hitInformation = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(t.position), Vector2.zero);
                if (isDie || isPass || isPause || isResume)
                {

                }
                else if (hitInformation.collider == null)
                {

                }
                else if (hitInformation.collider.name.Equals("Clue"))
                {
                    mGainManager.findClue();
                }
                else if (hitInformation.collider.name.Equals("Slide"))
                {//强制飞天
                    if (isHeaven)
                    {
                        Fly();
                        isHeavenFly = true;
                        SlideFinish();
                    }
                    else
                    {
                        isHeavenFly = false;
                        if (isFriend) { Slide(); } else { Slide(); }
                    }
                }
                else if (hitInformation.collider.name.Equals("Jump"))
                {//强制飞天
                    if (isHeaven)
                    {
                        Fly();
                        isHeavenFly = true;
                        JumpFinish();
                    }
                    else
                    {
                        isHeavenFly = false;
                        if (isFriend)
                        {
                            SlideFinish();
                            if (isFly)
                            {
                                Fly();
                            }
                            else
                            {
                                Jump();
                            }
                        }
                        else
                        {
                            SlideFinish();
                            if (isFly) { Fly(); } else { Jump(); }
                        }
                    }
                }
                else if (hitInformation.collider.name.Equals("Close"))
                {
                    StartCoroutine(goReport());
                }
                else if (hitInformation.collider.name.Equals("ReviveCoin") || hitInformation.collider.name.Equals("HelpCoin1") || hitInformation.collider.name.Equals("HelpCoin2"))
                {
                    StartCoroutine(Revive(true));
                }
                else if (hitInformation.collider.name.Equals("Pause"))
                {
                    Pause();
                }
            }
            else if (t.phase == TouchPhase.Ended)
            {
                RaycastHit2D hitInformation = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                if (isDie || isPass || isPause || isResume) { continue; }
                if (hitInformation.collider != null)
                {
                    if (hitInformation.collider.name.Equals("Clue"))
                    {
                        continue;
                    }
                }
            }
        }
        //放开时要动作
        if (!keydown)
        {
            if (Input.touchCount == 0 && isSlide && grounded)
            {
                if (isDie || isPass || isPause || isResume)
                { }
                else
                {
                    SlideFinish();
                    if (isRocket && !isDie)
                    {
                        anim.SetTrigger("Rocket");
                    }
                    else
                    {
                        if (!anim.GetCurrentAnimatorStateInfo(0).IsName("cat_run") && grounded)
                        {
                            anim.StopPlayback();
                            anim.Play("cat_run");
                        }
                    }
                }
            }


        }
    }
    public IEnumerator showClueMsgTimer(int index)
    {
        isShowMsg = true;
        // Random.Range with int bounds excludes the upper one, so this picks 1 to 11. Message 1
        // also turns on the low-HP background. The message stays 4 s.
        showCatIndex = UnityEngine.Random.Range(1, 12);
        if (showCatIndex < 1) { showCatIndex = 1; }
        if (showCatIndex > 11) { showCatIndex = 11; }
        GameCamera._GameCamera.setShowCat();
        if (index == 1) { isShowMsgBg = true; }
        showMsg = index;
        yield return new WaitForSeconds(4f);
        isShowMsg = false;
        StopCoroutine("showMsgTimer");
    }
    public IEnumerator showMsgTimer(int index)
    {
        // Same as showClueMsgTimer: random cat 1 to 11, message index stored, background on for
        // message 1, and isShowMsg cleared after 4 s.
        showCatIndex = UnityEngine.Random.Range(1, 12);
        if (showCatIndex < 1) { showCatIndex = 1; }
        if (showCatIndex > 11) { showCatIndex = 11; }
        GameCamera._GameCamera.setShowCat();
        if (index == 1) { isShowMsgBg = true; }
        isShowMsg = true;
        showMsg = index;
        yield return new WaitForSeconds(4f);
        isShowMsg = false;
        StopCoroutine("showMsgTimer");
    }
    void SaveGameData()
    {
        // Copies the live counters into ReportData, computing runLength as goReport does, and
        // saves them with the current game log ID. Pause, Die and Pass call it first, so an
        // interrupted run still leaves data.
        Singleton<ReportData>.Instance.Coin = coinCount;
        Singleton<ReportData>.Instance.Score = scoreCount;
        Singleton<ReportData>.Instance.game_col = mGainManager.col_index - mGainManager.total_heaven_col_index;
        Singleton<ReportData>.Instance.heaven_col = mGainManager.total_heaven_col_index;
        Singleton<ReportData>.Instance.eatCollect = collectCount;
        Singleton<ReportData>.Instance.runLength = mGainManager.col_index - mGainManager.total_heaven_col_index - (10 * goHeavenCount);
        Singleton<ReportData>.Instance.isClearStage = isPass;
        Singleton<ReportData>.Instance.isKickTreasure = kickTresure;
        Singleton<ReportData>.Instance.stageItem = stageItemCount;
        Singleton<GameData>.Instance.SaveRunData(Singleton<GameData>.Instance.OpenGameLogID, Singleton<ReportData>.Instance.isClearStage, Singleton<ReportData>.Instance.runLength, Singleton<ReportData>.Instance.Score, Singleton<ReportData>.Instance.Coin, Singleton<ReportData>.Instance.isKickTreasure, Singleton<ReportData>.Instance.stageItem);
    }
    void StopSkillTimer()
    {
        // Issues a named stop for each skill timer coroutine when the cat dies.
        StopCoroutine("magnetic_timerforPet_Keep");
        StopCoroutine("magnetic_timerforPet_Trigger");
        StopCoroutine("rocket_timerforCat_Keep");
        StopCoroutine("rocket_timerforCat_Trigger");
        StopCoroutine("strong_timerforCat_Trigger");
        StopCoroutine("happy_timerforCat_Trigger");
        StopCoroutine("throwdestroyObstacle_timerforCat_Trigger");
        StopCoroutine("throwdestroyObstacle_Effect");
        StopCoroutine("disapperAllObstacle_timerforCat_Trigger");
        StopCoroutine("disapperAllObstacle_Effect");
        StopCoroutine("createRandomItem_timerforPet_Trigger");
        StopCoroutine("createRainbowBallItem_timerforPet_Trigger");
        StopCoroutine("createHeavenItem_timerforPet_Trigger");
        StopCoroutine("createSmallHP_timerforPet_Trigger");
        StopCoroutine("createBigHP_timerforPet_Trigger");
        StopCoroutine("createSmallScore_timerforPet_Trigger");
        StopCoroutine("createBigScore_timerforPet_Trigger");
        StopCoroutine("createSmallCoin_timerforPet_Trigger");
        StopCoroutine("createBigCoin_timerforPet_Trigger");
        StopCoroutine("createSmallBody_timerforPet_Trigger");
        StopCoroutine("createBigBody_timerforPet_Trigger");
        StopCoroutine("createMagneticItem_timerforPet_Trigger");
        StopCoroutine("createRocketItem_timerforPet_Trigger");
        StopCoroutine("holeFill_timerforItem_Trigger");
        StopCoroutine("fly_timerforPet_Trigger");
        StopCoroutine("fly_timerforPet_Keep");
        StopCoroutine("bodyBig_timerforCat_Keep");
        StopCoroutine("bodyBig_timerforCat_Trigger");
        StopCoroutine("bodySmall_timerforCat_Keep");
        StopCoroutine("bodySmall_timerforCat_Trigger");
    }
}
