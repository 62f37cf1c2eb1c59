/*
 * Runs a match-three board inside a Unity scene. Each frame Update spawns the starting board once,
 * then turns a drag into a swap of two neighbouring pieces, finds runs of three or more, removes
 * them, reports rewards to GameCtrl, drops the pieces above into the gaps, refills from the top
 * and rechecks the landing cells until nothing matches. Board state lives in parallel 2D arrays
 * indexed [column, row] (candyKind, mycandy, skilltype, candyskillLife). These arrays are twice
 * maxrow tall so refill pieces can wait above the visible rows before they fall. The coroutines
 * chain through shared flags: candyismoving blocks input while swapCandy, checkAll and swapOneBox
 * run, and ifEndMove, set when the last fall finishes, makes Update start the next checkAll.
 * Skills (ice, fog, du, fire) first arrive as pending preSkillType entries and become active in
 * addHavaSkill or movingAddSkill, while guide mode replaces random kinds and free moves with fixed
 * scripted lists.
 */
using System;
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class SanXiaoController : MonoBehaviour
{
    /// <summary>
    /// Clips 0 to 4 are the rising chain sounds chosen in checkAll by lianxiaoCount, and clips 5
    /// and 6 are played for du and fire damage in sendCandySkillImf, so the array needs at least
    /// seven entries.
    /// </summary>
    public AudioClip[] soundCommend;
    /// <summary>
    /// Indexed by kind minus one, so kind 1 uses element 0. Each prefab's name is also the pool key
    /// passed to Spawn. Kinds run from 1 to 6, because super pieces are kinds 4 to 6, so six
    /// prefabs are needed.
    /// </summary>
    public GameObject[] candyPre;
    /// <summary>
    /// A value of -1 marks an empty cell. clearDestoryCandy writes -1 when a piece is removed, and
    /// MoveOne writes it when a piece's data moves down. Kinds above 3 are the super pieces created
    /// in checkAll or spawned by creatFallingCandy.
    /// </summary>
    int[,] candyKind = null;//用于表示某个格子中产生的Candy的类型――每个Candy有唯一的type值
    /// <summary>
    /// A cell can still reference an object that has already gone back to the pool, which is why
    /// removal code checks activeSelf before despawning. Rows at maxrow and above hold refill
    /// pieces until they fall.
    /// </summary>
    GameObject[,] mycandy = null;//存放的是实际的Candy
    CandySkill[,] skilltype;//记录技能类型

    /// <summary>
    /// Turns a skill has left. -1 means no skill. Each accepted player swap lowers it by one
    /// through desApearCandySkill, and at 0 checkAll removes the skill.
    /// </summary>
    int[,] candyskillLife;
    /// <summary>
    /// Read only in clear: when its collider is set, position2 is taken from that collider's
    /// transform.
    /// </summary>
    RaycastHit hit;//碰撞射线
    [HideInInspector]
    public Vector3 position1;
    [HideInInspector]
    public Vector3 position2;
    [HideInInspector]
    public Vector3 touchpoint1;
    [HideInInspector]
    public bool mouseonclick = false;
    public int maxcolumn;//列
    public int maxrow;//行 其实是6行，但是下落式需要12行，6行之上的全都是对应行的默认类型,填满屏幕后就可以逐行替换了
    /// <summary>
    /// Set to listmove.Count before the falls start. Each swapOneBox lowers it by one, and the one
    /// that reaches zero applies pending skills and sets ifEndMove.
    /// </summary>
    int allcount;//用于监控武器盒下落数量
    /// <summary>
    /// Each entry is a string "fromX,fromY,toX,toY,distance" written by MoveOne. checkAll parses it
    /// to start falls, and Update parses the destination to pick cells to recheck.
    /// </summary>
    ArrayList listmove;//下落的数组
    /// <summary>
    /// Set by the last finished fall. Update reads it on the next frame, clears it, and starts a
    /// cascade checkAll.
    /// </summary>
    bool ifEndMove = false;//武器盒下落完毕的BOOL
    [HideInInspector]
    public bool candyismoving = false;//武器盒下落标志
    /// <summary>
    /// Hint cells joined as "x,y|x,y|...", with the swapped cell appended last without a trailing
    /// bar. It is built by recordRemindCandy and checkIfCandyCanSwap, read by remindCanDis, and set
    /// back to null by resetRemindIfm.
    /// </summary>
    string firstStep;
    /// <summary>
    /// While false, the next idle frame in checkIfCanRemind rescans the board for a possible move.
    /// resetRemindIfm sets it back to false after every board change.
    /// </summary>
    bool first = false;//提示框标记，第一次执行降低提示频率
    /// <summary>
    /// Start overwrites the inspector value with a width computed from the screen, so the board
    /// scales with the aspect ratio.
    /// </summary>
    public float slotWidth;
    public float slotHeight;
    public Transform origionPoint;
    /// <summary>
    /// Countdown between repeated hint animations. It starts at 0 after a reset so the first hint
    /// plays as soon as remindTime has run out.
    /// </summary>
    float remindCD;//提示框
    bool startRemind;//开始提示标记
    public float SwapSpeed;//交换武器盒速度
    public float FallingSpeed;//下落速度
    /// <summary>
    /// The six probabilities are fractions of 1 and are used as stacked bands. With gongjidazhaoPro
    /// 0.1 and fangyudazhaoPro 0.2, a roll out of 1000 that is at most 100 picks the first band and
    /// a roll from 101 to 300 picks the second.
    /// </summary>
    public float gongjidazhaoPro;//出现攻击大招概率
    public float fangyudazhaoPro;//出现防御大招概率
    public float jinbidazhaoPro;//出现金币大招概率
    public float gongjiPro;//出现攻击温和技能概率
    public float fangyuPro;//出现防御温和技能概率
    public float jinbiPro;//出现金币温和技能概率
    /// <summary>
    /// Wait after rewards are sent and before the clear animations play. composeDely runs first and
    /// only when a super piece was created.
    /// </summary>
    public float xiaochuDely;//消除提示，加回血,加分后延迟播放消除动画
    public float fallingDely;//消除动画播放后，下落前延迟时间
    public float composeDely;//合成动画延迟
    [HideInInspector]
    public bool candyIsRecreating = false;//武器盒已经重新刷新在屏幕上
    /// <summary>
    /// Board indices, stored as Vector3 with z 0, of super pieces created in checkAll. Update adds
    /// these cells to the cascade recheck list even if they did not fall.
    /// </summary>
    ArrayList notMoveSuercandyList;
    /// <summary>
    /// Set by the swap tween callbacks swapCandy1Finish and swapCandy2Finish. swapCandy waits until
    /// both are true and then clears them for the next swap.
    /// </summary>
    bool completeSwap1 = false;//交换方块1标记
    bool completeSwap2 = false;//交换方块2标记
    /// <summary>
    /// One flag per listmove entry, set by finishFalling through the index each fall carries. Every
    /// swapOneBox waits until all of them are true.
    /// </summary>
    bool[] completeFallingArray;//下落方块标记数组
    /// <summary>
    /// Chain step. It rises by one on each checkAll pass that removes something and goes back to 0
    /// when a pass finds no run, so cascades play louder praise clips.
    /// </summary>
    int lianxiaoCount = 0;//连锁音效
    /// <summary>
    /// Stays false until the opening reveal sweep ends, which keeps input and matching off while
    /// the board appears.
    /// </summary>
    bool startXiaochu = false;//初始化完毕后开始消除的标记
    bool havaInitialize = false;
    /// <summary>
    /// These lifetimes are copied into candyskillLife when a skill of that type becomes active in
    /// addHavaSkill or movingAddSkill.
    /// </summary>
    public int iceLife;//冰冻剩余次数
    public int duLife;//毒药剩余回合
    public int fireLife;//火炮剩余回合
    public int fogLife;//迷雾剩余回合
    public Transform candyPool;//对象池
    /// <summary>
    /// Skills that have landed on a cell but are not active yet, sized to the visible rows only.
    /// movingAddSkill promotes them once the board is still.
    /// </summary>
    public CandySkill[,] preSkillType = null;//X次后产生技能的列表
    /// <summary>
    /// Marker sprites for pending skills, at the same index as preSkillType. An entry is nulled
    /// when its marker is despawned.
    /// </summary>
    public GameObject[,] preSkill;//X次后对应的技能标记
    /// <summary>
    /// While true, the falling and hint tweens pause themselves through desplayRender and
    /// onupdateRemind, and controll ignores mouse release. resumeAllItween restarts the paused
    /// tweens.
    /// </summary>
    public bool qipanEnable;
    public GameCtrl gamectrl;

    /// <summary>
    /// Last defence and health fractions seen from GameCtrl. defAndHealthChanged compares them
    /// every frame to start the slider animations.
    /// </summary>
    float lastDef;
    float lastHealth;

    Sprite spritedun;
    Sprite spritexue;
    float fireHeight;
    /// <summary>
    /// Vertical offset for du sprites. It is divided by 5 for the world-space marker in
    /// addHavaSkill and multiplied by 113.6 for the child sprite in creatDu.
    /// </summary>
    float duHeight = -0.25f;

    /// <summary>
    /// Each entry is a Vector4 (column, row, kind, count). Super pieces add one with count 4 or 5,
    /// and addTuoWeiIfm adds one per removed run with the run length as count.
    /// </summary>
    ArrayList tuoweiEffectPos;//文件ArrayList中存储的是一个两位数组 （包含武器的位置，武器的类型）
    ArrayList tuoweiEffect;//存储的是实际显示的货物
    /// <summary>
    /// Receives 1, 2 or 3 for each run added by addTuoWeiIfm, chosen by run length.
    /// </summary>
    ArrayList tuoweiCount;



    public Transform buffButtom;
    /// <summary>
    /// Slash-separated counts (3, 4 or 5) kept position for position with the string
    /// recordSuperCandyIfm returns. checkAll splits both with the same index.
    /// </summary>
    string candyCount;
    public Transform heropiaozishanghai;
    public Transform monsterpiaozishanghai;
    /// <summary>
    /// Chests dropped by heroDropBaoxiang and kept so pickUpBaoxiang can fly the same objects back
    /// to the hero.
    /// </summary>
    GameObject[] baoxiang;
    public GameObject recreatRemind;
    public Camera uicamera;


    #region 引导模式相关
    /// <summary>
    /// Queue of kinds taken from the front by GuideCreatFallingCandy, one per refilled cell, in
    /// column-major order.
    /// </summary>
    ArrayList GuideFallingKing;
    /// <summary>
    /// Queue of scripted moves as Vector3 (column, row, direction). For direction, 1 is the cell
    /// above, 2 below, 3 to the left and 4 to the right. GuideClear removes the front entry once
    /// the matching swap starts.
    /// </summary>
    ArrayList GuideXiaochuCandy;
    public GuideManager guideManager;
    /// <summary>
    /// Chooses the guide path everywhere: the fixed starting layout, scripted swaps, scripted
    /// refills, no hints, and a guide flag when the monster drops chests.
    /// </summary>
    public bool guideXiaochu;//进入消除游戏流程
    #endregion

    public GameObject remindPaperBk;
    /// <summary>
    /// Seconds the board must stay idle after a successful scan before hints start. resetRemindIfm
    /// sets it back to 3.
    /// </summary>
    float remindTime = 3f;
    void Start()
    {
        notMoveSuercandyList = new ArrayList();
        // The arrays are twice as tall as the visible board so creatFallingCandy can place new
        // pieces in rows maxrow and above before MoveOne drops them.
        mycandy = new GameObject[maxcolumn, maxrow * 2];
        candyKind = new int[maxcolumn, maxrow * 2];
        skilltype = new CandySkill[maxcolumn, maxrow * 2];
        candyskillLife = new int[maxcolumn, maxrow * 2];
        // Pending skills only cover the visible rows, since skills land only on cells the player
        // can see.
        preSkillType = new CandySkill[maxcolumn, maxrow];

        // Width of the camera view (aspect ratio times orthographicSize times 2), scaled by a
        // fixed factor and divided by the column count and by 5. For a 640x1136 screen, size 5 and
        // 7 columns: 0.5634 * 10 * 0.984375 / 7 / 5 ≈ 0.158 world units.
        slotWidth = (float)Screen.width / Screen.height * Camera.main.orthographicSize * 2 * 0.984375f / maxcolumn / 5;
        // Slot height follows the width by a fixed ratio, so cells keep the same shape on every
        // screen.
        slotHeight = slotWidth * 87.5f / 90;

        mouseonclick = false;
        candyismoving = false;
        startXiaochu = false;
        havaInitialize = false;
        // Visible cells start with skill life -1, meaning no skill. The rows above maxrow keep the
        // default 0 until MoveOne copies values through them.
        for (int i = 0; i < maxcolumn; i++)
        {
            for (int j = 0; j < maxrow; j++)
            {
                candyskillLife[i, j] = -1;
            }
        }
        for (int i = 0; i < maxcolumn; i++)
        {
            for (int j = 0; j < maxrow; j++)
            {
                preSkillType[i, j] = CandySkill.none;
            }
        }
        preSkill = new GameObject[maxcolumn, maxrow];

        // The GameCtrl on the main camera supplies the defence and health fractions that pieces
        // display and receives every reward.
        gamectrl = Camera.main.GetComponent<GameCtrl>();
        lastDef = 0;
        // With lastDef 0 and lastHealth 1, the first Update starts the slider animations whenever
        // the hero's real values differ from these.
        lastHealth = 1;

        //初始化随机列表
        initialGuideFallingCandy();
        //初始化消除
        initialGuideXiaochuCandy();
    }

    /// <summary>
    /// 初始化武器盒列表
    /// </summary>
    /// <returns></returns>
    IEnumerator initializeCandy()
    {
        // Fills the visible board with random kinds, each rolled again until it does not complete
        // a run of three. The pieces start at zero scale, the coroutine reveals them column by
        // column, and startXiaochu is set at the end.
        for (int i = 0; i < maxcolumn; i++)
        {
            for (int j = 0; j < maxrow; j++)
            {
                int randomNum = 1000;
                // The integer overload returns 0 to 999. The five ifs are stacked bands built from
                // the six probabilities. The attack, defence and gold bands all map to kinds 1, 2
                // and 3, so this method only produces plain pieces.
                int random = UnityEngine.Random.Range(0, randomNum);
                int kind;

                if (random <= randomNum * gongjidazhaoPro)
                {
                    kind = 1;
                }
                else if (random > randomNum * gongjidazhaoPro && random <= randomNum * fangyudazhaoPro + randomNum * gongjidazhaoPro)
                {
                    kind = 2;
                }
                else if (random > randomNum * gongjidazhaoPro + randomNum * fangyudazhaoPro && random <= randomNum * gongjidazhaoPro + randomNum * fangyudazhaoPro + randomNum * jinbidazhaoPro)
                {
                    kind = 3;
                }
                else if (random > randomNum * gongjidazhaoPro + randomNum * fangyudazhaoPro + randomNum * jinbidazhaoPro && random <= randomNum * gongjidazhaoPro + randomNum * fangyudazhaoPro + randomNum * jinbidazhaoPro + randomNum * gongjiPro)
                {
                    kind = 1;
                }
                else if (random > randomNum * gongjidazhaoPro + randomNum * fangyudazhaoPro + randomNum * jinbidazhaoPro + randomNum * gongjiPro && random <= randomNum * gongjidazhaoPro + randomNum * fangyudazhaoPro + randomNum * jinbidazhaoPro + randomNum * gongjiPro + randomNum * fangyuPro)
                {
                    kind = 2;
                }
                else
                {
                    kind = 3;
                }
                // Cells to the right and above are still 0 here, so Check only matches against
                // pieces already placed to the left and below. On a match, j-- repeats the same
                // cell with a new roll.
                if (Check(i, j, kind))
                {
                    j--;
                    continue;
                }
                
                candyKind[i, j] = kind;
                // Spawns from the "sanxiaopool" pool using the prefab name. show passes the hero's
                // current defence and health fractions so slider pieces start at the right value.
                mycandy[i, j] = PoolManager.Pools["sanxiaopool"].Spawn(candyPre[kind - 1].name).gameObject;
                mycandy[i, j].GetComponent<Candy>().show(i, j, kind, slotWidth, slotHeight, gamectrl.GetHeroDefPer(), gamectrl.GetHeroHealthPer());
                mycandy[i, j].transform.position = arrayToLocation(i, j);
                // Zero scale hides the piece until initializeTween grows it in the sweep below.
                mycandy[i, j].transform.localScale = new Vector3(0.0f, 0.0f, 1.0f);
                skilltype[i, j] = CandySkill.none;
            }
        }

        // Odd rows reveal column i while even rows reveal the mirrored column, so with 7 columns
        // the first step shows column 0 on odd rows and column 6 on even rows. There is a 0.1 s
        // pause per column.
        for (int i = 0; i < maxcolumn; i++)
        {
            for (int j = 0; j < maxrow; j++)
            {
                if (j % 2 != 0)
                {
                    mycandy[i, j].GetComponent<Candy>().initializeTween(0.5f);
                }
                else
                {
                    mycandy[maxcolumn - 1 - i, j].GetComponent<Candy>().initializeTween(0.5f);
                }
            }
            yield return new WaitForSeconds(0.1f);
        }
        // Only now does Update start handling input and matches.
        startXiaochu = true;
    }

    /// <summary>
    /// 引导关卡武器盒列表
    /// </summary>
    /// <returns></returns>
    IEnumerator GuideInitialCandy()
    {
        #region 列表
        // A fixed 7 by 6 layout for the guide. The loop below indexes it with maxcolumn and
        // maxrow, so those must not exceed 7 and 6.
        int[,] preKind = new int[7, 6];
        //0列
        preKind[0, 0] = 1;
        preKind[0, 1] = 1;
        preKind[0, 2] = 3;
        preKind[0, 3] = 2;
        preKind[0, 4] = 3;
        preKind[0, 5] = 1;
        //1列
        preKind[1, 0] = 2;
        preKind[1, 1] = 2;
        preKind[1, 2] = 3;
        preKind[1, 3] = 1;
        preKind[1, 4] = 2;
        preKind[1, 5] = 2;
        //2列
        preKind[2, 0] = 3;
        preKind[2, 1] = 3;
        preKind[2, 2] = 2;
        preKind[2, 3] = 1;
        preKind[2, 4] = 2;
        preKind[2, 5] = 1;
        //3列
        preKind[3, 0] = 2;
        preKind[3, 1] = 1;
        preKind[3, 2] = 3;
        preKind[3, 3] = 2;
        preKind[3, 4] = 1;
        preKind[3, 5] = 1;
        //4列
        preKind[4, 0] = 1;
        preKind[4, 1] = 1;
        preKind[4, 2] = 3;
        preKind[4, 3] = 2;
        preKind[4, 4] = 1;
        preKind[4, 5] = 2;
        //5列
        preKind[5, 0] = 1;
        preKind[5, 1] = 2;
        preKind[5, 2] = 1;
        preKind[5, 3] = 3;
        preKind[5, 4] = 2;
        preKind[5, 5] = 1;

        preKind[6, 0] = 3;
        preKind[6, 1] = 1;
        preKind[6, 2] = 2;
        preKind[6, 3] = 2;
        preKind[6, 4] = 1;
        preKind[6, 5] = 2;

        #endregion

        // Same spawn steps as initializeCandy, but the kinds come from the table with no random
        // roll and no Check retry.
        for (int i = 0; i < maxcolumn; i++)
        {
            for (int j = 0; j < maxrow; j++)
            {
                candyKind[i, j] = preKind[i, j];
                mycandy[i, j] = PoolManager.Pools["sanxiaopool"].Spawn(candyPre[preKind[i, j] - 1].name).gameObject;
                mycandy[i, j].GetComponent<Candy>().show(i, j, preKind[i, j], slotWidth, slotHeight, gamectrl.GetHeroDefPer(), gamectrl.GetHeroHealthPer());
                mycandy[i, j].transform.position = arrayToLocation(i, j);
                mycandy[i, j].transform.localScale = new Vector3(0.0f, 0.0f, 1.0f);
                skilltype[i, j] = CandySkill.none;
            }
        }

        for (int i = 0; i < maxcolumn; i++)
        {
            for (int j = 0; j < maxrow; j++)
            {
                if (j % 2 != 0)
                {
                    mycandy[i, j].GetComponent<Candy>().initializeTween(0.5f);
                }
                else
                {
                    mycandy[maxcolumn - 1 - i, j].GetComponent<Candy>().initializeTween(0.5f);
                }
            }
            yield return new WaitForSeconds(0.1f);
        }
        startXiaochu = true;
        // guideManager is optional. When set, it is told the board is ready only after the reveal
        // sweep ends.
        if (guideManager != null)
        {
            guideManager.spriteMoveFrom(false);
        }
    }

    /// <summary>
    /// 确定引导消除
    /// </summary>
    public void acceptXiaochu()
    {
        // Raises by 1500 the drawing depth of the next scripted cell and of its neighbour in the
        // scripted direction, so both appear above lower-depth sprites. GuideClear subtracts the
        // same 1500 when the swap is accepted. Does nothing when the script is empty.
        if (GuideXiaochuCandy.Count > 0)
        {
            Vector3 xiaochu = (Vector3)GuideXiaochuCandy[0];


            if (xiaochu.z == 1)
            {
                // Direction 1 is the cell above (row + 1), 2 the cell below, 3 the cell to the
                // left and 4 the cell to the right, matching the drag checks in GuideClear.
                AddCandyLayer((int)xiaochu.x, (int)xiaochu.y + 1, 1500);
            }
            else if (xiaochu.z == 2)
            {
                AddCandyLayer((int)xiaochu.x, (int)xiaochu.y - 1, 1500);
            }
            else if (xiaochu.z == 3)
            {
                AddCandyLayer((int)xiaochu.x - 1, (int)xiaochu.y, 1500);
            }
            else if (xiaochu.z == 4)
            {
                AddCandyLayer((int)xiaochu.x + 1, (int)xiaochu.y, 1500);
            }
            AddCandyLayer((int)xiaochu.x, (int)xiaochu.y, 1500);
        }

    }

    /// <summary>
    /// 增加武器盒的深度
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="amount"></param>
    void AddCandyLayer(int x, int y, int amount)
    {
        // Changes the UISprite depth of the piece itself and of its direct children that have a
        // UISprite. Deeper descendants are not touched.
        mycandy[x, y].GetComponent<UISprite>().depth = mycandy[x, y].GetComponent<UISprite>().depth + amount;
        for (int i = 0; i < mycandy[x, y].transform.childCount; i++)
        {
            if (mycandy[x, y].transform.GetChild(i).GetComponent<UISprite>() != null)
            {
                mycandy[x, y].transform.GetChild(i).GetComponent<UISprite>().depth = mycandy[x, y].transform.GetChild(i).GetComponent<UISprite>().depth + amount;
            }
        }
    }

    /// <summary>
    /// 武器盒
    /// </summary>
    void completeInitialize()
    {
    }
    void Update()
    {
        // Runs once. guideXiaochu chooses the scripted or the random starting board, and
        // havaInitialize stops the coroutine from starting again on later frames.
        if (!havaInitialize)
        {
            if (guideXiaochu)
            {
                StartCoroutine(GuideInitialCandy());
            }
            else
            {
                StartCoroutine(initializeCandy());
            }
            havaInitialize = true;
        }
        if (startXiaochu)
        {
            // Input is handled first, then the drag is turned into a swap, then any finished falls
            // are rechecked, all in the same frame.
            controll();
            if (guideXiaochu)
            {
                GuideClear();
            }
            else
            {
                clear();
            }
            // Reached one frame after the last fall ends. candyismoving is set again so input
            // stays off while the cascade check runs.
            if (ifEndMove)
            {
                candyismoving = true;
                ifEndMove = false;

                ArrayList noMoveDestoryCandyList = new ArrayList();
                // The destination column and row of each move are fields 2 and 3 of the listmove
                // string. For example, "3,7,3,2,5" gives the cell (3,2), which is turned back into
                // a world position because checkAll expects world positions.
                for (int i = 0; i < listmove.Count; i++)
                {
                    int px2 = int.Parse(listmove[i].ToString().Split(',')[2]);
                    int py2 = int.Parse(listmove[i].ToString().Split(',')[3]);
                    noMoveDestoryCandyList.Add(arrayToLocation(px2, py2));
                }
                // Super pieces created in this chain are rechecked even if they did not fall. The
                // Contains test stops a cell from being listed twice.
                for (int i = 0; i < notMoveSuercandyList.Count; i++)
                {
                    int notmovex = (int)((Vector3)notMoveSuercandyList[i]).x;
                    int notmovey = (int)((Vector3)notMoveSuercandyList[i]).y;
                    if (!noMoveDestoryCandyList.Contains(arrayToLocation(notmovex, notmovey)))
                    {
                        noMoveDestoryCandyList.Add(arrayToLocation(notmovex, notmovey));
                    }
                }
                // firstcheck is false, so recordSuperCandyIfm uses shared or random cells for
                // super pieces and checkAll skips skill ticking.
                StartCoroutine(checkAll(noMoveDestoryCandyList, false));
            }
            if (!guideXiaochu)
            {
                // Hints and the no-move reshuffle only run outside guide mode.
                checkIfCanRemind();
            }
        }

        // Runs every frame, even before the board exists, so slider pieces follow the hero's
        // stats.
        defAndHealthChanged();
    }
    /// <summary>
    /// 武器盒3连通判断
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="kind"></param>
    /// <returns></returns>
    bool Check(int x, int y, int kind)
    {

        // Returns true when kind at (x,y) would line up with two same-kind neighbours in a row or
        // column: two on one side, or one on each side. The cell's own stored kind is not read.
        // For example, kind 2 at (1,y) and (2,y) makes kind 2 at (3,y) return true through the x-1
        // and x-2 test.
        if (x - 1 >= 0 && candyKind[x - 1, y] == kind)
        {
            if (x - 2 >= 0 && candyKind[x - 2, y] == kind)
            {
                return true;
            }
            else if (x + 1 < maxcolumn && candyKind[x + 1, y] == kind)
            {
                return true;
            }
        }
        if (x + 1 < maxcolumn && candyKind[x + 1, y] == kind)
        {
            if (x + 2 < maxcolumn && candyKind[x + 2, y] == kind)
            {
                return true;
            }
            else if (x - 1 >= 0 && candyKind[x - 1, y] == kind)
            {
                return true;
            }
        }
        // The vertical tests only look within the visible rows, so refill pieces waiting above
        // maxrow never count.
        if (y - 1 >= 0 && candyKind[x, y - 1] == kind)
        {
            if (y - 2 >= 0 && candyKind[x, y - 2] == kind)
            {
                return true;
            }
            else if (y + 1 < maxrow && candyKind[x, y + 1] == kind)
            {
                return true;
            }
        }
        if (y + 1 < maxrow && candyKind[x, y + 1] == kind)
        {
            if (y + 2 < maxrow && candyKind[x, y + 2] == kind)
            {
                return true;
            }
            else if (y - 1 >= 0 && candyKind[x, y - 1] == kind)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 交换动作完成标记1
    /// </summary>
    void swapCandy1Finish()
    {
        completeSwap1 = true;
    }

    /// <summary>
    /// 交换动作完成标记2
    /// </summary>
    void swapCandy2Finish()
    {
        completeSwap2 = true;
    }
    /// <summary>
    /// 交换武器盒
    /// </summary>
    /// <param name="loop">循环</param>
    /// <param name="px1"></param>
    /// <param name="py1"></param>
    /// <param name="px2"></param>
    /// <param name="py2"></param>
    /// <returns></returns>
    IEnumerator swapCandy(bool loop, float px1, float py1, float px2, float py2)
    {
        // The world positions are turned back into board indices. Rounding in positionToIndex
        // absorbs small float drift in the stored positions.
        int indexX1 = (int)positionToIndex(new Vector3(px1, py1, 0)).x;
        int indexX2 = (int)positionToIndex(new Vector3(px2, py2, 0)).x;
        int indexY1 = (int)positionToIndex(new Vector3(px1, py1, 0)).y;
        int indexY2 = (int)positionToIndex(new Vector3(px2, py2, 0)).y;
        // Both pieces tween at the same time. Each tween calls back a method on this object that
        // sets its completion flag.
        mycandy[indexX1, indexY1].GetComponent<Candy>().swapTo(new Vector3(px2, py2, 0), SwapSpeed, "swapCandy1Finish", this.gameObject);
        mycandy[indexX2, indexY2].GetComponent<Candy>().swapTo(new Vector3(px1, py1, 0), SwapSpeed, "swapCandy2Finish", this.gameObject);
        yield return new WaitForSeconds(SwapSpeed);
        // After the nominal SwapSpeed wait, polls up to 500 frames for both flags and then
        // continues even if they are still unset.
        for (int i = 0; i < 500; i++)
        {
            if (completeSwap1 && completeSwap2)
            {
                completeSwap1 = false;
                completeSwap2 = false;
                break;
            }
            else
            {
                yield return null;
            }
        }
        // The tweened objects are despawned, together with their skill child (moved back under
        // candyPool first). Fresh pieces are then spawned at the swapped cells, so every object
        // matches the array data at its own slot.
        if (mycandy[indexX1, indexY1].activeSelf == true)
        {
            if (skilltype[indexX1, indexY1] != CandySkill.none && mycandy[indexX1, indexY1].transform.FindChild(skilltype[indexX1, indexY1].ToString()) != null)
            {
                GameObject skill = mycandy[indexX1, indexY1].transform.FindChild(skilltype[indexX1, indexY1].ToString()).gameObject;
                skill.transform.parent = candyPool;
                if (skill.activeSelf)
                {
                    PoolManager.Pools["sanxiaopool"].Despawn(skill.transform);
                }
            }
            mycandy[indexX1, indexY1].GetComponent<Candy>().hide();
            PoolManager.Pools["sanxiaopool"].Despawn(mycandy[indexX1, indexY1].transform);
        }
        if (mycandy[indexX2, indexY2].activeSelf == true)
        {
            if (skilltype[indexX2, indexY2] != CandySkill.none && mycandy[indexX2, indexY2].transform.FindChild(skilltype[indexX2, indexY2].ToString()) != null)
            {
                GameObject skill = mycandy[indexX2, indexY2].transform.FindChild(skilltype[indexX2, indexY2].ToString()).gameObject;
                skill.transform.parent = candyPool;
                if (skill.activeSelf)
                {
                    PoolManager.Pools["sanxiaopool"].Despawn(skill.transform);
                }
            }
            mycandy[indexX2, indexY2].GetComponent<Candy>().hide();
            PoolManager.Pools["sanxiaopool"].Despawn(mycandy[indexX2, indexY2].transform);
        }
        // The kind, skill and skill life trade places, so a skill travels with the piece it sits
        // on.
        int tempKind = candyKind[indexX1, indexY1];
        candyKind[indexX1, indexY1] = candyKind[indexX2, indexY2];
        candyKind[indexX2, indexY2] = tempKind;
        CandySkill tempSkill = skilltype[indexX1, indexY1];
        skilltype[indexX1, indexY1] = skilltype[indexX2, indexY2];
        skilltype[indexX2, indexY2] = tempSkill;

        int tempSkillLife = candyskillLife[indexX1, indexY1];
        candyskillLife[indexX1, indexY1] = candyskillLife[indexX2, indexY2];
        candyskillLife[indexX2, indexY2] = tempSkillLife;


        mycandy[indexX1, indexY1] = PoolManager.Pools["sanxiaopool"].Spawn(candyPre[candyKind[indexX1, indexY1] - 1].name).gameObject;
        mycandy[indexX1, indexY1].GetComponent<Candy>().show(indexX1, indexY1, candyKind[indexX1, indexY1], slotWidth, slotHeight, gamectrl.GetHeroDefPer(), gamectrl.GetHeroHealthPer());
        mycandy[indexX1, indexY1].transform.position = arrayToLocation(indexX1, indexY1);
        if (skilltype[indexX1, indexY1] != CandySkill.none)
        {
            creatCandySkill(indexX1, indexY1);
        }

        mycandy[indexX2, indexY2] = PoolManager.Pools["sanxiaopool"].Spawn(candyPre[candyKind[indexX2, indexY2] - 1].name).gameObject;
        mycandy[indexX2, indexY2].GetComponent<Candy>().show(indexX2, indexY2, candyKind[indexX2, indexY2], slotWidth, slotHeight, gamectrl.GetHeroDefPer(), gamectrl.GetHeroHealthPer());
        mycandy[indexX2, indexY2].transform.position = arrayToLocation(indexX2, indexY2);
        if (skilltype[indexX2, indexY2] != CandySkill.none)
        {
            creatCandySkill(indexX2, indexY2);
        }
        // Pending skills are applied before the match test, so a skill that landed during the swap
        // is on the board for the next move.
        movingAddSkill();
        //判断交换后的放远能不能消除，不能消除还原回去
        if (!(Check(indexX1, indexY1, candyKind[indexX1, indexY1])) && !(Check(indexX2, indexY2, candyKind[indexX2, indexY2])))
        {
            if (loop == true)
            {
                StartCoroutine(swapCandy(false, px2, py2, px1, py1));
            }
            else
            {
                candyismoving = false;//驳回无法消除的交换
            }
        }
        else
        {
            // An accepted swap costs every active skill one turn. checkAll then runs with
            // firstcheck true, starting from the two swapped cells given as world positions.
            ArrayList needCheckPos = new ArrayList();
            needCheckPos.Add(new Vector3(px1, py1, 0));
            needCheckPos.Add(new Vector3(px2, py2, 0));
            desApearCandySkill();
            StartCoroutine(checkAll(needCheckPos, true));
        }
    }

    /// <summary>
    /// 检测按下位置和鼠标抬起位置是否能够交换
    /// </summary>
    /// <param name="position1"></param>
    /// <param name="position2"></param>
    /// <returns></returns>
    bool checkCanSwap(Vector3 position1, Vector3 position2)
    {
        // Both cells must lie inside the visible board, neither may be iced, and the two positions
        // must be exactly one slot apart on one axis and level on the other, within 0.05 units.
        // For example, with slotWidth 0.16, x values 1.00 and 0.84 pass as a horizontal pair.
        // Diagonals fail both tests.
        if (positionToIndex(position1).x >= 0 && positionToIndex(position1).x < maxcolumn && positionToIndex(position1).y >= 0 && positionToIndex(position1).y < maxrow && positionToIndex(position2).x >= 0 && positionToIndex(position2).x < maxcolumn && positionToIndex(position2).y >= 0 && positionToIndex(position2).y < maxrow)//如何松开的位置不在方框中则不能交换
        {
            if (skilltype[(int)positionToIndex(position1).x, (int)positionToIndex(position1).y] == CandySkill.ice)
            {
                return false;
            }
            if (skilltype[(int)positionToIndex(position2).x, (int)positionToIndex(position2).y] == CandySkill.ice)
            {
                return false;
            }

            if (Mathf.Abs(position1.x - position2.x - slotWidth) < 0.05f && Mathf.Abs(position1.y - position2.y) < 0.05f)//x+
            {
                return true;
            }
            if (Mathf.Abs(position1.x - position2.x + slotWidth) < 0.05f && Mathf.Abs(position1.y - position2.y) < 0.05f)//x-
            {
                return true;
            }
            if (Mathf.Abs(position1.x - position2.x) < 0.05f && Mathf.Abs(position1.y - position2.y - slotHeight) < 0.05f)//y+
            {
                return true;
            }
            if (Mathf.Abs(position1.x - position2.x) < 0.05f && Mathf.Abs(position1.y - position2.y + slotHeight) < 0.05f)//y-
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 检测是否能够消除
    /// </summary>
    /// <param name="needCheckList">需要检测的列表</param>
    /// <param name="firstcheck">是否是交换后进行的消除</param>
    /// <returns></returns>
    IEnumerator checkAll(ArrayList needCheckList, bool firstcheck)
    {
        // Runs one match pass: collect runs, create super pieces, play the chain sound, send
        // rewards, remove pieces, tick skills on a player swap, then refill and start falls. The
        // pass ends in swapOneBox, which sets ifEndMove so Update can start the next pass.
        tuoweiEffectPos = new ArrayList();
        tuoweiCount = new ArrayList();
        listmove = new ArrayList();
        listmove.Clear();
        ArrayList list = new ArrayList();
        int first = 0;

        Vector3[] positionArray = new Vector3[needCheckList.Count];
        for (int i = 0; i < needCheckList.Count; i++)
        {
            Vector3 position = (Vector3)needCheckList[i];
            positionArray[i] = positionToIndex(position);
        }

        #region 将需要消除的武器盒以列阵或者面循环加入List列表
        for (int i = 0; i < positionArray.Length; i++)
        {
            // The Candy returns the same-kind run through the cell along its row and along its
            // column, as ArrayLists of "x,y:kind" strings. Only runs of three or more are kept.
            ArrayList locaIFX = mycandy[(int)positionArray[i].x, (int)positionArray[i].y].GetComponent<Candy>().firstRecordCanDispelCandyRow((int)positionArray[i].x, (int)positionArray[i].y, candyKind, maxcolumn, maxrow);
            ArrayList locaIFy = mycandy[(int)positionArray[i].x, (int)positionArray[i].y].GetComponent<Candy>().firstRecordCanDispelCandyColumn((int)positionArray[i].x, (int)positionArray[i].y, candyKind, maxcolumn, maxrow);
            if (locaIFX.Count >= 3)
            {
                // The first run is added directly. The containment loop then finds it already in
                // the list, so it is not added twice.
                if (first == 0)
                {
                    list.Add(locaIFX);
                    first = 1;
                }

                // A run is skipped when an already kept run holds every one of its cells. This
                // drops the copy found again from the second swapped cell, while L and T shapes
                // keep both runs.
                bool hadContain = true;
                for (int j = 0; j < list.Count; j++)
                {
                    ArrayList ifTemp = list[j] as ArrayList;
                    if (containArray(ifTemp, locaIFX))
                    {
                        hadContain = false;
                        break;
                    }
                }
                if (hadContain)
                {
                    list.Add(locaIFX);
                }
            }
            if (locaIFy.Count >= 3)
            {
                if (first == 0)
                {
                    list.Add(locaIFy);
                    first = 1;
                }
                bool hadContain = true;
                for (int j = 0; j < list.Count; j++)
                {
                    ArrayList ifTemp = list[j] as ArrayList;
                    if (containArray(ifTemp, locaIFy))
                    {
                        hadContain = false;
                        break;
                    }
                }
                if (hadContain)
                {
                    list.Add(locaIFy);
                }
            }
        }
        #endregion

        // No run means the move or cascade is over. Input opens again and the next chain starts
        // from the first praise clip.
        if (list.Count == 0)
        {
            candyismoving = false;
            lianxiaoCount = 0;
            yield break;
        }

        //检测是否可以创建超级方块
        candyCount = string.Empty;
        // Returns "x,y:kind/" entries for cells that become super pieces and fills candyCount with
        // the matching counts. candyCount is cleared first because the method appends to it.
        string creatSuperCandy = recordSuperCandyIfm(list, firstcheck);

        //去掉创建超级武器盒时，两者互相创建的情况
        ArrayList creatSuperCandyList = new ArrayList();
        ArrayList candyCountList = new ArrayList();
        if (creatSuperCandy != string.Empty)
        {
            string[] creatSuperCandyIF = creatSuperCandy.Split('/');
            // Length - 1 skips the empty piece left by the trailing slash. For example,
            // "2,3:1/2,3:1/" splits into "2,3:1", "2,3:1" and "", giving one entry. Duplicates
            // come from a corner cell being reported by both runs of an L shape.
            for (int i = 0; i < creatSuperCandyIF.Length - 1; i++)
            {
                if (i == 0)
                {
                    creatSuperCandyList.Add(creatSuperCandyIF[i]);
                    candyCountList.Add(candyCount.Split('/')[i]);
                }
                else
                {
                    if (!creatSuperCandyList.Contains(creatSuperCandyIF[i]))
                    {
                        creatSuperCandyList.Add(creatSuperCandyIF[i]);
                        candyCountList.Add(candyCount.Split('/')[i]);
                    }
                }
            }
            #region 1、创建超级武器盒
            for (int i = 0; i < creatSuperCandyList.Count; i++)
            {
                string position = creatSuperCandyList[i].ToString().Split(':')[0];
                int creatX = int.Parse(position.Split(',')[0]);
                int creatY = int.Parse(position.Split(',')[1]);
                int creatKind = int.Parse(creatSuperCandyList[i].ToString().Split(':')[1]);
                // A piece only upgrades when its stored kind is a plain 1 to 3. The old object and
                // any skill on it are returned to the pool, and a compose effect plays at the
                // cell.
                if (creatKind <= 3)
                {
                    if (mycandy[creatX, creatY].activeSelf == true)
                    {
                        if (skilltype[creatX, creatY] != CandySkill.none && mycandy[creatX, creatY].transform.FindChild(skilltype[creatX, creatY].ToString()) != null)
                        {
                            GameObject skill = mycandy[creatX, creatY].transform.FindChild(skilltype[creatX, creatY].ToString()).gameObject;
                            skill.transform.parent = candyPool;
                            if (skill.activeSelf)
                            {
                                PoolManager.Pools["sanxiaopool"].Despawn(skill.transform);
                            }
                            skilltype[creatX, creatY] = CandySkill.none;
                            candyskillLife[creatX, creatY] = -1;
                        }
                        mycandy[creatX, creatY].GetComponent<Candy>().hide();
                        PoolManager.Pools["sanxiaopool"].Despawn(mycandy[creatX, creatY].transform);
                    }
                    GameObject compose = PoolManager.Pools["sanxiaopool"].Spawn("compose").gameObject;
                    if (DataManager.IsSoundPlay)
                    {
                        compose.audio.Play();
                    }
                    compose.transform.position = arrayToLocation(creatX, creatY);
                    // Index creatKind + 2 is the prefab of kind creatKind + 3, since kind k uses
                    // index k - 1. For example, creatKind 2 gives index 4 and kind 5.
                    mycandy[creatX, creatY] = PoolManager.Pools["sanxiaopool"].Spawn(candyPre[creatKind + 2].name).gameObject;
                    mycandy[creatX, creatY].GetComponent<Candy>().show(creatX, creatY, creatKind + 3, slotWidth, slotHeight, gamectrl.GetHeroDefPer(), gamectrl.GetHeroHealthPer());
                    mycandy[creatX, creatY].transform.position = arrayToLocation(creatX, creatY);
                    candyKind[creatX, creatY] = creatKind + 3;
                    // Kept so that the next cascade rechecks this cell even though nothing fell
                    // into it.
                    notMoveSuercandyList.Add(new Vector3(creatX, creatY, 0));

                    //获得超级武器盒的个数
                    int count = int.Parse(candyCountList[i].ToString());
                    // Records a Vector4 with the count of 4 or 5, so addTuoWeiIfm can see that a
                    // run of that length containing this cell already has an entry.
                    tuoweiEffectPos.Add(new Vector4(creatX, creatY, creatKind, count));


                }
            }
            #endregion
            // The compose delay is only spent when at least one super piece was created.
            yield return new WaitForSeconds(composeDely);
        }
        yield return new WaitForSeconds(xiaochuDely);
        #region 播报点赞声音
        if (list.Count != 0)
        {
            // Steps 0 to 4 play the clip with the same index and later steps repeat clip 4. The
            // counter rises in every case, so a third cascade in one chain plays clip 2.
            switch (lianxiaoCount)
            {
                case 0:
                    audio.clip = soundCommend[0];
                    if (DataManager.IsSoundPlay)
                    {
                        audio.Play();
                    }

                    lianxiaoCount += 1;
                    break;
                case 1:
                    audio.clip = soundCommend[1];
                    if (DataManager.IsSoundPlay)
                    {
                        audio.Play();
                    }
                    lianxiaoCount += 1;
                    break;
                case 2:
                    audio.clip = soundCommend[2];
                    if (DataManager.IsSoundPlay)
                    {
                        audio.Play();
                    }
                    lianxiaoCount += 1;
                    break;
                case 3:
                    audio.clip = soundCommend[3];
                    if (DataManager.IsSoundPlay)
                    {
                        audio.Play();
                    }
                    lianxiaoCount += 1;
                    break;
                case 4:
                    audio.clip = soundCommend[4];
                    if (DataManager.IsSoundPlay)
                    {
                        audio.Play();
                    }
                    lianxiaoCount += 1;
                    break;
                default:
                    audio.clip = soundCommend[4];
                    if (DataManager.IsSoundPlay)
                    {
                        audio.Play();
                    }
                    lianxiaoCount += 1;
                    break;
            }
        }
        #endregion
        // Each run sends its rewards and its effect entry once. Its cells are then removed, except
        // a cell that just became a super piece, because its string "x,y:kind" still carries the
        // old kind and matches the run entry.
        for (int i = 0; i < list.Count; i++)
        {
            ArrayList dispelList = list[i] as ArrayList;
            sendSanxiaoIfm(dispelList);
            addTuoWeiIfm(dispelList, firstcheck);
            for (int j = 0; j < dispelList.Count; j++)
            {
                string position = dispelList[j].ToString().Split(':')[0];
                int x = int.Parse(position.Split(',')[0]);
                int y = int.Parse(position.Split(',')[1]);
                #region 设置消除特效
                if (!creatSuperCandyList.Contains(dispelList[j].ToString()))
                {
                    // Super pieces get the larger clear effect. clearDestoryCandy then returns the
                    // piece, its skill and any pending marker to the pools and marks the cell -1.
                    if (candyKind[x, y] > 3)
                    {
                        GameObject clearAni = PoolManager.Pools["sanxiaopool"].Spawn("bigClear2").gameObject;
                        clearAni.transform.position = arrayToLocation(x, y);
                    }
                    else
                    {
                        GameObject clearAni = PoolManager.Pools["sanxiaopool"].Spawn("smallclear").gameObject;
                        clearAni.transform.position = arrayToLocation(x, y);
                    }
                    clearDestoryCandy(x, y);
                }
                #endregion
            }
        }
        #region 创建武器盒佩戴的效果
        creatTuoWeiEffect();
        #endregion
        // Skills only tick on a player swap, never on cascades, so one move costs exactly one
        // turn. Du damage counts every du cell, while fire only counts fire at life 0.
        if (firstcheck == true)
        {
            int ducout = checkSkill(CandySkill.du);
            int firecout = checkSkill(CandySkill.fire);
            sendCandySkillImf(ducout, firecout);
            for (int i = 0; i < maxcolumn; i++)
            {
                for (int j = 0; j < maxrow; j++)
                {
                    #region 处理技能的功能
                    // Only cells whose skill child still exists are processed. The child is found
                    // by the skill name that creatCandySkill gives it.
                    if (skilltype[i, j] != CandySkill.none && mycandy[i, j].transform.FindChild(skilltype[i, j].ToString()) != null)
                    {
                        duEffect(i, j);
                        fireEffect(i, j);
                        // When a skill's life reaches 0, du and fire set their effect child to
                        // remove itself through DuDespear, while fog and ice children go back
                        // under candyPool and are despawned. The cell then returns to no skill
                        // with life -1.
                        if (candyskillLife[i, j] == 0)
                        {
                            switch (skilltype[i, j])
                            {
                                case CandySkill.fire:
                                    mycandy[i, j].transform.FindChild(skilltype[i, j].ToString()).FindChild("FireEffect").GetComponent<DuDespear>().destory = true;
                                    break;
                                case CandySkill.du:
                                    mycandy[i, j].transform.FindChild(skilltype[i, j].ToString()).FindChild("DuExp").GetComponent<DuDespear>().destory = true;
                                    break;
                                case CandySkill.fog:
                                    GameObject fog = mycandy[i, j].transform.FindChild(skilltype[i, j].ToString()).gameObject;
                                    fog.transform.parent = candyPool;
                                    if (fog.activeSelf)
                                    {
                                        PoolManager.Pools["sanxiaopool"].Despawn(fog.transform);
                                    }
                                    break;
                                case CandySkill.ice:
                                    GameObject ice = mycandy[i, j].transform.FindChild(skilltype[i, j].ToString()).gameObject;
                                    ice.transform.parent = candyPool;
                                    if (ice.activeSelf)
                                    {
                                        PoolManager.Pools["sanxiaopool"].Despawn(ice.transform);
                                    }
                                    break;
                            }
                            skilltype[i, j] = CandySkill.none;
                            candyskillLife[i, j] = -1;
                        }
                    }
                    #endregion
                }
            }
        }
        #region 依旧在循环中，做武器盒下落处理
        // Waits for the clear animations, then places replacement pieces above the board. The
        // refill is scripted in guide mode.
        yield return new WaitForSeconds(fallingDely);
        if (guideXiaochu)
        {
            GuideCreatFallingCandy();
        }
        else
        {
            creatFallingCandy();
        }
        // Rows are walked from the bottom up so lower pieces settle first and the cells above see
        // the holes already updated. For example, with holes at rows 1 and 2, the piece at row 3
        // moves to row 1 (distance 2), and then the piece at row 4 finds rows 3 and 2 empty and
        // moves to row 2.
        for (int i = 0; i < maxcolumn; i++)
        {
            for (int j = 0; j < maxrow * 2; j++)
            {
                if (candyKind[i, j] != -1 && mycandy[i, j] != null)
                {
                    MoveOne(i, j, i, j, 0);
                }
            }
        }

        // allcount and completeFallingArray are sized before any fall starts, so no coroutine can
        // finish against a stale count. Each fall gets its index i as its completion slot.
        allcount = listmove.Count;
        completeFallingArray = new bool[listmove.Count];
        for (int i = 0; i < listmove.Count; i++)
        {
            int px1 = int.Parse(listmove[i].ToString().Split(',')[0]);
            int py1 = int.Parse(listmove[i].ToString().Split(',')[1]);
            int px2 = int.Parse(listmove[i].ToString().Split(',')[2]);
            int py2 = int.Parse(listmove[i].ToString().Split(',')[3]);
            int count = int.Parse(listmove[i].ToString().Split(',')[4]);
            StartCoroutine(swapOneBox(px1, py1, px2, py2, count, list, i));
        }
        #endregion
    }

    /// <summary>
    /// Shows the du explosion child on a du cell during skill processing in checkAll.
    /// </summary>
    void duEffect(int i, int j)
    {
        if (skilltype[i, j] == CandySkill.du)
        {
            mycandy[i, j].transform.FindChild(skilltype[i, j].ToString()).FindChild("DuExp").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Fire grows each turn. At life 2 and 1 the fire child is moved and scaled to the same steps
    /// creatFire uses for those lives. At life 0 the piece is removed and a FireExp effect is
    /// spawned at the cell.
    /// </summary>
    void fireEffect(int i, int j)
    {
        if (skilltype[i, j] == CandySkill.fire)
        {
            switch (candyskillLife[i, j])
            {
                case 0:
                    {
                        clearDestoryCandy(i, j);
                        GameObject fireainI = PoolManager.Pools["sanxiaopool"].Spawn("FireExp").gameObject;
                        fireainI.transform.position = arrayToLocation(i, j);
                        break;
                    }
                case 2:
                    {
                        mycandy[i, j].transform.FindChild("fire").transform.localPosition = new Vector3(0f, 31f, 1f);
                        mycandy[i, j].transform.FindChild("fire").transform.localScale = new Vector3(102.24f, 102.24f, 0f);
                        break;
                    }
                case 1:
                    {
                        mycandy[i, j].transform.FindChild("fire").transform.localPosition = new Vector3(0f, 38.5f, 1f);
                        mycandy[i, j].transform.FindChild("fire").transform.localScale = new Vector3(113.6f, 113.6f, 0f);
                        break;
                    }
            }
        }
    }
    /// <summary>
    /// Counts over the visible rows: every du cell adds one, and a fire cell adds one only at life
    /// 0. checkAll passes the counts to sendCandySkillImf as damage.
    /// </summary>
    int checkSkill(CandySkill type)
    {
        int count = 0;
        for (int i = 0; i < maxcolumn; i++)
        {
            for (int j = 0; j < maxrow; j++)
            {
                if (type == CandySkill.du && skilltype[i, j] == type)
                {
                    count++;
                }
                if (type == CandySkill.fire && skilltype[i, j] == type && candyskillLife[i, j] == 0)
                {
                    count++;
                }
            }
        }
        return count;
    }
    /// <summary>
    /// Looks left, right, down and up from (x,y) for cells of the same kind, after
    /// checkIfCandyCanSwap has already swapped kinds in the array. Returns null when no run of
    /// three forms, otherwise the cells as "x,y|". Every cell written to the result is also written
    /// to firstStep, so firstStep only grows when the result is not null.
    /// </summary>
    string recordRemindCandy(int x, int y)
    {
        string remindCandyList = null;
        int remindNum = 0;
        // Left scan: once two matches in a row are counted, records x-1 and each further match.
        // For example, kind 1 at (0,y) and (1,y) with kind 1 moved into (2,y) records "1,y|0,y|".
        for (int i = x - 1; ; i--)
        {
            if (i >= 0)
            {
                if (candyKind[i, y] == candyKind[x, y] && mycandy[i, y] != null && mycandy[x, y] != null)
                {
                    remindNum++;
                    if (remindNum >= 2)
                    {
                        if (remindNum == 2)
                        {
                            firstStep += x - 1 + "," + y + "|";
                            remindCandyList += x - 1 + "," + y + "|";
                        }
                        firstStep += i + "," + y + "|";
                        remindCandyList += i + "," + y + "|";
                    }
                }
                else
                {
                    // With exactly one match on the left, the scan switches to the right, so a
                    // piece moved between one match and more matches still forms a run, and both
                    // direct neighbours are recorded.
                    if (remindNum == 1)
                    {
                        for (int j = x + 1; j < maxcolumn; j++)
                        {
                            if (candyKind[j, y] == candyKind[x, y] && mycandy[j, y] != null && mycandy[x, y] != null)
                            {
                                remindNum++;
                                if (remindNum >= 2)
                                {
                                    if (remindNum == 2)
                                    {
                                        firstStep += x + 1 + "," + y + "|";
                                        firstStep += x - 1 + "," + y + "|";
                                        remindCandyList += x + 1 + "," + y + "|";
                                        remindCandyList += x - 1 + "," + y + "|";
                                    }
                                    else
                                    {
                                        firstStep += j + "," + y + "|";
                                        remindCandyList += j + "," + y + "|";
                                    }
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    break;
                }
            }
            else
            {
                // Same as the branch above when the left scan reaches column 0 with exactly one
                // match.
                if (remindNum == 1)
                {
                    for (int j = x + 1; j < maxcolumn; j++)
                    {
                        if (candyKind[j, y] == candyKind[x, y] && mycandy[j, y] != null && mycandy[x, y] != null)
                        {
                            remindNum++;
                            if (remindNum >= 2)
                            {
                                if (remindNum == 2)
                                {
                                    firstStep += x + 1 + "," + y + "|";
                                    firstStep += x - 1 + "," + y + "|";
                                    remindCandyList += x + 1 + "," + y + "|";
                                    remindCandyList += x - 1 + "," + y + "|";
                                }
                                else
                                {
                                    firstStep += j + "," + y + "|";
                                    remindCandyList += j + "," + y + "|";
                                }
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                break;
            }
        }

        remindNum = 0;
        // Right scan, mirroring the left one, switching to the left when exactly one match is
        // found.
        for (int i = x + 1; ; i++)
        {
            if (i < maxcolumn)
            {
                if (candyKind[i, y] == candyKind[x, y] && mycandy[i, y] != null && mycandy[x, y] != null)
                {
                    remindNum++;
                    if (remindNum >= 2)
                    {
                        if (remindNum == 2)
                        {
                            firstStep += x + 1 + "," + y + "|";
                            remindCandyList += x + 1 + "," + y + "|";
                        }
                        firstStep += i + "," + y + "|";
                        remindCandyList += i + "," + y + "|";
                    }
                }
                else
                {
                    if (remindNum == 1)
                    {
                        for (int j = x - 1; j >= 0; j--)
                        {
                            if (candyKind[j, y] == candyKind[x, y] && mycandy[j, y] != null && mycandy[x, y] != null)
                            {
                                remindNum++;
                                if (remindNum >= 2)
                                {
                                    if (remindNum == 2)
                                    {
                                        firstStep += x + 1 + "," + y + "|";
                                        firstStep += x - 1 + "," + y + "|";
                                        remindCandyList += x + 1 + "," + y + "|";
                                        remindCandyList += x - 1 + "," + y + "|";
                                    }
                                    else
                                    {
                                        firstStep += j + "," + y + "|";
                                        remindCandyList += j + "," + y + "|";
                                    }
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    break;
                }
            }
            else
            {
                if (remindNum == 1)
                {
                    for (int j = x - 1; j >= 0; j--)
                    {
                        if (candyKind[j, y] == candyKind[x, y] && mycandy[j, y] != null && mycandy[x, y] != null)
                        {
                            remindNum++;
                            if (remindNum >= 2)
                            {
                                if (remindNum == 2)
                                {
                                    firstStep += x + 1 + "," + y + "|";
                                    firstStep += x - 1 + "," + y + "|";
                                    remindCandyList += x + 1 + "," + y + "|";
                                    remindCandyList += x - 1 + "," + y + "|";
                                }
                                else
                                {
                                    firstStep += j + "," + y + "|";
                                    remindCandyList += j + "," + y + "|";
                                }
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                break;
            }
        }
        remindNum = 0;
        // Downward scan within the visible rows, switching upward when exactly one match is found
        // below.
        for (int i = y - 1; ; i--)
        {
            if (i >= 0)
            {
                if (candyKind[x, i] == candyKind[x, y] && mycandy[x, i] != null && mycandy[x, y] != null)
                {
                    remindNum++;
                    if (remindNum >= 2)
                    {
                        if (remindNum == 2)
                        {
                            firstStep += x + "," + (y - 1) + "|";
                            remindCandyList += x + "," + (y - 1) + "|";
                        }
                        firstStep += x + "," + i + "|";
                        remindCandyList += x + "," + i + "|";
                    }
                }
                else
                {
                    if (remindNum == 1)
                    {
                        for (int j = y + 1; j < maxrow; j++)
                        {
                            if (candyKind[x, j] == candyKind[x, y] && mycandy[x, j] != null && mycandy[x, y] != null)
                            {
                                remindNum++;
                                if (remindNum >= 2)
                                {
                                    if (remindNum == 2)
                                    {
                                        firstStep += x + "," + (y + 1) + "|";
                                        firstStep += x + "," + (y - 1) + "|";
                                        remindCandyList += x + "," + (y + 1) + "|";
                                        remindCandyList += x + "," + (y - 1) + "|";
                                    }
                                    else
                                    {
                                        firstStep += x + "," + j + "|";
                                        remindCandyList += x + "," + j + "|";
                                    }
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    break;
                }
            }
            else
            {
                if (remindNum == 1)
                {
                    for (int j = y + 1; j < maxrow; j++)
                    {
                        if (candyKind[x, j] == candyKind[x, y] && mycandy[x, j] != null && mycandy[x, y] != null)
                        {
                            remindNum++;
                            if (remindNum >= 2)
                            {
                                if (remindNum == 2)
                                {
                                    firstStep += x + "," + (y + 1) + "|";
                                    firstStep += x + "," + (y - 1) + "|";
                                    remindCandyList += x + "," + (y + 1) + "|";
                                    remindCandyList += x + "," + (y - 1) + "|";
                                }
                                else
                                {
                                    firstStep += x + "," + j + "|";
                                    remindCandyList += x + "," + j + "|";
                                }
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                break;
            }
        }
        remindNum = 0;
        // Upward scan, limited to the visible rows, switching downward when exactly one match is
        // found above.
        for (int i = y + 1; i < maxrow; i++)
        {
            if (i < maxrow)
            {
                if (candyKind[x, i] == candyKind[x, y] && mycandy[x, i] != null && mycandy[x, y] != null)
                {
                    remindNum++;
                    if (remindNum >= 2)
                    {
                        if (remindNum == 2)
                        {
                            firstStep += x + "," + (y + 1) + "|";
                            remindCandyList += x + "," + (y + 1) + "|";
                        }
                        firstStep += x + "," + i + "|";
                        remindCandyList += x + "," + i + "|";
                    }
                }
                else
                {
                    if (remindNum == 1)
                    {
                        for (int j = y - 1; j >= 0; j--)
                        {
                            if (candyKind[x, j] == candyKind[x, y] && mycandy[x, j] != null && mycandy[x, y] != null)
                            {
                                remindNum++;
                                if (remindNum >= 2)
                                {
                                    if (remindNum == 2)
                                    {
                                        firstStep += x + "," + (y + 1) + "|";
                                        firstStep += x + "," + (y - 1) + "|";
                                        remindCandyList += x + "," + (y + 1) + "|";
                                        remindCandyList += x + "," + (y - 1) + "|";
                                    }
                                    else
                                    {
                                        firstStep += x + "," + j + "|";
                                        remindCandyList += x + "," + j + "|";
                                    }
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    break;
                }
            }
            else
            {
                if (remindNum == 1)
                {
                    for (int j = y - 1; j >= 0; j--)
                    {
                        if (candyKind[x, j] == candyKind[x, y] && mycandy[x, j] != null && mycandy[x, y] != null)
                        {
                            remindNum++;
                            if (remindNum >= 2)
                            {
                                if (remindNum == 2)
                                {
                                    firstStep += x + "," + (y + 1) + "|";
                                    firstStep += x + "," + (y - 1) + "|";
                                    remindCandyList += x + "," + (y + 1) + "|";
                                    remindCandyList += x + "," + (y - 1) + "|";
                                }
                                else
                                {
                                    firstStep += x + "," + j + "|";
                                    remindCandyList += x + "," + j + "|";
                                }
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                break;
            }
        }
        return remindCandyList;
    }

    /// <summary>
    /// 武器盒下落动画
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="xx"></param>
    /// <param name="yy"></param>
    /// <param name="count"></param>
    void MoveOne(int x, int y, int xx, int yy, int count)
    {
        // Walks down from (x,y) over empty cells, adding one to count per empty cell. At the first
        // filled cell or at the floor, a non-zero count means the piece at (xx,yy) falls to (x,y).
        // Recursion depth is at most y.
        if (y - 1 >= 0)
        {
            if (candyKind[x, y - 1] == -1)
            {
                count++;
                MoveOne(x, y - 1, xx, yy, count);
            }
            else if (count > 0)
            {


                // Only the array data moves here and the source is marked empty. The objects are
                // moved later by swapOneBox, which finds the destination's kind and skill already
                // in place.
                listmove.Add(xx + "," + yy + "," + x + "," + y + "," + count);
                candyKind[x, y] = candyKind[xx, yy];
                candyKind[xx, yy] = -1;

                skilltype[x, y] = skilltype[xx, yy];
                skilltype[xx, yy] = CandySkill.none;

                candyskillLife[x, y] = candyskillLife[xx, yy];
                candyskillLife[xx, yy] = -1;
            }
        }
        else if (count > 0)
        {
            // Same as above for a piece that falls all the way to row 0.
            listmove.Add(xx + "," + yy + "," + x + "," + y + "," + count);
            candyKind[x, y] = candyKind[xx, yy];
            candyKind[xx, yy] = -1;

            skilltype[x, y] = skilltype[xx, yy];
            skilltype[xx, yy] = CandySkill.none;

            candyskillLife[x, y] = candyskillLife[xx, yy];
            candyskillLife[xx, yy] = -1;
        }
    }
    /// <summary>
    /// 武器盒下落结束
    /// </summary>
    /// <param name="fallingID"></param>
    void finishFalling(int fallingID)
    {
        // Called by the fall tween when it completes, with the index swapOneBox gave it.
        completeFallingArray[fallingID] = true;
    }


    /// <summary>
    /// Passed to fallingTo as the per-update callback with the board index. While qipanEnable is
    /// set, it pauses that piece's tween on the next update, and resumeAllItween restarts it.
    /// </summary>
    void desplayRender(Vector2 index)
    {
        int px2 = (int)index.x;
        int py2 = (int)index.y;
        if (qipanEnable)
        {
            if (!mycandy[px2, py2].GetComponent<iTween>().isPaused)
            {
                iTween.Pause(mycandy[px2, py2]);
            }
        }
    }
    /// <summary>
    /// 武器盒下落动作
    /// </summary>
    /// <param name="px1"></param>
    /// <param name="py1"></param>
    /// <param name="px2"></param>
    /// <param name="py2"></param>
    /// <param name="count"></param>
    /// <param name="list"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    IEnumerator swapOneBox(int px1, int py1, int px2, int py2, int count, ArrayList list, int index)
    {
        // Nothing happens when the source object is gone or already back in the pool.
        if (mycandy[px1, py1] != null && mycandy[px1, py1].activeSelf == true)
        {
            // The skill type is read at the destination because MoveOne has already moved the
            // skill data there, while the skill sprite is still a child of the source object.
            if (skilltype[px2, py2] != CandySkill.none && mycandy[px1, py1].transform.FindChild(skilltype[px2, py2].ToString()) != null)
            {
                GameObject skill = mycandy[px1, py1].transform.FindChild(skilltype[px2, py2].ToString()).gameObject;
                skill.transform.parent = candyPool;
                if (skill.activeSelf)
                {
                    PoolManager.Pools["sanxiaopool"].Despawn(skill.transform);
                }
            }
            mycandy[px1, py1].GetComponent<Candy>().hide();
            PoolManager.Pools["sanxiaopool"].Despawn(mycandy[px1, py1].transform);
            mycandy[px1, py1] = null;
            // A fresh piece of the destination's kind is spawned at the source position and
            // tweened down, so the array slot owns the object before the fall begins. The source
            // slot is nulled.
            mycandy[px2, py2] = PoolManager.Pools["sanxiaopool"].Spawn(candyPre[candyKind[px2, py2] - 1].name).gameObject;
            mycandy[px2, py2].GetComponent<Candy>().show(px2, py2, candyKind[px2, py2], slotWidth, slotHeight, gamectrl.GetHeroDefPer(), gamectrl.GetHeroHealthPer());
            mycandy[px2, py2].transform.position = arrayToLocation(px1, py1);
            if (skilltype[px2, py2] != CandySkill.none)
            {
                creatCandySkill(px2, py2);
            }
            float sharkeLevel = 0.2f;
            float sharkeTime = 0.3f;


            // Longer drops take longer and land harder. For example, distance 3 takes 0.45 s and
            // shakes by 0.3 / 5 = 0.06 units for 0.2 s, and every distance from 4 up uses the
            // distance 4 values. The shared FallingSpeed field is overwritten on every call.
            switch (count)
            {
                case 1:
                    FallingSpeed = 0.30f;
                    sharkeLevel = 0.2f;
                    sharkeTime = 0.3f;
                    break;
                case 2:
                    FallingSpeed = 0.4f;
                    sharkeLevel = 0.2f;
                    sharkeTime = 0.3f;
                    break;
                case 3:
                    FallingSpeed = 0.45f;
                    sharkeLevel = 0.3f;
                    sharkeTime = 0.2f;
                    break;
                case 4:
                    FallingSpeed = 0.55f;
                    sharkeLevel = 0.35f;
                    sharkeTime = 0.2f;
                    break;
                default:
                    FallingSpeed = 0.55f;
                    sharkeLevel = 0.35f;
                    sharkeTime = 0.2f;
                    break;
            }
            mycandy[px2, py2].GetComponent<Candy>().fallingTo(new Vector3(arrayToLocation(px2, py2).x, arrayToLocation(px2, py2).y, 0), FallingSpeed, "finishFalling", this.gameObject, index, "desplayRender", this.gameObject);
            yield return new WaitForSeconds(FallingSpeed);
            // After the nominal fall time, polls up to 500 frames for this fall's completion flag.
            for (int i = 0; i < 500; i++)
            {
                if (completeFallingArray[index])
                {
                    break;
                }
                else
                {
                    yield return null;
                }
            }
            mycandy[px2, py2].GetComponent<Candy>().fallingShark(new Vector3(0, sharkeLevel / 5, 0), sharkeTime);
            // Each fall waits until every fall in the batch is done, so all landings finish before
            // the count below reaches zero.
            while (true)
            {
                bool notCompleteFalling = false;
                for (int i = 0; i < completeFallingArray.Length; i++)
                {
                    if (!completeFallingArray[i])
                    {
                        notCompleteFalling = true;
                    }
                }
                if (notCompleteFalling)
                {
                    yield return null;
                }
                else
                {
                    break;
                }
            }

            // The last fall to count down applies pending skills and sets ifEndMove, which makes
            // Update recheck the landing cells.
            allcount -= 1;
            if (allcount <= 0)
            {
                movingAddSkill();
                ifEndMove = true;
            }
        }
    }

    /// <summary>
    /// 控件，判断是否能进行操作
    /// </summary>
    void controll()
    {
        // A release only clears the press while the board is idle, not reshuffling and not paused,
        // so releasing during an animation leaves mouseonclick set.
        if (!candyismoving && !candyIsRecreating && !qipanEnable && Input.GetMouseButtonUp(0))
        {
            mouseonclick = false;
        }
    }

    /// <summary>
    /// 清除，判断武器盒是否可以移动
    /// </summary>
    void clear()
    {
        // While pressed, position2 first follows the collider under the pointer, covering a
        // release on a neighbouring piece.
        if (mouseonclick == true)
        {
            if (hit.collider != null)
            {
                position2 = hit.collider.transform.position;
            }

            Vector3 pos1 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector3 sub = new Vector3(pos1.x - touchpoint1.x, pos1.y - touchpoint1.y, 0);
            // A drag longer than 1.25 slot heights picks the neighbour along the longer axis. A
            // tie goes horizontal, and zero counts as positive. For example, with slotHeight 0.154
            // the drag must exceed about 0.19 units.
            if (sub.magnitude > (5 * slotHeight / 4))
            {
                if (Mathf.Abs(sub.x) >= Mathf.Abs(sub.y))
                {
                    if (sub.x >= 0)
                    {
                        position2 = arrayToLocation((int)(positionToIndex(position1).x + 1), (int)(positionToIndex(position1).y));
                    }
                    else
                    {
                        position2 = arrayToLocation((int)(positionToIndex(position1).x - 1), (int)(positionToIndex(position1).y));
                    }
                }
                else
                {
                    if (sub.y >= 0)
                    {
                        position2 = arrayToLocation((int)(positionToIndex(position1).x), (int)(positionToIndex(position1).y + 1));
                    }
                    else
                    {
                        position2 = arrayToLocation((int)(positionToIndex(position1).x), (int)(positionToIndex(position1).y - 1));
                    }
                }
                // The neighbour is rejected at the board edge or when ice is on either cell. The
                // code then falls through to the plain neighbour test below with the same
                // position2.
                if (checkCanSwap(position1, position2))//如何松开的位置不在方框中则不能交换
                {
                    mouseonclick = false;
                    candyismoving = true;
                    resetRemindIfm();
                    StartCoroutine(swapCandy(true, position1.x, position1.y, position2.x, position2.y));
                    return;
                }
            }
            // Handles a swap where position2 came from the collider instead of the drag direction.
            // The same cell on both ends is ignored.
            if (position1 != position2 && checkCanSwap(position1, position2))//如何松开的位置不在方框中则不能交换
            {
                mouseonclick = false;
                candyismoving = true;
                resetRemindIfm();
                StartCoroutine(swapCandy(true, position1.x, position1.y, position2.x, position2.y));
            }
        }

    }

    /// <summary>
    /// 引导消除
    /// </summary>
    void GuideClear()
    {
        // Like clear, but only the scripted move is accepted. Pressing the scripted cell needs a
        // drag toward the scripted direction, and pressing another cell needs the opposite drag,
        // which pushes the neighbour onto the scripted cell. position2 is only updated when the
        // drag matches.
        if (mouseonclick == true)
        {
            Vector3 pos1 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector3 sub = new Vector3(pos1.x - touchpoint1.x, pos1.y - touchpoint1.y, 0);
            if (sub.magnitude > (5 * slotHeight / 4))
            {
                if (positionToIndex(position1) == new Vector3(((Vector3)GuideXiaochuCandy[0]).x, ((Vector3)GuideXiaochuCandy[0]).y, 0))
                {
                    if (Mathf.Abs(sub.x) >= Mathf.Abs(sub.y))
                    {
                        if (sub.x >= 0)
                        {
                            if (((Vector3)GuideXiaochuCandy[0]).z == 4)
                            {
                                position2 = arrayToLocation((int)(positionToIndex(position1).x + 1), (int)(positionToIndex(position1).y));
                            }
                        }
                        else
                        {
                            if (((Vector3)GuideXiaochuCandy[0]).z == 3)
                            {
                                position2 = arrayToLocation((int)(positionToIndex(position1).x - 1), (int)(positionToIndex(position1).y));
                            }
                        }
                    }
                    else
                    {
                        if (sub.y >= 0)
                        {
                            if (((Vector3)GuideXiaochuCandy[0]).z == 1)
                            {
                                position2 = arrayToLocation((int)(positionToIndex(position1).x), (int)(positionToIndex(position1).y + 1));
                            }
                        }
                        else
                        {
                            if (((Vector3)GuideXiaochuCandy[0]).z == 2)
                            {
                                position2 = arrayToLocation((int)(positionToIndex(position1).x), (int)(positionToIndex(position1).y - 1));
                            }
                        }
                    }
                }
                else
                {
                    if (Mathf.Abs(sub.x) >= Mathf.Abs(sub.y))
                    {
                        if (sub.x >= 0)
                        {
                            if (((Vector3)GuideXiaochuCandy[0]).z == 3)
                            {
                                position2 = arrayToLocation((int)(positionToIndex(position1).x + 1), (int)(positionToIndex(position1).y));
                            }
                        }
                        else
                        {
                            if (((Vector3)GuideXiaochuCandy[0]).z == 4)
                            {
                                position2 = arrayToLocation((int)(positionToIndex(position1).x - 1), (int)(positionToIndex(position1).y));
                            }
                        }
                    }
                    else
                    {
                        if (sub.y >= 0)
                        {
                            if (((Vector3)GuideXiaochuCandy[0]).z == 2)
                            {
                                position2 = arrayToLocation((int)(positionToIndex(position1).x), (int)(positionToIndex(position1).y + 1));
                            }
                        }
                        else
                        {
                            if (((Vector3)GuideXiaochuCandy[0]).z == 1)
                            {
                                position2 = arrayToLocation((int)(positionToIndex(position1).x), (int)(positionToIndex(position1).y - 1));
                            }
                        }
                    }
                }
                // On success, the script step is removed, the guide is hidden and the depth raised
                // in acceptXiaochu is lowered again on both cells before the normal swap starts.
                if (checkCanSwap(position1, position2))//如何松开的位置不在方框中则不能交换
                {
                    mouseonclick = false;
                    candyismoving = true;
                    resetRemindIfm();
                    GuideXiaochuCandy.RemoveAt(0);
                    guideManager.hideGuide();
                    AddCandyLayer((int)positionToIndex(position1).x, (int)positionToIndex(position1).y, -1500);
                    AddCandyLayer((int)positionToIndex(position2).x, (int)positionToIndex(position2).y, -1500);
                    StartCoroutine(swapCandy(true, position1.x, position1.y, position2.x, position2.y));
                    return;
                }
            }

        }
    }

    /// <summary>
    /// 检测武器盒间是否还能消除
    /// </summary>
    /// <returns></returns>
    bool checkIfCandyCanSwap()
    {
        // Tries every non-ice cell with each present, non-ice neighbour. It swaps the two kinds in
        // candyKind, asks recordRemindCandy about the neighbour cell, and swaps back on both
        // branches, so the array ends unchanged. The first hit appends the starting cell to
        // firstStep and returns true.
        int temp;
        for (int i = 0; i < maxcolumn; i++)
        {
            for (int j = 0; j < maxrow; j++)
            {
                if (skilltype[i, j] != CandySkill.ice)
                {
                    if (i - 1 >= 0 && mycandy[i - 1, j] != null && skilltype[i - 1, j] != CandySkill.ice)
                    {
                        temp = candyKind[i, j];
                        candyKind[i, j] = candyKind[i - 1, j];
                        candyKind[i - 1, j] = temp;
                        if (recordRemindCandy(i - 1, j) != null)
                        {
                            firstStep += i + "," + j;
                            temp = candyKind[i, j];
                            candyKind[i, j] = candyKind[i - 1, j];
                            candyKind[i - 1, j] = temp;
                            return true;
                        }
                        else
                        {
                            temp = candyKind[i, j];
                            candyKind[i, j] = candyKind[i - 1, j];
                            candyKind[i - 1, j] = temp;
                        }
                    }
                    if (i + 1 < maxcolumn && mycandy[i + 1, j] != null && skilltype[i + 1, j] != CandySkill.ice)
                    {
                        temp = candyKind[i, j];
                        candyKind[i, j] = candyKind[i + 1, j];
                        candyKind[i + 1, j] = temp;
                        if (recordRemindCandy(i + 1, j) != null)
                        {
                            firstStep += i + "," + j;
                            temp = candyKind[i, j];
                            candyKind[i, j] = candyKind[i + 1, j];
                            candyKind[i + 1, j] = temp;
                            return true;
                        }
                        else
                        {
                            temp = candyKind[i, j];
                            candyKind[i, j] = candyKind[i + 1, j];
                            candyKind[i + 1, j] = temp;
                        }
                    }
                    if (j - 1 >= 0 && mycandy[i, j - 1] != null && skilltype[i, j - 1] != CandySkill.ice)
                    {
                        temp = candyKind[i, j];
                        candyKind[i, j] = candyKind[i, j - 1];
                        candyKind[i, j - 1] = temp;
                        if (recordRemindCandy(i, j - 1) != null)
                        {
                            firstStep += i + "," + j;
                            temp = candyKind[i, j];
                            candyKind[i, j] = candyKind[i, j - 1];
                            candyKind[i, j - 1] = temp;
                            return true;
                        }
                        else
                        {
                            temp = candyKind[i, j];
                            candyKind[i, j] = candyKind[i, j - 1];
                            candyKind[i, j - 1] = temp;
                        }
                    }
                    if (j + 1 < maxrow && mycandy[i, j + 1] != null && skilltype[i, j + 1] != CandySkill.ice)
                    {
                        temp = candyKind[i, j];
                        candyKind[i, j] = candyKind[i, j + 1];
                        candyKind[i, j + 1] = temp;
                        if (recordRemindCandy(i, j + 1) != null)
                        {
                            firstStep += i + "," + j;
                            temp = candyKind[i, j];
                            candyKind[i, j] = candyKind[i, j + 1];
                            candyKind[i, j + 1] = temp;
                            return true;
                        }
                        else
                        {
                            temp = candyKind[i, j];
                            candyKind[i, j] = candyKind[i, j + 1];
                            candyKind[i, j + 1] = temp;
                        }
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// 刷新结束
    /// </summary>
    /// <returns></returns>
    IEnumerator recreatFinish()
    {

        // The wait is longer than the reveal sweep (7 columns at 0.2 s is 1.4 s), so the pieces
        // are fully shown before input opens and their scale is set to 0.9.
        yield return new WaitForSeconds(1.5f);
        candyIsRecreating = false;
        movingAddSkill();
        resetRemindIfm();

        for (int i = 0; i < maxcolumn; i++)
        {
            for (int j = 0; j < maxrow; j++)
            {
                mycandy[i, j].transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            }
        }

    }
    /// <summary>
    /// 重新生成武器盒
    /// </summary>
    /// <returns></returns>
    IEnumerator RecreatDestoryCandy()
    {
        // Reshuffles when no move is left. It shows the notice and fades it in, waits 1 s, removes
        // all skills, despawns every visible piece, rolls a new board with the same retry rule as
        // initializeCandy, then reveals it.
        remindPaperBk.SetActive(true);
        StartCoroutine(recreatRemind.GetComponent<RemindFade>().fadeIn());
        yield return new WaitForSeconds(1.0f);
        destoryAllSkill();
        for (int i = 0; i < maxcolumn; i++)
        {
            for (int j = 0; j < maxrow; j++)
            {
                if (mycandy[i, j].activeSelf == true)
                {
                    mycandy[i, j].GetComponent<Candy>().hide();
                    PoolManager.Pools["sanxiaopool"].Despawn(mycandy[i, j].transform);
                }
                // Writing -1 matters: Check reads the cells to the right and above before they are
                // refilled, and the old kinds there would otherwise reject valid rolls.
                candyKind[i, j] = -1;
            }
        }

        for (int i = 0; i < maxcolumn; i++)
        {
            for (int j = 0; j < maxrow; j++)
            {
                int randomNum = 100;
                // Rolls 1 to 99 against bands scaled to 100, instead of the 0 to 999 used at the
                // start. All bands still map to kinds 1 to 3.
                int random = UnityEngine.Random.Range(1, randomNum);
                int kind;

                if (random <= randomNum * gongjidazhaoPro)
                {
                    kind = 1;
                }
                else if (random > randomNum * gongjidazhaoPro && random <= randomNum * fangyudazhaoPro + randomNum * gongjidazhaoPro)
                {
                    kind = 2;
                }
                else if (random > randomNum * gongjidazhaoPro + randomNum * fangyudazhaoPro && random <= randomNum * gongjidazhaoPro + randomNum * fangyudazhaoPro + randomNum * jinbidazhaoPro)
                {
                    kind = 3;
                }
                else if (random > randomNum * gongjidazhaoPro + randomNum * fangyudazhaoPro + randomNum * jinbidazhaoPro && random <= randomNum * gongjidazhaoPro + randomNum * fangyudazhaoPro + randomNum * jinbidazhaoPro + randomNum * gongjiPro)
                {
                    kind = 1;
                }
                else if (random > randomNum * gongjidazhaoPro + randomNum * fangyudazhaoPro + randomNum * jinbidazhaoPro + randomNum * gongjiPro && random <= randomNum * gongjidazhaoPro + randomNum * fangyudazhaoPro + randomNum * jinbidazhaoPro + randomNum * gongjiPro + randomNum * fangyuPro)
                {
                    kind = 2;
                }
                else
                {
                    kind = 3;
                }
                if (Check(i, j, kind))
                {
                    j--;
                    continue;
                }
                candyKind[i, j] = kind;
                mycandy[i, j] = PoolManager.Pools["sanxiaopool"].Spawn(candyPre[kind - 1].name).gameObject;
                mycandy[i, j].transform.position = arrayToLocation(i, j);
                mycandy[i, j].GetComponent<Candy>().show(i, j, kind, slotWidth, slotHeight, gamectrl.GetHeroDefPer(), gamectrl.GetHeroHealthPer());
                mycandy[i, j].transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
            }

        }

        // recreatFinish runs alongside the sweep below and opens input after its fixed 1.5 s.
        StartCoroutine(recreatFinish());
        StartCoroutine(recreatRemind.GetComponent<RemindFade>().fadeOut());
        for (int i = 0; i < maxcolumn; i++)
        {
            for (int j = 0; j < maxrow; j++)
            {
                if (j % 2 != 0)
                {
                    mycandy[i, j].GetComponent<Candy>().initializeTween(0.5f);
                }
                else
                {
                    mycandy[maxcolumn - 1 - i, j].GetComponent<Candy>().initializeTween(0.5f);
                }
            }
            yield return new WaitForSeconds(0.2f);
        }
    }

    /// <summary>
    /// 提示
    /// </summary>
    void remindCanDis()
    {
        // firstStep ends with the swapped cell and no trailing bar, so every split element parses
        // as "x,y". Every 2 s each listed piece plays its remind tween.
        string[] remindCandies = firstStep.Split('|');
        remindCD -= Time.deltaTime;
        if (remindCD <= 0)
        {
            for (int i = 0; i < remindCandies.Length; i++)
            {
                int xx = int.Parse(remindCandies[i].Split(',')[0]);
                int yy = int.Parse(remindCandies[i].Split(',')[1]);
                if (mycandy[xx, yy] != null)
                {
                    mycandy[xx, yy].GetComponent<Candy>().remindTween(1f, "onupdateRemind", this.gameObject);
                }
            }
            remindCD = 2f;
        }
    }
    /// <summary>
    /// Per-update callback of the remind tween. It pauses the piece's tween while qipanEnable is
    /// set.
    /// </summary>
    void onupdateRemind(Vector2 vect)
    {
        int lx = (int)vect.x;
        int ly = (int)vect.y;
        if (qipanEnable && mycandy[lx, ly].GetComponent<iTween>() != null)
        {
            if (!mycandy[lx, ly].GetComponent<iTween>().isPaused)
            {
                iTween.Pause(mycandy[lx, ly]);
            }
        }
    }
    /// <summary>
    /// 调用提示
    /// </summary>
    void checkIfCanRemind()
    {
        // Runs only while the board is idle. One scan per reset decides between starting a
        // reshuffle and arming the hint. After that, hints wait remindTime seconds and then repeat
        // every 2 s until resetRemindIfm is called.
        if (candyismoving == false && candyIsRecreating == false)
        {
            if (first == false)
            {

                if (checkIfCandyCanSwap() == false)
                {
                    candyIsRecreating = true;
                    StartCoroutine(RecreatDestoryCandy());
                }
                else
                {
                    startRemind = true;
                }
                first = true;
            }
            if (startRemind == true)
            {
                remindTime -= Time.deltaTime;
                if (remindTime <= 0)
                {
                    remindCanDis();
                }
            }
        }
    }

    /// <summary>
    /// 处理已经加入到对象池中的对象
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    void clearDestoryCandy(int x, int y)
    {
        // Gives back the piece, its active skill child and any pending marker, and clears both
        // skill records. The cell is marked -1 even when the object was already inactive, so
        // MoveOne treats it as a hole.
        if (mycandy[x, y].activeSelf == true)
        {
            if (skilltype[x, y] != CandySkill.none && mycandy[x, y].transform.FindChild(skilltype[x, y].ToString()) != null)
            {
                GameObject skill = mycandy[x, y].transform.FindChild(skilltype[x, y].ToString()).gameObject;
                skill.transform.parent = candyPool;
                if (skill.activeSelf)
                {
                    PoolManager.Pools["sanxiaopool"].Despawn(skill.transform);
                }
                skilltype[x, y] = CandySkill.none;
                candyskillLife[x, y] = -1;
            }
            if (preSkillType[x, y] != CandySkill.none && preSkill[x, y] != null)
            {
                if (preSkill[x, y].activeSelf)
                {
                    PoolManager.Pools["sanxiaopool"].Despawn(preSkill[x, y].transform);
                    preSkill[x, y] = null;
                }
                preSkillType[x, y] = CandySkill.none;
            }
            mycandy[x, y].GetComponent<Candy>().hide();
            PoolManager.Pools["sanxiaopool"].Despawn(mycandy[x, y].transform);
        }
        candyKind[x, y] = -1;
    }

    /// <summary>
    /// 判断一个数组是否包含另一个数组的全部元素
    /// </summary>
    /// <param name="container"></param>
    /// <param name="beicontainer"></param>
    /// <returns></returns>
    bool containArray(ArrayList container, ArrayList beicontainer)
    {
        // True when every element of the second list is in the first, compared with Equals, which
        // for the "x,y:kind" strings means identical text. An empty second list gives true.
        bool hadContain = true;
        for (int i = 0; i < beicontainer.Count; i++)
        {
            if (!container.Contains(beicontainer[i]))
            {
                hadContain = false;
                break;
            }
        }
        return hadContain;
    }
    /// <summary>
    /// 记录需要创建超级武器盒的位置和类型
    /// </summary>
    /// <param name="list">需要消除的列表</param>
    /// <param name="firstcheck">判断是否是直接交换的</param>
    /// <returns></returns>
    string recordSuperCandyIfm(ArrayList list, bool firstcheck)
    {
        // Picks which cells become super pieces. A run of 4 gives count 4, a run of 5 or more
        // gives 5, and a run of 3 only counts where it crosses another run. Only cells whose
        // stored kind is 1 to 3 qualify. The result is "x,y:kind/" entries, with counts added to
        // candyCount in the same order.
        string numberString = string.Empty;
        for (int i = 0; i < list.Count; i++)
        {
            ArrayList dispelList = list[i] as ArrayList;
            if (dispelList.Count == 4)
            {
                // After a player swap, the swapped cell inside the run becomes the super piece.
                // Its string is rebuilt from position1 and position2 so it can be compared with
                // the run entries.
                if (firstcheck == true)
                {
                    string candy1 = positionToIndex(position1).x + "," + positionToIndex(position1).y + ":" + candyKind[(int)positionToIndex(position1).x, (int)positionToIndex(position1).y];
                    string candy2 = positionToIndex(position2).x + "," + positionToIndex(position2).y + ":" + candyKind[(int)positionToIndex(position2).x, (int)positionToIndex(position2).y];
                    if (dispelList.Contains(candy1))
                    {
                        if (candyKind[(int)positionToIndex(position1).x, (int)positionToIndex(position1).y] <= 3)
                        {
                            numberString = numberString + candy1 + "/";
                            candyCount = candyCount + 4 + "/";
                        }
                    }
                    if (dispelList.Contains(candy2))
                    {
                        if (candyKind[(int)positionToIndex(position2).x, (int)positionToIndex(position2).y] <= 3)
                        {
                            numberString = numberString + candy2 + "/";
                            candyCount = candyCount + 4 + "/";
                        }
                    }
                }
                else
                {
                    // In a cascade, a cell shared with another run is preferred. The break only
                    // leaves the inner loop, so each shared cell adds an entry, and checkAll drops
                    // the duplicates.
                    bool ifAllCreatFour = false;
                    for (int j = 0; j < dispelList.Count; j++)
                    {
                        for (int k = 0; k < list.Count; k++)
                        {
                            ArrayList ifm = list[k] as ArrayList;
                            if (k != i && ifm.Contains(dispelList[j]))
                            {
                                string position = dispelList[j].ToString().Split(':')[0];
                                string positionx = position.Split(',')[0];
                                string positiony = position.Split(',')[1];
                                if (candyKind[int.Parse(positionx), int.Parse(positiony)] <= 3)
                                {
                                    numberString = numberString + dispelList[j] + "/";
                                    candyCount = candyCount + 4 + "/";
                                }
                                ifAllCreatFour = true;
                                break;
                            }
                        }
                    }
                    // With no shared cell, one cell of the run is picked at random. Random.Range
                    // on ints excludes the upper bound, so a run of 4 picks index 0 to 3.
                    if (ifAllCreatFour == false)
                    {
                        int ran = UnityEngine.Random.Range(0, dispelList.Count);
                        string position = dispelList[ran].ToString().Split(':')[0];
                        string positionx = position.Split(',')[0];
                        string positiony = position.Split(',')[1];
                        if (candyKind[int.Parse(positionx), int.Parse(positiony)] <= 3)
                        {
                            numberString = numberString + positionx + "," + positiony + ":" + candyKind[int.Parse(positionx), int.Parse(positiony)] + "/";
                            candyCount = candyCount + 4 + "/";
                        }
                    }

                }


            }
            else if (dispelList.Count >= 5)
            {
                if (firstcheck == true)
                {
                    string candy1 = positionToIndex(position1).x + "," + positionToIndex(position1).y + ":" + candyKind[(int)positionToIndex(position1).x, (int)positionToIndex(position1).y];
                    string candy2 = positionToIndex(position2).x + "," + positionToIndex(position2).y + ":" + candyKind[(int)positionToIndex(position2).x, (int)positionToIndex(position2).y];
                    if (dispelList.Contains(candy1))
                    {
                        if (candyKind[(int)positionToIndex(position1).x, (int)positionToIndex(position1).y] <= 3)
                        {
                            numberString = numberString + candy1 + "/";
                            candyCount = candyCount + 5 + "/";
                        }
                    }
                    if (dispelList.Contains(candy2))
                    {
                        if (candyKind[(int)positionToIndex(position2).x, (int)positionToIndex(position2).y] <= 3)
                        {
                            numberString = numberString + candy2 + "/";
                            candyCount = candyCount + 5 + "/";
                        }
                    }
                }
                else
                {
                    bool ifAllCreatFive = false;
                    for (int j = 0; j < dispelList.Count; j++)
                    {
                        for (int k = 0; k < list.Count; k++)
                        {
                            ArrayList ifm = list[k] as ArrayList;
                            if (k != i && ifm.Contains(dispelList[j]))
                            {
                                string position = dispelList[j].ToString().Split(':')[0];
                                string positionx = position.Split(',')[0];
                                string positiony = position.Split(',')[1];
                                if (candyKind[int.Parse(positionx), int.Parse(positiony)] <= 3)
                                {
                                    numberString = numberString + dispelList[j] + "/";
                                    candyCount = candyCount + 5 + "/";
                                }
                                ifAllCreatFive = true;
                                break;
                            }
                        }
                    }
                    if (ifAllCreatFive == false)
                    {
                        int ran = UnityEngine.Random.Range(0, dispelList.Count);
                        string position = dispelList[ran].ToString().Split(':')[0];
                        string positionx = position.Split(',')[0];
                        string positiony = position.Split(',')[1];
                        if (candyKind[int.Parse(positionx), int.Parse(positiony)] <= 3)
                        {
                            numberString = numberString + positionx + "," + positiony + ":" + candyKind[int.Parse(positionx), int.Parse(positiony)] + "/";
                            candyCount = candyCount + 5 + "/";
                        }
                    }

                }
            }
            else
            {
                // A run of three adds an entry only for cells it shares with another run, so a T
                // or L made of two threes still upgrades the corner cell with count 3.
                for (int j = 0; j < dispelList.Count; j++)
                {
                    for (int k = 0; k < list.Count; k++)
                    {
                        ArrayList ifm = list[k] as ArrayList;
                        if (k != i && ifm.Contains(dispelList[j]))
                        {
                            string position = dispelList[j].ToString().Split(':')[0];
                            string positionx = position.Split(',')[0];
                            string positiony = position.Split(',')[1];
                            if (candyKind[int.Parse(positionx), int.Parse(positiony)] <= 3)
                            {
                                numberString = numberString + dispelList[j] + "/";
                                candyCount = candyCount + 3 + "/";
                            }
                        }
                    }
                }
            }
        }
        return numberString;
    }

    /// <summary>
    /// 添加武器盒的佩戴效果
    /// </summary>
    /// <param name="dispelList"></param>
    /// <param name="firstcheck"></param>
    void addTuoWeiIfm(ArrayList dispelList, bool firstcheck)
    {
        // The tuoweicount value follows run length: 3 gives 1, 4 gives 2, and anything longer
        // gives 3.
        int tuoweicount;
        switch (dispelList.Count)
        {
            case 3:
                tuoweicount = 1;
                break;
            case 4:
                tuoweicount = 2;
                break;
            default:
                tuoweicount = 3;
                break;
        }
        bool ifadd = false;
        for (int j = 0; j < dispelList.Count; j++)
        {
            string position = dispelList[j].ToString();
            int x = int.Parse(position.Split(':')[0].Split(',')[0]);
            int y = int.Parse(position.Split(':')[0].Split(',')[1]);
            int kind = int.Parse(position.Split(':')[1]);
            Vector4 candyifm = new Vector4(x, y, kind, dispelList.Count);
            // A run is skipped when one of its cells already has an entry with the same kind and
            // count. This happens when a super piece was created in it, since that entry used the
            // old kind and the run length.
            if (tuoweiEffectPos.Contains(candyifm))
            {
                ifadd = true;
            }
        }
        if (!ifadd)
        {
            // Otherwise the middle cell of the run carries the effect. For a run of 5 that is
            // index 2.
            string position = dispelList[dispelList.Count / 2].ToString();
            int x = int.Parse(position.Split(':')[0].Split(',')[0]);
            int y = int.Parse(position.Split(':')[0].Split(',')[1]);
            int kind = int.Parse(position.Split(':')[1]);
            Vector4 candyifm = new Vector4(x, y, kind, dispelList.Count);
            tuoweiEffectPos.Add(candyifm);
            tuoweiCount.Add(tuoweicount);
        }
    }

    /// <summary>
    /// 创建武器盒佩戴的效果
    /// </summary>
    void creatTuoWeiEffect()
    {

        // Spawns one flying effect per entry, using the pool name for its kind. Kinds 3 and 6 both
        // use the gold effect. The target is the centre of the screen in UI camera space, offset
        // by one fifth of buffButtom's position.
        tuoweiEffect = new ArrayList();
        for (int i = 0; i < tuoweiEffectPos.Count; i++)
        {
            Vector4 candyifm = (Vector4)tuoweiEffectPos[i];
            if (candyifm.z == 1 || candyifm.z == 4 || candyifm.z == 2 || candyifm.z == 3 || candyifm.z == 5 || candyifm.z == 6)
            {
                GameObject tuowei;
                switch ((int)(candyifm.z))
                {
                    case 1:
                        tuowei = PoolManager.Pools["tuoweiPool"].Spawn("tuoweired").gameObject;
                        break;
                    case 4:
                        tuowei = PoolManager.Pools["tuoweiPool"].Spawn("tuoweiceng").gameObject;
                        break;
                    case 2:
                        tuowei = PoolManager.Pools["tuoweiPool"].Spawn("tuoweiblue").gameObject;
                        break;
                    case 3:
                        tuowei = PoolManager.Pools["tuoweiPool"].Spawn("tuoweigold").gameObject;
                        break;
                    case 5:
                        tuowei = PoolManager.Pools["tuoweiPool"].Spawn("tuoweigreen").gameObject;
                        break;
                    default:
                        tuowei = PoolManager.Pools["tuoweiPool"].Spawn("tuoweigold").gameObject;
                        break;
                }
                Vector3 buffpos = uicamera.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, 1));
                // Ratio of the screen's aspect to the 640 by 1136 aspect. A 640x1136 screen gives
                // 1136 * 0.5634 / 640 ≈ 1.0, and wider screens give more.
                float scale = 1136f * Screen.width / Screen.height / 640f;
                Vector3 targetPos = new Vector3(buffpos.x + (buffButtom.position.x + 0.05f * scale) / 5, buffpos.y + (buffButtom.position.y + 1.1f * scale) / 5, 0);
                tuowei.transform.position = arrayToLocation((int)candyifm.x, (int)candyifm.y);
                tuowei.GetComponent<Tuowei>().show((int)candyifm.z, (int)candyifm.w, true, targetPos);
                tuowei.GetComponent<Tuowei>().MoveTo(targetPos);
                tuoweiEffect.Add(tuowei);
            }
        }
    }
    /// <summary>
    /// 发送三消的信息
    /// </summary>
    /// <param name="dispelList"></param>
    void sendSanxiaoIfm(ArrayList dispelList)
    {
        // The kind comes from the first entry's text after the colon, and the run length picks the
        // amount. For example, a run of 4 of kind 2 adds 4 anger and calls AddDef("4"), and a run
        // of 3 of kind 4 adds 3 anger and calls AddAct("hero_skill4"). Kind 6, and any kind above
        // 5, adds gold with second argument 1.
        int candyType = int.Parse(dispelList[0].ToString().Split(':')[1]);
        if (dispelList.Count == 4)
        {
            Camera.main.GetComponent<GameCtrl>().AddAnger(4);
            if (candyType == 1)
            {
                Camera.main.GetComponent<GameCtrl>().AddAct("hero_skill" + 2);
            }
            else if (candyType == 2)
            {
                Camera.main.GetComponent<GameCtrl>().AddDef("4");
            }
            else if (candyType == 3)
            {
                Camera.main.GetComponent<GameCtrl>().AddGold(4, 0);
            }
            else if (candyType == 4)
            {
                Camera.main.GetComponent<GameCtrl>().AddAct("hero_skill" + 5);
            }
            else if (candyType == 5)
            {
                Camera.main.GetComponent<GameCtrl>().Cure("4");
            }
            else
            {
                Camera.main.GetComponent<GameCtrl>().AddGold(4, 1);
            }
        }
        else if (dispelList.Count >= 5)
        {
            Camera.main.GetComponent<GameCtrl>().AddAnger(5);
            if (candyType == 1)
            {
                Camera.main.GetComponent<GameCtrl>().AddAct("hero_skill" + 3);
            }
            else if (candyType == 2)
            {
                Camera.main.GetComponent<GameCtrl>().AddDef("5");
            }
            else if (candyType == 3)
            {
                Camera.main.GetComponent<GameCtrl>().AddGold(5, 0);
            }
            else if (candyType == 4)
            {
                Camera.main.GetComponent<GameCtrl>().AddAct("hero_skill" + 6);
            }
            else if (candyType == 5)
            {
                Camera.main.GetComponent<GameCtrl>().Cure("5");
            }
            else
            {
                Camera.main.GetComponent<GameCtrl>().AddGold(5, 1);
            }
        }
        else
        {
            Camera.main.GetComponent<GameCtrl>().AddAnger(3);
            if (candyType == 1)
            {
                Camera.main.GetComponent<GameCtrl>().AddAct("hero_skill" + 1);
            }
            else if (candyType == 2)
            {
                Camera.main.GetComponent<GameCtrl>().AddDef("3");
            }
            else if (candyType == 3)
            {
                Camera.main.GetComponent<GameCtrl>().AddGold(3, 0);
            }
            else if (candyType == 4)
            {
                Camera.main.GetComponent<GameCtrl>().AddAct("hero_skill" + 4);
            }
            else if (candyType == 5)
            {
                Camera.main.GetComponent<GameCtrl>().Cure("3");
            }
            else
            {
                Camera.main.GetComponent<GameCtrl>().AddGold(3, 1);
            }
        }
    }
    /// <summary>
    /// 发送武器盒技能的信息
    /// </summary>
    /// <param name="ducout"></param>
    /// <param name="firecout"></param>
    void sendCandySkillImf(int ducout, int firecout)
    {
        // Each non-zero count is sent as monster damage with its sound on the first child's audio
        // source. When both are non-zero, the fire clip replaces the du clip before it is heard.
        if (ducout != 0)
        {
            gamectrl.MonsterSkillDamage(ducout);
            transform.GetChild(0).audio.clip = soundCommend[5];//武器盒技能－投毒
            if (DataManager.IsSoundPlay)
            {
                transform.GetChild(0).audio.Play();
            }
        }
        if (firecout != 0)
        {
            gamectrl.MonsterSkillDamage(firecout);
            transform.GetChild(0).audio.clip = soundCommend[6];//武器盒技能－火炮
            if (DataManager.IsSoundPlay)
            {
                transform.GetChild(0).audio.Play();
            }
        }
    }
    /// <summary>
    /// 二维数组表示Candy的坐标转换为Hierarchy的世界坐标--this.origionPoint.position为原点
    /// </summary>
    /// <param name="x">x坐标</param>
    /// <param name="y">坐坐标</param>
    /// <returns></returns>
    public Vector3 arrayToLocation(int x, int y)
    {
        // Row and column scale linearly from origionPoint, so row 0 is the bottom row and rows at
        // maxrow and above sit above the visible board.
        Vector3 location;
        location = new Vector3(origionPoint.position.x + x * slotWidth, origionPoint.position.y + y * slotHeight, 0);
        return location;
    }

    /// <summary>
    /// 将Candy在Hierarchy里的世界坐标转换为二维数组中对应的下标
    /// </summary>
    /// <param name="position">world里的坐标</param>
    /// <returns>二维数组中对应的下标x，y</returns>
    public Vector3 positionToIndex(Vector3 position)
    {
        // Inverse of arrayToLocation with rounding to the nearest slot. For example, with origin x
        // 0 and slotWidth 0.16, x 0.47 gives 2.94, which rounds to column 3. Points outside the
        // board give indices out of range, so callers check bounds.
        float px = Mathf.Round((position.x - origionPoint.position.x) / slotWidth);
        float py = Mathf.Round((position.y - origionPoint.position.y) / slotHeight);
        return new Vector3(px, py, 0);
    }

    /// <summary>
    /// 减少已经生效的武器盒的剩余次数
    /// </summary>
    void desApearCandySkill()
    {
        // Lowers every active skill in the visible rows by one turn. Only an accepted player swap
        // calls it.
        for (int i = 0; i < maxcolumn; i++)
        {
            for (int j = 0; j < maxrow; j++)
            {
                if (skilltype[i, j] != CandySkill.none)
                {
                    candyskillLife[i, j]--;
                }
            }
        }
    }
    /// <summary>
    /// 加载将要产生的武器盒飞行的过程
    /// </summary>
    /// <param name="pos">起始位置</param>
    /// <param name="type">产生的武器盒类型</param>
    /// <param name="count">产生的武器盒数量</param>
    public void acceptCreatSkillImf(Vector3 pos, int type, int count)
    {
        // Flies count skill markers from the UI point given by pos to free cells. Free means no
        // active or pending skill, and each target is removed from the pool so markers do not
        // share a cell. When no cell is free, a random cell is used. Type 0 produces nothing.
        Vector3 buffpos = uicamera.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, 1));
        Vector3 targetPos = new Vector3(buffpos.x + (pos.x - 0.7f) / 5, buffpos.y + pos.y / 5, 0);
        ArrayList alreadyCandyIndex = new ArrayList();
        for (int i = 0; i < maxcolumn; i++)
        {
            for (int j = 0; j < maxrow; j++)
            {
                if (skilltype[i, j] == CandySkill.none && preSkillType[i, j] == CandySkill.none)
                {
                    alreadyCandyIndex.Add(new Vector2(i, j));
                }
            }
        }
        if (type == 0)
        {
            return;
        }
        for (int i = 0; i < count; i++)
        {
            GameObject skillTuowei = null;
            switch ((CandySkill)type)
            {
                case CandySkill.ice:
                    skillTuowei = PoolManager.Pools["tuoweiPool"].Spawn("skillTuoweiBlue").gameObject;
                    skillTuowei.transform.localScale = new Vector3(1f, 1f, 1f);
                    break;
                case CandySkill.fog:
                    skillTuowei = PoolManager.Pools["tuoweiPool"].Spawn("skillTuoweiBlue").gameObject;
                    skillTuowei.transform.localScale = new Vector3(1f, 1f, 1f);
                    break;
                case CandySkill.fire:
                    skillTuowei = PoolManager.Pools["tuoweiPool"].Spawn("skillTuoweiRed").gameObject;
                    skillTuowei.transform.localScale = new Vector3(1f, 1f, 1f);
                    break;
                case CandySkill.du:
                    skillTuowei = PoolManager.Pools["tuoweiPool"].Spawn("skillTuoweiGreen").gameObject;
                    skillTuowei.transform.localScale = new Vector3(1f, 1f, 1f);
                    break;
            }
            skillTuowei.transform.position = targetPos;
            Vector2 targetIndex;
            Vector3 preSkillTypeIndex;
            if (alreadyCandyIndex.Count == 0)
            {
                int indexPX = UnityEngine.Random.Range(0, maxcolumn);
                int indexPY = UnityEngine.Random.Range(0, maxrow);
                targetIndex = new Vector2(indexPX, indexPY);
                preSkillTypeIndex = new Vector3(targetIndex.x, targetIndex.y, type);
            }
            else
            {
                int indexP = UnityEngine.Random.Range(0, alreadyCandyIndex.Count);
                targetIndex = (Vector2)alreadyCandyIndex[indexP];
                
                alreadyCandyIndex.RemoveAt(indexP);
                preSkillTypeIndex = new Vector3(targetIndex.x, targetIndex.y, type);
            }
            // The target index with the skill type in z and the marker object travel together to
            // addHavaSkill when the 0.4 s path ends.
            ArrayList completeParams = new ArrayList();
            completeParams.Add(preSkillTypeIndex);
            completeParams.Add(skillTuowei);
            Vector3[] path=tuoweiPath(skillTuowei.transform.position, arrayToLocation((int)targetIndex.x, (int)targetIndex.y),skillTuowei);

            iTween.MoveTo(skillTuowei, iTween.Hash("path", path, "time", 0.4f, "easetype", "Linear", "oncomplete", "addHavaSkill", "oncompletetarget", this.gameObject, "oncompleteparams", completeParams));
        }

    }
    /// <summary>
    /// Builds a three-point arc. The middle point is the halfway point pushed sideways by 0.05 to
    /// 0.14 units in a random direction, since the integer Range gives 5 to 14, divided by 100.
    /// When that push would cross the screen's left or right edge, the push is mirrored.
    /// </summary>
    Vector3[] tuoweiPath(Vector3 startPos,Vector3 moveTopos,GameObject skillTuowei)
    {
        float h = UnityEngine.Random.Range(5, 15);
        int[] muber = new int[] { -1,1};
        int mm = muber[UnityEngine.Random.Range(0, 2)];
        float positionW = moveTopos.x - startPos.x;
        float positionH = moveTopos.y - startPos.y;
        Vector3[] pathArray = new Vector3[3];
        pathArray[0] = startPos;
        Vector3 shu = uicamera.ScreenToWorldPoint(new Vector3(0, 0, 1));
        Vector3 hang = uicamera.ScreenToWorldPoint(new Vector3(Screen.width, 0, 1));
        if (startPos.x + positionW / 2 + mm * (h / 100) <= shu.x || startPos.x + positionW / 2 + mm * (h / 100) >= hang.x)
        {
            pathArray[1] = new Vector3(startPos.x + positionW / 2 - mm * (h / 100), startPos.y + positionH / 2, 0);
        }
        else
        {
            pathArray[1] = new Vector3(startPos.x + positionW / 2 + mm * (h / 100), startPos.y + positionH / 2, 0);
        }
        
        pathArray[2]=moveTopos;
        return pathArray;
    }
    /// <summary>
    /// 将产生的技能加入到对应的武器盒上
    /// </summary>
    /// <param name="list"></param>
    void addHavaSkill(ArrayList list)
    {
        // Called when a marker lands. It despawns the marker and, if the cell has no marker yet,
        // spawns the skill sprite there with a per-type offset and scale and records the pending
        // type. A second arrival on a marked cell keeps the existing marker and type.
        int i = (int)((Vector3)list[0]).x;
        int j = (int)((Vector3)list[0]).y;
        int type = (int)((Vector3)list[0]).z;
        GameObject skillTuowei = list[1] as GameObject;
        if (skillTuowei.activeSelf)
        {
            PoolManager.Pools["tuoweiPool"].Despawn(skillTuowei.transform);
        }
        if (preSkill[i, j] == null)
        {
            preSkill[i, j] = PoolManager.Pools["sanxiaopool"].Spawn(((CandySkill)type).ToString()).gameObject;
            switch ((CandySkill)type)
            {
                case CandySkill.du:
                    preSkill[i, j].transform.position = arrayToLocation(i, j) + new Vector3(0, duHeight / 5, 0);
                    preSkill[i, j].transform.localScale = new Vector3(113.6f,113.6f,113.6f);
                    break;
                case CandySkill.fire:
                    preSkill[i, j].transform.position = arrayToLocation(i, j) + new Vector3(0, 0.0392f, 0);
                    preSkill[i, j].transform.localScale = new Vector3(90.88f, 90.88f, 113.6f);
                    break;
                case CandySkill.fog:
                    preSkill[i, j].transform.position = arrayToLocation(i, j);
                    preSkill[i, j].transform.localScale = new Vector3(113.6f, 113.6f, 113.6f);
                    break;
                case CandySkill.ice:
                    preSkill[i, j].transform.position = arrayToLocation(i, j) + new Vector3(-0.022007043f, 0, 0);
                    preSkill[i, j].transform.localScale = new Vector3(120.8f, 120.8f, 120.8f);
                    break;
            }
            preSkillType[i, j] = (CandySkill)type;
        }
        // When the board is idle, the skill activates at once with its configured life. Otherwise
        // it stays pending until movingAddSkill runs after the move. Ice resets hints because it
        // changes which swaps are allowed.
        if (candyismoving == false && candyIsRecreating == false)
        {
            skilltype[i, j] = preSkillType[i, j];
            preSkillType[i, j] = CandySkill.none;
            switch (skilltype[i, j])
            {
                case CandySkill.du:
                    candyskillLife[i, j] = duLife;
                    break;
                case CandySkill.fire:
                    candyskillLife[i, j] = fireLife;
                    break;
                case CandySkill.ice:
                    candyskillLife[i, j] = iceLife;
                    resetRemindIfm();
                    break;
                case CandySkill.fog:
                    candyskillLife[i, j] = fogLife;
                    break;
            }
            if (skilltype[i, j] != CandySkill.none)
            {
                if (preSkill[i, j].activeSelf)
                {
                    PoolManager.Pools["sanxiaopool"].Despawn(preSkill[i, j].transform);
                    preSkill[i, j] = null;
                }
                // A child with the skill's name is only created when none exists, so the same
                // skill is never stacked twice on one piece.
                if (mycandy[i, j].transform.FindChild(skilltype[i, j].ToString()) == null)
                {
                    creatCandySkill(i, j);
                }

            }
        }
    }
    /// <summary>
    /// Promotes every pending skill to active with its configured life and replaces the marker with
    /// a child sprite. It runs after swaps, after all falls finish and after a reshuffle.
    /// </summary>
    void movingAddSkill()
    {
        for (int i = 0; i < maxcolumn; i++)
        {
            for (int j = 0; j < maxrow; j++)
            {
                if (preSkillType[i, j] != CandySkill.none)
                {
                    skilltype[i, j] = preSkillType[i, j];
                    switch (skilltype[i, j])
                    {
                        case CandySkill.du:
                            candyskillLife[i, j] = duLife;
                            break;
                        case CandySkill.fire:
                            candyskillLife[i, j] = fireLife;
                            break;
                        case CandySkill.ice:
                            candyskillLife[i, j] = iceLife;
                            resetRemindIfm();
                            break;
                        case CandySkill.fog:
                            candyskillLife[i, j] = fogLife;
                            break;
                    }
                    if (preSkill[i, j].activeSelf)
                    {
                        PoolManager.Pools["sanxiaopool"].Despawn(preSkill[i, j].transform);
                        preSkill[i, j] = null;
                    }

                    if (mycandy[i, j].transform.FindChild(skilltype[i, j].ToString()) == null)
                    {
                        creatCandySkill(i, j);
                    }
                    preSkillType[i, j] = CandySkill.none;

                }
            }
        }
    }

    /// <summary>
    /// 判断防御和健康是否改变
    /// </summary>
    void defAndHealthChanged()
    {
        // Changes smaller than 0.0001 are ignored. The animation starts from the cached old value,
        // and the cache updates at once, so a new change during an animation starts another one.
        if (Mathf.Abs(lastDef - gamectrl.GetHeroDefPer()) > 0.0001f)
        {
            StartCoroutine(updateDefTex(lastDef));
            lastDef = gamectrl.GetHeroDefPer();
        }
        if (Mathf.Abs(lastHealth - gamectrl.GetHeroHealthPer()) > 0.0001f)
        {
            StartCoroutine(updateHealth(lastHealth));
            lastHealth = gamectrl.GetHeroHealthPer();
        }
    }

    /// <summary>
    /// 更新防御比率
    /// </summary>
    /// <param name="lastDef"></param>
    /// <returns></returns>
    public IEnumerator updateDefTex(float lastDef)
    {
        // Each frame moves value toward the current defence fraction with t rising by 0.05, so it
        // starts slowly and speeds up over about twenty frames. For example, from 0.2 toward 0.6:
        // t 0 keeps 0.2, t 0.05 gives 0.22, t 0.1 gives about 0.258. Only kind 2 pieces carry this
        // slider.
        float value = lastDef;
        for (float t = 0; t <= 1; t += 0.05f)
        {

            value = Mathf.Lerp(value, gamectrl.GetHeroDefPer(), t);
            for (int i = 0; i < maxcolumn; i++)
            {
                for (int j = 0; j < maxrow; j++)
                {
                    if (candyKind[i, j] == 2)
                    {
                        mycandy[i, j].transform.FindChild("slider").GetComponent<UISlider>().value = value;
                    }
                }
            }
            yield return null;
        }
    }
    /// <summary>
    /// 更新健康比率
    /// </summary>
    /// <param name="lastHealth"></param>
    /// <returns></returns>
    public IEnumerator updateHealth(float lastHealth)
    {
        // Same easing for the health fraction, applied to the slider of kind 5 pieces.
        float value = lastHealth;
        for (float t = 0; t <= 1; t += 0.05f)
        {

            value = Mathf.Lerp(value, gamectrl.GetHeroHealthPer(), t);
            for (int i = 0; i < maxcolumn; i++)
            {
                for (int j = 0; j < maxrow; j++)
                {
                    if (candyKind[i, j] == 5)
                    {
                        mycandy[i, j].transform.FindChild("slider").GetComponent<UISlider>().value = value;
                    }
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// 销毁所有武器盒上的技能和预备技能
    /// </summary>
    public void destoryAllSkill()
    {
        // For each cell, removes the active skill child if present, or otherwise the pending
        // marker, and resets the matching records.
        for (int i = 0; i < maxcolumn; i++)
        {
            for (int j = 0; j < maxrow; j++)
            {
                if (skilltype[i, j] != CandySkill.none && mycandy[i, j].transform.FindChild(skilltype[i, j].ToString()) != null)
                {
                    GameObject skill = mycandy[i, j].transform.FindChild(skilltype[i, j].ToString()).gameObject;
                    skill.transform.parent = candyPool;
                    if (skill.activeSelf)
                    {
                        PoolManager.Pools["sanxiaopool"].Despawn(skill.transform);
                    }
                    candyskillLife[i, j] = -1;
                    skilltype[i, j] = CandySkill.none;
                }
                else if (preSkillType[i, j] != CandySkill.none)
                {
                    if (preSkill[i, j].activeSelf)
                    {
                        PoolManager.Pools["sanxiaopool"].Despawn(preSkill[i, j].transform);
                        preSkill[i, j] = null;
                    }
                    preSkillType[i, j] = CandySkill.none;
                }
            }
        }
    }
    /// <summary>
    /// 重置武器盒提示
    /// </summary>
    void resetRemindIfm()
    {
        // Clears the hint state, so the next idle frame in checkIfCanRemind rescans the board.
        first = false;
        remindTime = 3;
        remindCD = 0;
        startRemind = false;
        firstStep = null;
    }
    /// <summary>
    /// 恢复武器盒动作
    /// </summary>
    public void resumeAllItween()
    {
        // Restarts every piece tween paused by desplayRender or onupdateRemind while qipanEnable
        // was set.
        for (int i = 0; i < maxcolumn; i++)
        {
            for (int j = 0; j < maxrow; j++)
            {
                if (mycandy[i, j].GetComponent<iTween>() != null)
                {
                    iTween.Resume(mycandy[i, j]);
                }
            }
        }
    }

    /// <summary>
    /// 创建毒药
    /// </summary>
    /// <param name="i"></param>
    /// <param name="j"></param>
    void creatDu(int i, int j)
    {
        // The child is renamed to the skill name so that later FindChild(skilltype.ToString())
        // calls can find it.
        GameObject candyChildSprite = PoolManager.Pools["sanxiaopool"].Spawn(skilltype[i, j].ToString()).gameObject;
        candyChildSprite.transform.parent = mycandy[i, j].transform;
        candyChildSprite.transform.localScale = new Vector3(113.6f, 113.6f, 113.6f);
        candyChildSprite.transform.localPosition = new Vector3(0, duHeight*113.6f, 1f);
        candyChildSprite.name = skilltype[i, j].ToString();
    }
    /// <summary>
    /// 创建火炮
    /// </summary>
    /// <param name="i"></param>
    /// <param name="j"></param>
    void creatFire(int i, int j)
    {
        GameObject candyChildSprite = PoolManager.Pools["sanxiaopool"].Spawn(skilltype[i, j].ToString()).gameObject;
        candyChildSprite.transform.parent = mycandy[i, j].transform;
        // The size depends on the remaining life: 3, 2 and 1 give growing sizes, the same steps
        // fireEffect uses as the life drops.
        switch (candyskillLife[i, j])
        {
            case 3:
                candyChildSprite.transform.localScale = new Vector3(90.88f, 90.88f,1f);
                candyChildSprite.transform.localPosition = new Vector3(0, 22.26f, 1f);
                break;
            case 2:
                candyChildSprite.transform.localScale = new Vector3(102.24f, 102.24f, 1f);
                candyChildSprite.transform.localPosition = new Vector3(0, 31f, 1f);
                break;
            case 1:
                candyChildSprite.transform.localScale = new Vector3(113.6f, 113.6f, 1f);
                candyChildSprite.transform.localPosition = new Vector3(0, 38.5f, 1f);
                break;
        }
        candyChildSprite.name = skilltype[i, j].ToString();
    }
    /// <summary>
    /// 创建迷雾
    /// </summary>
    /// <param name="i"></param>
    /// <param name="j"></param>
    void creatFog(int i, int j)
    {
        GameObject candyChildSprite = PoolManager.Pools["sanxiaopool"].Spawn(skilltype[i, j].ToString()).gameObject;
        candyChildSprite.transform.parent = mycandy[i, j].transform;
        candyChildSprite.transform.localScale = new Vector3(113.6f, 113.6f, 113.6f);
        candyChildSprite.transform.localPosition = new Vector3(0, 0, 1f);
        candyChildSprite.name = skilltype[i, j].ToString();
    }
    /// <summary>
    /// 创建冰冻
    /// </summary>
    /// <param name="i"></param>
    /// <param name="j"></param>
    void creatIce(int i, int j)
    {
        GameObject candyChildSprite = PoolManager.Pools["sanxiaopool"].Spawn(skilltype[i, j].ToString()).gameObject;
        candyChildSprite.transform.parent = mycandy[i, j].transform;
        candyChildSprite.transform.localScale = new Vector3(120.8f, 120.8f, 120.8f);
        candyChildSprite.transform.localPosition = new Vector3(-2.5f, 0, 1f);
        candyChildSprite.name = skilltype[i, j].ToString();
    }
    /// <summary>
    /// 将武器盒加入到武器盒上
    /// </summary>
    /// <param name="px2"></param>
    /// <param name="py2"></param>
    void creatCandySkill(int px2, int py2)
    {

        // Attaches the visual for the cell's current skill. It is called after a piece is
        // respawned in a swap or fall and when a pending skill activates.
        if (skilltype[px2, py2] != CandySkill.none)
        {
            switch (skilltype[px2, py2])
            {
                case CandySkill.ice:
                    creatIce(px2, py2);
                    break;
                case CandySkill.fog:
                    creatFog(px2, py2);
                    break;
                case CandySkill.du:
                    creatDu(px2, py2);
                    break;
                case CandySkill.fire:
                    creatFire(px2, py2);
                    break;
            }
        }
    }
    /// <summary>
    /// 英雄损伤的数字
    /// </summary>
    /// <param name="shanghai"></param>
    public void heropiaozi(int shanghai)
    {
        // Shows the floating damage number over the hero. PiaoziAni receives the value to show.
        heropiaozishanghai.gameObject.SetActive(true);
        heropiaozishanghai.GetComponent<PiaoziAni>().targetValue = shanghai;
    }
    /// <summary>
    /// 怪兽损伤的数字
    /// </summary>
    /// <param name="shanghai"></param>
    public void monsterPiaozi(int shanghai)
    {
        monsterpiaozishanghai.gameObject.SetActive(true);
        monsterpiaozishanghai.GetComponent<PiaoziAni>().targetValue = shanghai;
    }
    /// <summary>
    /// 怪物开始掉落宝箱
    /// </summary>
    /// <param name="num"></param>
    public void MonsterDropBaoxiang(int num)
    {
        // In guide mode it first sets the guide flag through DataManager. Each chest arcs from the
        // monster to the hero, with a higher arc per index: at scale 1 the top is 1.5 units above
        // the hero for the first chest and 2.0 for the second.
        if (guideXiaochu)
        {
            DataManager.setStartGuide(true);
        }
        GameObject[] baoxiangarray = new GameObject[num];
        float scale = 1136f * Screen.width / Screen.height / 640f;
        for (int i = 0; i < num; i++)
        {
            baoxiangarray[i]=PoolManager.Pools["tuoweiPool"].Spawn("dropbaoxiang").gameObject;
            baoxiangarray[i].transform.position = gamectrl.MonNowPos();
            Vector3 targetdian = gamectrl.HeroPos();
            Vector3[] path = new Vector3[3];
            path[0] = baoxiangarray[i].transform.position;
            path[1] = new Vector3((baoxiangarray[i].transform.position.x + targetdian.x) / 2, targetdian.y + (1 + 0.5f * (i + 1)) * scale, 0);
            path[2] = targetdian;
            // When the path ends, comepleteMove receives the chest object.
            iTween.MoveTo(baoxiangarray[i], iTween.Hash("path", path, "time", 0.6f, "easetype", "linear", "oncomplete", "comepleteMove", "oncompletetarget", this.gameObject, "oncompleteparams", baoxiangarray[i]));
        }
    }
    /// <summary>
    /// 英雄开始掉落宝箱
    /// </summary>
    /// <param name="num"></param>
    public void heroDropBaoxiang(int num)
    {
        // Scatters up to five chests around the hero, each at a preset spot and tilt, with an arc
        // topping 2 * scale above the spot. The chests are kept in baoxiang for pickUpBaoxiang.
        // Zero chests returns early.
        if (num == 0)
        {
            return;
        }
        float scale = 1136f * Screen.width / Screen.height / 640f;
        baoxiang = new GameObject[num];
        Vector3[] pathArray = new Vector3[num];
        Vector3[] angleRoate = new Vector3[num];
        pathArray[0]= gamectrl.HeroPos()+new Vector3(-0.5f, -1.1f, 0)*scale;
        angleRoate[0] = new Vector3(0, 0, 9);
        if (num >= 2)
        {
            pathArray[1]= gamectrl.HeroPos()+new Vector3(0.2f, -1.05f * scale, 0);
            angleRoate[1] = new Vector3(0, 0, 7);
        }
        if (num >= 3)
        {
            pathArray[2] = gamectrl.HeroPos()+new Vector3(-1.2f, -1.25f, 0)*scale;
            angleRoate[2] = new Vector3(0, 0, 11);
        }
        if (num >= 4)
        {
            pathArray[3] = gamectrl.HeroPos()+new Vector3(0.9f, -1f, 0)*scale;
            angleRoate[3] = new Vector3(0, 0, 5);
        }
        if (num >= 5)
        {
            pathArray[4] = gamectrl.HeroPos()+new Vector3(1.6f,-0.95f, 0)*scale;
            angleRoate[4] = new Vector3(0, 0, 0);
        }
        for (int i = 0; i < num; i++)
        {
            baoxiang[i]=PoolManager.Pools["tuoweiPool"].Spawn("dropbaoxiang").gameObject;
            baoxiang[i].transform.position = gamectrl.HeroPos();
            Vector3[] path = new Vector3[3];
            path[0] = baoxiang[i].transform.position;
            path[1] = new Vector3((baoxiang[i].transform.position.x + pathArray[i].x) / 2, pathArray[i].y + 2*scale, 0);
            path[2] = pathArray[i];
            iTween.RotateTo(baoxiang[i], iTween.Hash("rotation", angleRoate[i], "time", 0.4f, "easetype", "linear"));
            iTween.MoveTo(baoxiang[i], iTween.Hash("path", path, "time", 0.4f, "easetype", "linear"));
        }
    }
    /// <summary>
    /// 完成动画结束　创建增加宝箱
    /// </summary>
    /// <param name="baoxiang"></param>
    void comepleteMove(GameObject baoxiang)
    {
        // Returns the chest to its pool and spawns the chest buff at the same target that
        // creatTuoWeiEffect uses, scaled with the screen aspect.
        PoolManager.Pools["tuoweiPool"].Despawn(baoxiang.transform);
        GameObject buff = PoolManager.Pools["tuoweiPool"].Spawn("AddBaoxiangBuff").gameObject;
        Vector3 buffpos = uicamera.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, 1));
        float scale = 1136f * Screen.width / Screen.height / 640f;
        Vector3 targetPos = new Vector3(buffpos.x + (buffButtom.position.x + 0.05f * scale) / 5, buffpos.y + (buffButtom.position.y + 1.1f * scale) / 5, 0);
        buff.transform.position = targetPos;
        buff.transform.localScale = new Vector3(92, 92, 92) * scale;
        buff.transform.rotation = new Quaternion(0, 0, 0.027999999f, 1);
    }

    /// <summary>
    /// 拾取宝箱
    /// </summary>
    /// <returns></returns>
    public IEnumerator pickUpBaoxiang()
    {
        // Waits 0.6 s, then flies every chest from heroDropBaoxiang back to the hero and despawns
        // each one on arrival through completePickUp.
        if (baoxiang != null)
        {
            yield return new WaitForSeconds(0.6f);
            Vector3 targetPos = gamectrl.HeroPos();
            float targetScale = 1136f * Screen.width / Screen.height / 640f;
            for (int i = 0; i < baoxiang.Length; i++)
            {
                Vector3[] path = new Vector3[3];
                path[0] = baoxiang[i].transform.position;
                path[1] = new Vector3((baoxiang[i].transform.position.x + targetPos.x) / 2, targetPos.y + 0.5f * targetScale, 0);
                path[2] = targetPos;
                iTween.MoveTo(baoxiang[i], iTween.Hash("path", path, "time", 0.4f, "easetype", "linear", "oncomplete", "completePickUp", "oncompletetarget", this.gameObject,"oncompleteparams",baoxiang[i]));
            }
        }
    }

    private void completePickUp(GameObject baoxiang)
    {
        PoolManager.Pools["tuoweiPool"].Despawn(baoxiang.transform);
    }

    /// <summary>
    /// 开始产生新的武器盒置于屏幕顶部
    /// </summary>
    void creatFallingCandy()
    {
        // For each column, counts the holes in the visible rows and stacks one new piece per hole
        // starting at row maxrow. For example, two holes put new pieces at rows maxrow and maxrow
        // + 1, and MoveOne then drops them into the gaps.
        int count = 0;
        for (int i = 0; i < maxcolumn; i++)
        {
            for (int j = 0; j < maxrow; j++)
            {
                if (candyKind[i, j] == -1)
                {
                    count++;
                    int kind;
                    int random = 100;
                    // Rolls 1 to 99. Unlike the starting board, the first three bands produce
                    // kinds 4, 5 and 6 here and the last three produce plain kinds 1, 2 and 3.
                    // count goes back to 0 for each column.
                    int rand = UnityEngine.Random.Range(1, random);
                    if (rand <= random * gongjidazhaoPro)
                    {
                        kind = 4;
                    }
                    else if (rand > random * gongjidazhaoPro && rand <= random * fangyudazhaoPro + random * gongjidazhaoPro)
                    {
                        kind = 5;
                    }
                    else if (rand > random * gongjidazhaoPro + random * fangyudazhaoPro && rand <= random * gongjidazhaoPro + random * fangyudazhaoPro + random * jinbidazhaoPro)
                    {
                        kind = 6;
                    }
                    else if (rand > random * gongjidazhaoPro + random * fangyudazhaoPro + random * jinbidazhaoPro && rand <= random * gongjidazhaoPro + random * fangyudazhaoPro + random * jinbidazhaoPro + random * gongjiPro)
                    {
                        kind = 1;
                    }
                    else if (rand > random * gongjidazhaoPro + random * fangyudazhaoPro + random * jinbidazhaoPro + random * gongjiPro && rand <= random * gongjidazhaoPro + random * fangyudazhaoPro + random * jinbidazhaoPro + random * gongjiPro + random * fangyuPro)
                    {
                        kind = 2;
                    }
                    else
                    {
                        kind = 3;
                    }
                    candyKind[i, maxrow + count - 1] = kind;
                    mycandy[i, maxrow + count - 1] = PoolManager.Pools["sanxiaopool"].Spawn(candyPre[kind - 1].name).gameObject;
                    mycandy[i, maxrow + count - 1].GetComponent<Candy>().show(i, maxrow + count - 1, kind, slotWidth, slotHeight, gamectrl.GetHeroDefPer(), gamectrl.GetHeroHealthPer());
                    mycandy[i, maxrow + count - 1].transform.position = arrayToLocation(i, maxrow + count - 1);
                }
            }
            count = 0;
        }
    }

    /// <summary>
    /// 引导模式下创建新的武器盒
    /// </summary>
    void GuideCreatFallingCandy()
    {
        // Same stacking as creatFallingCandy, but each kind is taken from the front of
        // GuideFallingKing. The queue needs an entry for every refilled cell in the guide.
        int count = 0;
        for (int i = 0; i < maxcolumn; i++)
        {
            for (int j = 0; j < maxrow; j++)
            {
                if (candyKind[i, j] == -1)
                {
                    count++;
                    int kind = (int)GuideFallingKing[0];
                    candyKind[i, maxrow + count - 1] = kind;
                    GuideFallingKing.RemoveAt(0);
                    mycandy[i, maxrow + count - 1] = PoolManager.Pools["sanxiaopool"].Spawn(candyPre[kind - 1].name).gameObject;
                    mycandy[i, maxrow + count - 1].GetComponent<Candy>().show(i, maxrow + count - 1, kind, slotWidth, slotHeight, gamectrl.GetHeroDefPer(), gamectrl.GetHeroHealthPer());
                    mycandy[i, maxrow + count - 1].transform.position = arrayToLocation(i, maxrow + count - 1);
                }
            }
            count = 0;
        }
    }

    /// <summary>
    /// 初始化引导下落武器盒顺序
    /// </summary>
    void initialGuideFallingCandy()
    {
        // Fixed refill order for guide mode. Entries are taken in the order the refill loop visits
        // holes, column by column from the bottom.
        GuideFallingKing = new ArrayList();
        GuideFallingKing.Add(2);
        GuideFallingKing.Add(1);
        GuideFallingKing.Add(1);
        GuideFallingKing.Add(1);
        GuideFallingKing.Add(2);
        GuideFallingKing.Add(1);

        GuideFallingKing.Add(2);
        GuideFallingKing.Add(1);

        GuideFallingKing.Add(2);
        GuideFallingKing.Add(2);

        GuideFallingKing.Add(3);

        GuideFallingKing.Add(3);
        GuideFallingKing.Add(5);

        GuideFallingKing.Add(5);
        GuideFallingKing.Add(4);

        GuideFallingKing.Add(4);
        GuideFallingKing.Add(5);
        GuideFallingKing.Add(4);


        GuideFallingKing.Add(4);
        GuideFallingKing.Add(1);
        GuideFallingKing.Add(4);
        GuideFallingKing.Add(6);
        GuideFallingKing.Add(2);

        GuideFallingKing.Add(2);
        GuideFallingKing.Add(4);

        GuideFallingKing.Add(3);

        GuideFallingKing.Add(5);
        GuideFallingKing.Add(5);

        GuideFallingKing.Add(6);
        GuideFallingKing.Add(1);
        GuideFallingKing.Add(1);

        GuideFallingKing.Add(2);
        GuideFallingKing.Add(3);
        GuideFallingKing.Add(6);
        GuideFallingKing.Add(3);
        GuideFallingKing.Add(3);

        GuideFallingKing.Add(6);
        GuideFallingKing.Add(2);
        GuideFallingKing.Add(6);

        GuideFallingKing.Add(1);
        GuideFallingKing.Add(1);
        GuideFallingKing.Add(2);
        GuideFallingKing.Add(2);
        GuideFallingKing.Add(1);

        GuideFallingKing.Add(1);

        GuideFallingKing.Add(4);

        GuideFallingKing.Add(3);

        GuideFallingKing.Add(1);
        GuideFallingKing.Add(2);

        GuideFallingKing.Add(3);

        GuideFallingKing.Add(1);

        GuideFallingKing.Add(2);
        GuideFallingKing.Add(2);

        GuideFallingKing.Add(3);

        GuideFallingKing.Add(1);

        GuideFallingKing.Add(5);

        GuideFallingKing.Add(1);
    }

    /// <summary>
    /// 初始化引导消除顺序
    /// </summary>
    void initialGuideXiaochuCandy()
    {
        // Scripted guide moves taken in order by GuideClear. Each entry is the cell to press and
        // the direction of the neighbour to swap with, using the same direction numbers as
        // acceptXiaochu.
        GuideXiaochuCandy = new ArrayList();
        GuideXiaochuCandy.Add(new Vector3(0, 5, 4));//0
        GuideXiaochuCandy.Add(new Vector3(5, 5, 3));//1
        GuideXiaochuCandy.Add(new Vector3(3, 5, 3));//2
        GuideXiaochuCandy.Add(new Vector3(1, 4, 1));//3
        GuideXiaochuCandy.Add(new Vector3(0, 4, 1));//4
        GuideXiaochuCandy.Add(new Vector3(2, 3, 1));//5
        GuideXiaochuCandy.Add(new Vector3(5, 2, 3));//6
        GuideXiaochuCandy.Add(new Vector3(2, 4, 1));//7
        GuideXiaochuCandy.Add(new Vector3(5, 4, 4));//8
        GuideXiaochuCandy.Add(new Vector3(1, 4, 1));//9
        GuideXiaochuCandy.Add(new Vector3(1, 4, 1));//10
        GuideXiaochuCandy.Add(new Vector3(3, 5, 3));/*11*/
    }
}
