/*
 * Represents one collectible or obstacle that a player can hit. Its public fields record what the
 * hit gives or does, and other code sets the player-state flags. Awake sets the frame rate and
 * moves the shared "Clue" object off screen. Each frame, Update pulls the object toward a player
 * after setMagnetic, pushes it right on big or strong collisions, and moves the clue marker onto
 * it while isClue is set. resetAllValue clears every flag and value so the object can be used
 * again.
 */
using UnityEngine;
using System.Collections;

public class GainUnit : MonoBehaviour
{
    private GameObject clueTouch;

    /// <summary>
    /// 碰撞玩家的相关信息
    /// </summary>
    public int hurtLV;
    public int score;
    public int coin;

    public bool isSmallHP;
    public bool isBigHP;
    public bool isRocket;
    public bool isBig;
    public bool isScore;
    public bool isCoin;
    public bool isTreasure;
    public bool isHeavenBall;
    public int heavenNum;
    public bool isFlag;

    public bool isMagnetic;
    public bool isAddMoney;
    public bool isAddScore;
    
    public bool playerEatMagnetic;
    public bool isEat;
    public bool playerEatAddMoney;
    public bool playerBigCollide;
    public bool playerStrongCollide;
    public bool playerChange;
    public bool isClue;
    public bool isCollect;
    public bool isCollectOK;
    public int clueIndex;

    GameObject player;

    bool isFind;

    /// <summary>
    ///  EatFinish == true 的时候 玩家吸取到了物品
    /// </summary>
    public bool EatFinish;
    
    /// <summary>
    /// Finds the player by name, so index 2 looks up "Player2". Update uses player whenever
    /// playerEatMagnetic is true, so this must find a real object before that happens.
    /// </summary>
    public void setMagnetic(int index)
    {
        playerEatMagnetic = true;
        EatFinish = false;
        player = GameObject.Find("Player" + index);
 
    }

    void Awake()
    { 
        if (Singleton<GameData>.Instance.highQualityOn == true)
        { 
            Application.targetFrameRate = ConstantParam.HIGH_FPS;
        }
        else
        {
            Application.targetFrameRate = ConstantParam.LOW_FPS;
        }
        // Looked up once here. clearClue and ClueRun both use it, so neither works before Awake
        // has run.
        clueTouch = GameObject.Find("Clue");

        clearClue();
    }

    /// <summary>
    /// Clears every flag and value but keeps the player reference found by setMagnetic.
    /// </summary>
    public void resetAllValue()
    {
        hurtLV = 0;
        score = 0;
        coin = 0;
        isScore = false;
        isBig = false;
        isRocket = false;
        isTreasure = false;
        isHeavenBall = false;
        heavenNum = 0;
        hurtLV = 0;
        isFlag = false;
        isMagnetic = false; 
        isEat = false;
        isCoin = false;
        isSmallHP = false;
        isBigHP = false;
        isAddMoney = false;
        isAddScore = false;
        isClue = false;
        isFind = false;
        EatFinish = false;
        clueIndex = 0;
        playerEatMagnetic = false;
        playerEatAddMoney = false;
        playerBigCollide = false;
        playerChange = false;
        playerStrongCollide = false;
        isCollect = false;
        isCollectOK = false;
    }

    public void clearClue()
    {
        // Parks the clue marker at (-5, -10, 10), away from the play area.
        clueTouch.transform.position = new Vector3(-5, -10, 10);
    }

    void Update()
    {
        // Uses a 0.15 step per frame when high quality is on and 0.3 when it is off. The target is
        // offset by (+0.1, -0.1) from the player.
        if (playerEatMagnetic == true && isCollect == false)
        {
            if (EatFinish == true)
            { 
               
            }
            else
            {
                if (Singleton<GameData>.Instance.highQualityOn == true)
                {
                    transform.position = Vector3.MoveTowards(transform.position, new Vector3((player.transform.position.x + 0.1f), (player.transform.position.y - 0.1f), player.transform.position.z), 0.15f);
                }
                else
                {
                    transform.position = Vector3.MoveTowards(transform.position, new Vector3((player.transform.position.x + 0.1f), (player.transform.position.y - 0.1f), player.transform.position.z), 0.3f);
                  
                }
               
            }
            // MoveTowards returns the exact target once it is within one step. Because of that,
            // these exact float comparisons become true when the object arrives, unless the player
            // keeps moving.
            if (transform.position.x == player.transform.position.x + 0.1f)
            {
                if (transform.position.y == player.transform.position.y - 0.1f)
                {
                    EatFinish = true;
                }
            } 
        }
        // Treasure objects are never pushed. Other objects slide toward x = 10 at 0.5 per frame.
        if (playerBigCollide == true && isTreasure == false)
        {
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(10, transform.position.y, transform.position.z), 0.5f);
        }

        if (playerStrongCollide == true && isTreasure == false)
        {
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(10, transform.position.y, transform.position.z), 0.2f);
            // Spins the object a little more about z each frame while it slides.
            transform.Rotate(new Vector3(0, 0, transform.rotation.z -5)); 
        }

        if (isClue == true)
        {
            // Starts a new coroutine every frame while isClue stays true.
            StartCoroutine(ClueRun());
        }
        else
        { 
        }
    }


    /// <summary>
    /// Waits one frame, then puts the clue marker at this object's x and y with z = -6.
    /// </summary>
    IEnumerator ClueRun()
    {
        yield return null;
        clueTouch.transform.position = new Vector3(transform.position.x, transform.position.y, -6);
    }

}
