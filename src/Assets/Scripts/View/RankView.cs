using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RankView : BasicView
{
    public const int MAP_RANK_ERR = 65;
    public const int ALL_RANK_ERR = 67;
    int currentTab;
    Rect scrollFrame = new Rect(50, 223, 795, 351);
    Vector2 contentSize = new Vector2(795, 79);
    Vector2 itemSize = new Vector2(795, 1);

    int currentMapTitleIndex;

    int rankCount = 50;

    public static RankView _RankView = null;

    public RankView()
    {
    }

    public static RankView delegates()
    {
        return _RankView;
    }

    void Awake()
    {
        _RankView = this;
        image_folder = "rank";
    }

    // Use this for initialization
    void Start()
    {
        if (Singleton<GameData>.Instance.MapID == 0)
        {
            Singleton<GameData>.Instance.MapID = 1;
        }

        currentMapTitleIndex = Singleton<GameData>.Instance.MapID;

        currentTab = 0;

        StartCoroutine(getAllUserMapRank());
    }

    IEnumerator getAllUserMapRank()
    {
        yield return null;

        bool getAllUserRank = true;
        for (int i = 0; i < Singleton<GameData>.Instance.getAllUserRankListMapID.Count; i++)
        {
            if (Singleton<GameData>.Instance.MapID == Singleton<GameData>.Instance.getAllUserRankListMapID[i])
            {
                getAllUserRank = false;
                break;
            }
        }

        if (getAllUserRank)
        {
            Singleton<GameData>.Instance.msgType = GameData.MSG_LOADING;
            OpenMsgView();
            Singleton<SFS2XServer>.Instance.getMapAllUserRank(Singleton<GameData>.Instance.MapID, rankCount);
        }
    }

    IEnumerator getFriendMapRank()
    {
        yield return null;

        bool getRank = true;
        for (int i = 0; i < Singleton<GameData>.Instance.getRankListMapID.Count; i++)
        {
            if (Singleton<GameData>.Instance.MapID == Singleton<GameData>.Instance.getRankListMapID[i])
            {
                getRank = false;
                break;
            }
        }

        if (getRank)
        {
            Singleton<GameData>.Instance.msgType = GameData.MSG_LOADING;
            OpenMsgView();
            Singleton<SFS2XServer>.Instance.getMapFriendRank(Singleton<GameData>.Instance.MapID);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void drawView()
    {
        drawImage(-(screenWidth / 2), -(screenHeight / 2), loadImage("main_mask", "global"), 0, 2f);

        drawImage(0, 0, loadImage("rank_bg"));

        Texture2D mapTitle = loadImage("rank_title_" + Singleton<GameData>.Instance.MapID, "rank");
        Texture2D arrL = loadImage("rank_arr_l", "rank");
        Texture2D arrR = loadImage("rank_arr_r", "rank");

        if (Button(480 - mapTitle.width / 2 - arrL.width, 46, arrL))
        {
            if (Singleton<GameData>.Instance.MapID == 2)
            {
                Singleton<GameData>.Instance.MapID = 1;
            }
            else
            {
                Singleton<GameData>.Instance.MapID = 2;
            }

            if (currentTab == 0)
            {
                resetScrollView();
                StartCoroutine(getAllUserMapRank());
            }
            else
            {
                resetScrollView();
                StartCoroutine(getFriendMapRank());
            }
        }
        if (Button(480 + mapTitle.width / 2, 46, arrR))
        {
            if (Singleton<GameData>.Instance.MapID == 2)
            {
                Singleton<GameData>.Instance.MapID = 1;
            }
            else
            {
                Singleton<GameData>.Instance.MapID = 2;
            }

            if (currentTab == 0)
            {
                resetScrollView();
                StartCoroutine(getAllUserMapRank());
            }
            else
            {
                resetScrollView();
                StartCoroutine(getFriendMapRank());
            }
        }
        if (Button(480 - mapTitle.width / 2, 46, mapTitle))
        {
            if (Singleton<GameData>.Instance.MapID == 2)
            {
                Singleton<GameData>.Instance.MapID = 1;
            }
            else
            {
                Singleton<GameData>.Instance.MapID = 2;
            }

            if (currentTab == 0)
            {
                resetScrollView();
                StartCoroutine(getAllUserMapRank());
            }
            else
            {
                resetScrollView();
                StartCoroutine(getFriendMapRank());
            }
        }

        Texture2D boardBg = loadImage("rank_board_1");

        Texture2D catIcon = loadImage("friend_cat" + Singleton<GameData>.Instance.catID.ToString("00"), "cat");

        List<FriendMapRank> rankList = null;

        if (currentTab == 0)
        {
            rankList = Singleton<FriendsInfo>.Instance.mAllUserMapRank;
        }
        else
        {
            rankList = Singleton<FriendsInfo>.Instance.mFriendMapRank;
        }

        int iconHeight = 82;

        if (rankList != null)
        {
            if (rankList.Find((FriendMapRank x) => { return x.MapID == Singleton<GameData>.Instance.MapID; }) != null)
            {
                int count = rankList.Find((FriendMapRank x) => { return x.MapID == Singleton<GameData>.Instance.MapID; }).mFriendRankInfo.Count;

                string userName = string.Empty;
                string userScore = string.Empty;
                int userLv = 0;
                int userRank = 0;

                if (count > 2)
                {
#if UNITY_IOS
					int cCount = count;
#else
                    int cCount = count;
                    if (currentTab == 0 && count == (rankCount + 1))
                    {
                        cCount = rankCount;
                    }
#endif
                    //滾動區塊與內容大小設定
                    contentSize = new Vector2(790, 79 * cCount);
                    BeginScrollView(scrollFrame, contentSize, itemSize);

                    for (int i = 0; i < count; i++)
                    {
                        FriendRankInfo friendRankInfoItem = rankList.Find((FriendMapRank x) => { return x.MapID == Singleton<GameData>.Instance.MapID; }).mFriendRankInfo[i];

                        if (Singleton<UserInfo>.Instance.UserID == friendRankInfoItem.UserID)
                        {
                            userName = friendRankInfoItem.NickName;
                            userScore = friendRankInfoItem.Score.ToString();
                            userRank = friendRankInfoItem.Rank;
                            userLv = friendRankInfoItem.LV;

#if UNITY_IOS
							if (i + 1 == count)
#else
                            if (i + 1 == count && currentTab == 0)
#endif
                            {
                                break;
                            }
                        }
                        if (i % 2 == 0)
                        {
                            drawImage(0, 79 * i, loadImage("rank_board_2"));
                        }
                        else
                        {
                            drawImage(0, 79 * i, loadImage("rank_board_3"));
                        }

                        Texture2D rankImage = loadImage("rank_place4");
                        if (friendRankInfoItem.Rank < 4 && friendRankInfoItem.Rank > 0)
                        {
                            rankImage = loadImage("rank_place" + friendRankInfoItem.Rank);
                        }
                        else
                        {
                            rankImage = loadImage("rank_place4");
                        }

                        Texture2D tCatIcon = loadImage("friend_cat" + friendRankInfoItem.CatID.ToString("00"), "cat");

                        drawImage(24, 79 * i + (boardBg.height - rankImage.height) / 2, rankImage);

                        Label(new Rect(24, 79 * i + (boardBg.height - rankImage.height) / 2 + 6, 50, 50), friendRankInfoItem.Rank.ToString(), Color.black, 30, TextAnchor.UpperCenter);

                        FriendsTable friendTable = Singleton<FriendsInfo>.Instance.mFriendsInfo.Find((FriendsTable x) => { return x.UserID == friendRankInfoItem.UserID; });

                        if (friendTable != null)
                        {
                            if (friendTable.SocialType == "1" && friendTable.Image != null)
                            {
                                drawImage(126, 79 * i + (boardBg.height - iconHeight) / 2 + 7, friendTable.Image, 0, 0.8f, TextAnchor.UpperLeft);
                            }
                            else if (friendTable.SocialType == "2" && friendTable.Image != null)
                            {
                                drawImage(126, 79 * i + (boardBg.height - iconHeight) / 2 + 7, friendTable.Image, 0, 1.4f, TextAnchor.UpperLeft);
                            }
                            else
                            {
                                drawImage(126, 79 * i + (boardBg.height - iconHeight) / 2 + 7, tCatIcon, 0, 0.8f, TextAnchor.UpperLeft);
                            }
                        }
                        else if (friendRankInfoItem.UserID == Singleton<UserInfo>.Instance.UserID)
                        {
                            if (Singleton<SFS2XServer>.Instance.SocialType == 1 && Singleton<UserInfo>.Instance.Image != null)
                            {
                                drawImage(126, 79 * i + (boardBg.height - iconHeight) / 2 + 7, Singleton<UserInfo>.Instance.Image, 0, 1.4f, TextAnchor.UpperLeft);
                            }
                            else if (Singleton<SFS2XServer>.Instance.SocialType == 2 && Singleton<UserInfo>.Instance.Image != null)
                            {
                                drawImage(126, 79 * i + (boardBg.height - iconHeight) / 2 + 7, Singleton<UserInfo>.Instance.Image, 0, 1.4f, TextAnchor.UpperLeft);
                            }
                            else
                            {
                                drawImage(126, 79 * i + (boardBg.height - iconHeight) / 2 + 7, tCatIcon, 0, 0.8f, TextAnchor.UpperLeft);
                            }
                        }
                        else
                        {
                            drawImage(126, 79 * i + (boardBg.height - iconHeight) / 2 + 7, tCatIcon, 0, 0.8f, TextAnchor.UpperLeft);
                        }

                        drawImage(101, 79 * i + 4, loadImage("main_lv_bg", "global"), 0, 0.6f, TextAnchor.UpperLeft);
                        Label(new Rect(96, 79 * i + 4 + 9, 50, 50), friendRankInfoItem.LV.ToString(), Color.white, 20, TextAnchor.UpperCenter);

                        Label(new Rect(202, 79 * i + (boardBg.height  - 20) / 2, 250, 20), friendRankInfoItem.NickName, Color.black, 32, TextAnchor.MiddleLeft);

                        drawRankNumText(new Vector2(462, 79 * i + (boardBg.height - 38) / 2), 0, true, friendRankInfoItem.Score.ToString(), TextAlignment.Left);
                    }
                    EndScrollView();
                    Texture2D rankImageP = loadImage("rank_place4");
                    if (userRank > 3 ||
#if UNITY_IOS                  
							userRank == 0
#else
                        userRank == (rankCount + 1) && currentTab == 0 || userRank == 0
#endif
                        )
                    {
                        rankImageP = loadImage("rank_place4");
                    }
                    else
                    {
                        rankImageP = loadImage("rank_place" + userRank);
                    }
                    drawImage(49, 144, boardBg);

                    drawImage(73, 144 + (boardBg.height - rankImageP.height) / 2, rankImageP);

#if UNITY_IOS
#else
                    if (userRank == rankCount + 1 && currentTab == 0)
                    {

                    }
                    else
                    {
                        Label(new Rect(73, 144 + (boardBg.height - rankImageP.height) / 2 + 6, 50, 50), userRank.ToString(), Color.black, 30f, TextAnchor.UpperCenter);
                    }
#endif

                    if (Singleton<SFS2XServer>.Instance.SocialType == 1 && Singleton<UserInfo>.Instance.Image != null)
                    {
                        drawImage(175, 144 + (boardBg.height - iconHeight) / 2 + 7, Singleton<UserInfo>.Instance.Image, 0, 1.4f, TextAnchor.UpperLeft);
                    }
                    else if (Singleton<SFS2XServer>.Instance.SocialType == 2 && Singleton<UserInfo>.Instance.Image != null)
                    {
                        drawImage(175, 144 + (boardBg.height - iconHeight) / 2 + 7, Singleton<UserInfo>.Instance.Image, 0, 1.4f, TextAnchor.UpperLeft);
                    }
                    else
                    {
                        drawImage(175, 144 + (boardBg.height - iconHeight) / 2 + 7, catIcon, 0, 0.8f, TextAnchor.UpperLeft);
                    }

                    drawImage(150, 148, loadImage("main_lv_bg", "global"), 0, 0.6f, TextAnchor.UpperLeft);
                    Label(new Rect(145, 157, 50, 50), userLv.ToString(), Color.white, 20, TextAnchor.UpperCenter);

                    Label(new Rect(252, 144 + (boardBg.height - 20) / 2, 250, 20), userName, Color.black, 32, TextAnchor.MiddleLeft);

                    drawRankNumText(new Vector2(512, 144 + (boardBg.height - 38) / 2), 0, true, userScore.ToString(), TextAlignment.Left);
                }
                else
                {
                    Label(new Rect(217, 144 + (boardBg.height - 20) / 2, 500, 20), "好友數大於" + 2 + "個人才會有排行唷!!", Color.white, 32, TextAnchor.MiddleLeft);
                    drawImage((960 - loadImage("friend_no", "gift").width) / 2 - 50, 220, loadImage("friend_no", "gift"));
                }
            }
        }

        int tabButtonX = 849;
        int allButtonY = 142;
        int friendButtonY = 223 + 70;

        if (currentTab == 0)
        {
            if (Button(tabButtonX, allButtonY, loadImage("rank_btn_all_1"), TextAnchor.UpperLeft))
            {
                currentTab = 0;
                resetScrollView();
                StartCoroutine(getAllUserMapRank());
            }
            if (Button(tabButtonX, friendButtonY, loadImage("rank_btn_friend_2"), TextAnchor.UpperLeft))
            {
                currentTab = 1;
                resetScrollView();
                StartCoroutine(getFriendMapRank());
            }
        }
        else
        {
            if (Button(tabButtonX, allButtonY, loadImage("rank_btn_all_2"), TextAnchor.UpperLeft))
            {
                currentTab = 0;
                resetScrollView();
                StartCoroutine(getAllUserMapRank());
            }
            if (Button(tabButtonX, friendButtonY, loadImage("rank_btn_friend_1"), TextAnchor.UpperLeft))
            {
                currentTab = 1;
                resetScrollView();
                StartCoroutine(getFriendMapRank());
            }
        }

        if (Button(895, 15, loadImage("play_btn_close", "global"), TextAnchor.UpperLeft))
        {
            exitView();
        }
    }
}
