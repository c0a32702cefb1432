/*
 * Shows the level-up screen for the cat whose ID is GameData.lvUP_catID. The left panel draws the
 * animated cat, its name and how many of its level-up item the user holds. The right panel offers
 * an HP upgrade paid in coins and a skill upgrade paid in coins plus one item. Purchase buttons
 * send a request through SFS2XServer and open MsgView. Update reacts to two GameData flags: it
 * plays the level-up sound once and starts the LVUPEffect coroutine, whose current frame drawView
 * overlays on the cat. In try-play mode a UserCat built here and a fixed skill level of 1 replace
 * the user's data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharLevelUpView : BasicView
{
    public const int CAT_LVUP_ERR = 25;
    public const int SKILL_LVUP_ERR = 26;
    public static CharLevelUpView  _CharLevelUpView = null;
    public static CharLevelUpView  delegates  ()
    {
        return _CharLevelUpView;
    }
    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
        // Each flag is consumed here: playSound clears playLVUPAudio even when sound is off, so
        // one request plays at most once.
        if (Singleton<GameData>.Instance.playLVUPAudio)
            playSound();

        // When no effect is running a new LVUPEffect starts; when one is running, resetting
        // effect_index to 0 restarts its frame sequence without restarting its timer. waitLVUP is
        // cleared either way.
        if (Singleton<GameData>.Instance.waitLVUP)
        {
            if (stopEffect)
            {
                StartCoroutine(LVUPEffect());
            }
            else
            {
                effect_index = 0;
            }
            Singleton<GameData>.Instance.waitLVUP = false;
        }
    }

    public void playSound()
    {
        if (Singleton<GameData>.Instance.soundOn)
        {
            audio.PlayOneShot(lvupAudioClip);
        }

        Singleton<GameData>.Instance.playLVUPAudio = false;
    }

    private UserCat userCatData;
    private Cat globalCatData;
    private int startTime;
    private AudioClip lvupAudioClip;
    /// <summary>
    /// True while no LVUPEffect is running; the coroutine sets it false, and setting it true ends
    /// the coroutine's loop at its next check.
    /// </summary>
    private bool stopEffect = true;
    private int effect_index = 0;
    public int[] adjustX = new int[5];
    public int[] adjustY = new int[5];
    // Use this for initialization
    void Awake()
    {
        _CharLevelUpView = this;
        image_folder = "room";
        startTime = (int)Time.time;
        lvupAudioClip = (AudioClip)Resources.Load("Audio/game/FILE132");
    }

    IEnumerator LVUPEffect()
    {
        // The loop runs while sec stays above 0, and 1, 0.7, 0.4 and 0.1 each pass, so four
        // 0.3-second steps run. Starting from 0, effect_index goes 1, 2, 3, then 4 wraps to 2,
        // giving frames 1, 2, 3, 2 before it resets to 0.
        float sec = 1;
        stopEffect = false;
        while (sec > 0 && !stopEffect)
        {
            yield return new WaitForSeconds(0.3f);
            effect_index++;
            if (effect_index > 3)
                effect_index = 2;

            sec -= 0.3f;
        }
        effect_index = 0;
        stopEffect = true;
    }

    public override void drawView()
    {
        if (Singleton<GameData>.Instance.isTryPlay)
        {
            // Try-play uses a cat built here with CatID 3 and HP level 1, while the table entry
            // still follows lvUP_catID.
            userCatData = new UserCat();
            userCatData.CatID = 3;
            userCatData.HPLV = 1;
            userCatData.Status = 1;
            globalCatData = Singleton<GlobalTable>.Instance.mCat.Find(x => x.CatID == Singleton<GameData>.Instance.lvUP_catID);
        }
        else
        {
            // Both lookups must succeed: List.Find returns null when nothing matches, and fields
            // of both results are read below.
            userCatData = Singleton<UserInfo>.Instance.UserCat.Find(x => x.CatID == Singleton<GameData>.Instance.lvUP_catID);
            globalCatData = Singleton<GlobalTable>.Instance.mCat.Find(x => x.CatID == Singleton<GameData>.Instance.lvUP_catID);
        }


        drawImage(-(screenWidth / 2), -(screenHeight / 2), loadImage("main_mask", "global"), 0, 2);

        //char frame
        GUI.BeginGroup(new Rect(-28, 80, 486, 546));
        drawImage(0, 8, loadImage("roleroom_bg5"));
        //char pic
        int index = (int)((Time.time - startTime) * 3 % 2);
        if (Singleton<GameData>.Instance.skinIndex != 0)
            drawImage(230, 255, loadImage("main_role_cat" + Singleton<GameData>.Instance.lvUP_catID.ToString("00") + "_skin" + Singleton<GameData>.Instance.skinIndex + "_" + (index + 1), "cat"), 0, 0.9f, TextAnchor.MiddleCenter);
        else
            drawImage(230, 255, loadImage("main_role_cat" + Singleton<GameData>.Instance.lvUP_catID.ToString("00") + "_" + (index + 1), "cat"), 0, 0.9f, TextAnchor.MiddleCenter);
        // The effect overlay appears only while LVUPEffect runs and has moved past frame 0.
        if (!stopEffect)
        {
            if (effect_index != 0)
            {
                drawImage(225, 260, loadImage("roleroom_effect_" + effect_index, "effect"), 0, 0.9f, TextAnchor.MiddleCenter);
            }
        }

        //name
        Label(new Rect(230, 105, 0, 0), globalCatData.CatName, new Color32(255, 255, 255, 255), 34, TextAnchor.MiddleCenter);
        //LevelUp Item
        drawImage(230, 465, loadImage("lvupitem_" + Singleton<GameData>.Instance.lvUP_catID, "lvupitem"), 0, 0.7f, TextAnchor.MiddleLeft);
        int levelUpItemCount = 0;
        // Try-play has no items; otherwise the user's item list must hold an entry matching
        // lvUP_catID, since Count is read from the Find result.
        if (Singleton<GameData>.Instance.isTryPlay)
            levelUpItemCount = 0;
        else
            levelUpItemCount = Singleton<UserInfo>.Instance.UserLevelUpItem.Find(x => x.LevelUpItemID == Singleton<GameData>.Instance.lvUP_catID).Count;

        Label(new Rect(56, 468, 0, 0), "升級所需道具", new Color(0.52f, 0.17f, 0.03f), 28, TextAnchor.MiddleLeft);
        Label(new Rect(320, 468, 0, 0), "擁有:" + levelUpItemCount, new Color(0.52f, 0.17f, 0.03f), 28, TextAnchor.MiddleLeft);

        GUI.EndGroup();
        GUI.BeginGroup(new Rect(445, 87, 500, 544));
        drawImage(10, 23, loadImage("roleroom_bg6"));

        int HPLV = userCatData.HPLV;
        // HP rows are looked up by LV, and CatHP.Count is the top level. With 5 entries and HPLV
        // 4, the panel shows level 4 and level 5 HP and the level 5 coin cost; HPLV 5 takes the
        // maximum branch.
        int maxHPLEVEL = globalCatData.CatHP.Count;
        if (HPLV < maxHPLEVEL)
        {
            Label(new Rect(75, 117, 0, 0), "體力升級", new Color(0.52f, 0.17f, 0.03f), 28, TextAnchor.MiddleLeft);

            drawShopNumText(new Vector2(235, 100), 0, string.Empty + Singleton<GlobalTable>.Instance.mCat.Find(x => x.CatID == Singleton<GameData>.Instance.lvUP_catID).CatHP.Find(y => y.LV == HPLV).HP, TextAlignment.Center);
            drawLVUPNumText(new Vector2(392, 100), 0, string.Empty + Singleton<GlobalTable>.Instance.mCat.Find(x => x.CatID == Singleton<GameData>.Instance.lvUP_catID).CatHP.Find(y => y.LV == HPLV + 1).HP, TextAlignment.Center);
            drawImage(270, 102, loadImage("roleroom_up_arr"));

            if (Button(108, 176, loadImage("roleroom_btn_buy3")))
            {
                // A level-up in progress ignores the press. The group opened for this panel is
                // ended before returning because GUI groups must be balanced, and the close button
                // is skipped for this frame.
                if (Singleton<GameData>.Instance.waitLVUP)
                {
                    GUI.EndGroup();
                    return;
                }

                // The price is the coin cost of the next HP level; the server path opens MsgView
                // without setting msgType here.
                if (Singleton<UserInfo>.Instance.Coin < globalCatData.CatHP.Find(x => x.LV == userCatData.HPLV + 1).LVUpCoin)
                {
                    Singleton<GameData>.Instance.msgType = GameData.MSG_NO_COIN_FROM_BUY;
                    openView("MsgView");
                }
                else
                {
                    Singleton<SFS2XServer>.Instance.lvUpCatHP(userCatData.CatID);
                    openView("MsgView");
                }
            }

            Label(new Rect(270, 195, 0, 0), globalCatData.CatHP.Find(x => x.LV == userCatData.HPLV + 1).LVUpCoin.ToString(), new Color(0.52f, 0.17f, 0.03f), 32, TextAnchor.UpperCenter);
        }
        else
        {
            Label(new Rect(75, 117, 0, 0), "體力最高等", new Color(0.52f, 0.17f, 0.03f), 28, TextAnchor.MiddleLeft);
            drawLVUPNumText(new Vector2(392, 100), 0, string.Empty + Singleton<GlobalTable>.Instance.mCat.Find(x => x.CatID == Singleton<GameData>.Instance.lvUP_catID).CatHP.Find(y => y.LV == HPLV).HP, TextAlignment.Center);
            drawImage(108, 176, loadImage("roleroom_btn_max"));
        }

        int SkillLV = 0;
        // Only the first skill is offered. Skill levels are 1-based while SkillEffect is a list,
        // so SkillEffect[SkillLV] describes the next level and SkillEffect[SkillLV - 1] the
        // current one. At SkillLV 2 with 4 entries the next-level text is SkillEffect[2], and at
        // SkillLV 4 the maximum branch shows SkillEffect[3].
        int maxSkillLEVEL = globalCatData.CatSkill[0].SkillEffect.Count;

        if (Singleton<GameData>.Instance.isTryPlay)
            SkillLV = 1;
        else
            SkillLV = userCatData.UserCatSkill[0].SkillLV;

        if (SkillLV < maxSkillLEVEL)
        {
            Label(new Rect(75, 320, 0, 0), "技能升級", new Color(0.52f, 0.17f, 0.03f), 28, TextAnchor.MiddleLeft);
            Label(new Rect(210, 320, 0, 0), "Lv", new Color(0.57f, 0.0f, 0.13f), 35, TextAnchor.MiddleCenter);
            if (Singleton<GameData>.Instance.isTryPlay)
                drawShopNumText(new Vector2(240, 305), 0, "1", TextAlignment.Center);
            else
                drawShopNumText(new Vector2(240, 305), 0, userCatData.UserCatSkill[0].SkillLV.ToString(), TextAlignment.Center);

            drawLVUPNumText(new Vector2(370, 295), 0, "$", TextAlignment.Center);

            if (Singleton<GameData>.Instance.isTryPlay)
                drawLVUPNumText(new Vector2(410, 300), 0, "2", TextAlignment.Center);
            else
                drawLVUPNumText(new Vector2(410, 300), 0, (userCatData.UserCatSkill[0].SkillLV + 1).ToString(), TextAlignment.Center);

            drawImage(270, 300, loadImage("roleroom_up_arr"));
            Label(new Rect(250, 370, 0, 0), globalCatData.CatSkill[0].SkillEffect[SkillLV].SkillDec, new Color(0.52f, 0.17f, 0.03f), 28, TextAnchor.MiddleCenter);

            if (Button(93, 434, loadImage("roleroom_btn_buy4")))
            {
                if (Singleton<GameData>.Instance.waitLVUP)
                {
                    GUI.EndGroup();
                    return;
                }

                // The item check comes before the coin check, so in try-play, where
                // levelUpItemCount is 0, this always opens MsgView with MSG_ITEM_NO_MATCH.
                if (levelUpItemCount < 1)
                {
                    Singleton<GameData>.Instance.msgType = GameData.MSG_ITEM_NO_MATCH;
                    openView("MsgView");
                }
                else if (Singleton<UserInfo>.Instance.Coin < globalCatData.CatSkill[0].SkillEffect[SkillLV].LVUpCoin)
                {
                    Singleton<GameData>.Instance.msgType = GameData.MSG_NO_COIN_FROM_BUY;
                    openView("MsgView");
                }
                else
                {
                    Singleton<SFS2XServer>.Instance.lvUpCatSkill(userCatData.CatID, 1);
                    openView("MsgView");
                }
            }

            // The cost row reads as the coin amount, then the level-up item with a fixed x1 count.
            drawImage(270, 460 + 14, loadImage("roleroom_and"), TextAnchor.MiddleLeft);

            drawImage(308, 470, loadImage("lvupitem_" + Singleton<GameData>.Instance.lvUP_catID, "lvupitem"), 0, 0.7f, TextAnchor.MiddleLeft);
            Label(new Rect(265, 472, 0, 0), globalCatData.CatSkill[0].SkillEffect[SkillLV].LVUpCoin.ToString(), new Color(0.52f, 0.17f, 0.03f), 32, TextAnchor.MiddleRight);
            Label(new Rect(400, 478, 0, 0), "x1", new Color32(255, 255, 255, 255), 25, TextAnchor.MiddleRight);
        }
        else
        {
            Label(new Rect(75, 320, 0, 0), "技能最高等", new Color(0.52f, 0.17f, 0.03f), 28, TextAnchor.MiddleLeft);
            Label(new Rect(250, 370, 0, 0), globalCatData.CatSkill[0].SkillEffect[SkillLV - 1].SkillDec, new Color(0.52f, 0.17f, 0.03f), 28, TextAnchor.MiddleCenter);
            drawLVUPNumText(new Vector2(370, 295), 0, "$", TextAlignment.Center);
            drawLVUPNumText(new Vector2(410, 300), 0, userCatData.UserCatSkill[0].SkillLV.ToString(), TextAlignment.Center);

            drawImage(108, 434, loadImage("roleroom_btn_max"));
        }

        GUI.EndGroup();

        if (Button(880, 90, loadImage("play_btn_close", "global")))
        {
            // Setting stopEffect ends any running LVUPEffect loop at its next check, and effect
            // frames stop drawing at once.
            StopCoroutine(LVUPEffect());
            stopEffect = true;
            exitView();
        }
    }
}
