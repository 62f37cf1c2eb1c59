/*
 * Runs a step-by-step on-screen guide: a sprite flies to each target button, a frame is placed and
 * scaled over it, and a bubble label shows that step's text. Start reads the DataManager flags and
 * picks one of three paths: a one-step first guide, an eleven-step second guide (cut to seven when
 * DataManager.ChestNum is 0), or destroying this object. The buttons, texts, sprite offsets and
 * frame scales are kept in lists that are popped together from the front, so element 0 is the
 * current step. Each iTween move ends by calling showFrameAndeMengban. A click on a registered
 * button runs buttonListener, which calls hideFrameAndMengban to drop element 0 and start the next
 * move.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MianScenceGuideManager : MonoBehaviour {
    public GameObject loginPanel;
    /// <summary>
    /// Targets for the first guide. startGuide pairs each one by index with firstGuideIfm, which
    /// holds a single text, so this array can hold at most one entry.
    /// </summary>
    public GameObject[] firstButton;            //没有抽过关卡一
    /// <summary>
    /// Targets for the second guide, in step order. When there are no chests, Start keeps only
    /// entries 4 to 10, so the array needs at least eleven entries in that case.
    /// </summary>
    public GameObject[] secondButton;           //没有抽过关卡二
    public UISprite remindFrame;                //提示框
    public GameObject guideSprite;              //指导精灵
    public GameObject qipao;                    //气泡

    public GameObject qipaoLabel;              //显示文字的label

    /// <summary>
    /// Queue of the remaining targets. Element 0 is the current step, and Count decides the
    /// sprite's facing and an extra delay.
    /// </summary>
    private ArrayList guideButtonList;          //按钮列表
    /// <summary>
    /// Saved before any shrink, so the bubble can grow back to this size after SpriteMoveTo scales
    /// it to zero.
    /// </summary>
    private Vector3 qipaoOrigionScale;          //气泡初始大小

    ArrayList firstGuideIfm;                        //没法抽过的指导文字
    ArrayList secondGuideIfm;                       //抽过指导文字

    /// <summary>
    /// Texts for the steps still ahead, popped in step with guideButtonList.
    /// </summary>
    ArrayList guideIfm;

    Animator anim;

    //每次精灵的偏移量
    ArrayList spriteOffeset;

    //frame缩放倍数
    ArrayList frameScale1;                      //没抽过
    ArrayList frameScale2;                      //抽过
    /// <summary>
    /// Frame scales for the active guide, copied in Start from frameScale1 or frameScale2.
    /// </summary>
    ArrayList frameScale;

    public GameObject[] SpritePart;
    
	// Use this for initialization
	void Start () {
        //计算适配比
        float width = 1136 * Screen.width / Screen.height;
        // The width is computed in integer arithmetic before conversion, so its fraction is
        // dropped. On a 640x1136 screen it is 1136*640/1136 = 640, giving a scale of 1. On a
        // 750x1334 screen it is 852000/1334 = 638, giving 0.997.
        float scale = width / 640;

        frameScale = new ArrayList();

        frameScale1 = new ArrayList();
        frameScale1.Add(new Vector3(3.5f, 2, 0));
        
        anim = guideSprite.GetComponent<Animator>();

        //缩放倍数
        frameScale2 = new ArrayList();
        // The entries multiplied by scale follow the screen ratio. Entries 0 to 3 are the ones
        // dropped when there are no chests.
        frameScale2.Add(new Vector3(1.2f * scale, 1f * scale, 0));
        frameScale2.Add(new Vector3(1.2f, 1f , 0));
        frameScale2.Add(new Vector3(1.2f, 1f, 0));
        frameScale2.Add(new Vector3(1.2f, 1f, 0));
        frameScale2.Add(new Vector3(1.2f * scale, 1f * scale, 0));
        frameScale2.Add(new Vector3(1f * scale, 1.2f * scale, 0));
        frameScale2.Add(new Vector3(0.8f * scale, 1f * scale, 0));
        frameScale2.Add(new Vector3(0.8f * scale, 1f * scale, 0));
        frameScale2.Add(new Vector3(0.8f * scale, 1f * scale, 0));
        frameScale2.Add(new Vector3(0.8f * scale, 1f * scale, 0));
        frameScale2.Add(new Vector3(3.5f, 2, 0));

        secondGuideIfm = new ArrayList();
        firstGuideIfm = new ArrayList();

        // The single text of the first guide.
        firstGuideIfm.Add("开始你的冒险之旅吧");
        // One text per step, eleven in all. Start removes the first four when ChestNum is 0.
        secondGuideIfm.Add("点击宝箱，看看宝箱里能开出什么宝贝吧");
        secondGuideIfm.Add("点这里开启一个宝箱");
        secondGuideIfm.Add("恭喜你，获得了一把骑兵剑，来领取你的宝贝吧");
        secondGuideIfm.Add("你已经拥有了这把武器，去你的装备库中穿上吧");
        secondGuideIfm.Add("这是你的装备库，进来看一看吧");
        secondGuideIfm.Add("来换上你的武器");
        secondGuideIfm.Add("你已经装备好了，来强化你的装备吧");
        secondGuideIfm.Add("点这里强化你的装备");
        secondGuideIfm.Add("恭喜你，你已经学会了强化");
        secondGuideIfm.Add("关闭装备库吧");
        secondGuideIfm.Add("再次开始你的冒险之旅吧");

        //每次的偏移量
        spriteOffeset = new ArrayList();
        // Offsets added to each target's position when the sprite flies there, in the same
        // eleven-step order as the texts.
        spriteOffeset.Add(new Vector3(-0.1f, 0.15f));
        spriteOffeset.Add(new Vector3(-0.2f, -0.1f));
        spriteOffeset.Add(new Vector3(0.0f, 0.0f));
        spriteOffeset.Add(new Vector3(0.0f, 0.0f));
        spriteOffeset.Add(new Vector3(0.2f, 0.0f));
        spriteOffeset.Add(new Vector3(-0.1f, 0.0f));
        spriteOffeset.Add(new Vector3(-0.1f, 0.0f));
        spriteOffeset.Add(new Vector3(0.1f, 0.0f));
        spriteOffeset.Add(new Vector3(-0.1f, 0.0f));
        spriteOffeset.Add(new Vector3(0.2f, -0.1f));
        spriteOffeset.Add(new Vector3(0.0f, 0.0f));

        // The first guide runs only when both flags are clear. A set start flag selects the second
        // guide. The remaining case, complete set and start clear, destroys this object.
        if (DataManager.getCompletGuide() == false && DataManager.getStartGuide() == false)  //没法抽过关卡
        {
            //　加载frame的弹出缩放倍数
            frameScale.Add(frameScale1[0]);

            StartCoroutine(startGuide());
        }
        else if (DataManager.getStartGuide() == true)             //抽过关卡
        {

            //获得宝箱数量
            DataManager.GetChestNum();

            //如果无宝箱，则剔除指导
            if (DataManager.ChestNum == 0)
            {
                //缩放
                frameScale2.RemoveAt(0);
                frameScale2.RemoveAt(0);
                frameScale2.RemoveAt(0);
                frameScale2.RemoveAt(0);

                //指导文字
                secondGuideIfm.RemoveAt(0);
                secondGuideIfm.RemoveAt(0);
                secondGuideIfm.RemoveAt(0);
                secondGuideIfm.RemoveAt(0);

                //偏移
                spriteOffeset.RemoveAt(0);
                spriteOffeset.RemoveAt(0);
                spriteOffeset.RemoveAt(0);
                spriteOffeset.RemoveAt(0);

                //按钮
                GameObject[] allButtons = secondButton;
                // Rebuilt from the old indices 4 to 10, so old step 4 becomes step 0. This matches
                // the texts, offsets and scales left after their four front removals.
                secondButton = new GameObject[7];
                secondButton[0] = allButtons[4];
                secondButton[1] = allButtons[5];
                secondButton[2] = allButtons[6];
                secondButton[3] = allButtons[7];
                secondButton[4] = allButtons[8];
                secondButton[5] = allButtons[9];
                secondButton[6] = allButtons[10];

                
            }

            //加载frame的弹出缩放倍数
            for (int i = 0; i < frameScale2.Count; i++)
            {
                // frameScale ends with 7 or 11 entries, one per button.
                frameScale.Add(frameScale2[i]);
            }

            StartCoroutine(secondGuide());
        }
        else  //不需要显示指导气泡状态
        {
            Destroy(gameObject);
        }
	}

    IEnumerator secondGuide()
    {
        yield return new WaitForSeconds(0.1f);

        guideButtonList = new ArrayList();
        guideIfm = new ArrayList();
        
        for (int i = 0; i < secondButton.Length; i++)
        {
            guideButtonList.Add(secondButton[i]);

            // A button without a UIButton still counts as a step, but no click on it advances the
            // guide.
            if (((GameObject)guideButtonList[i]).GetComponent<UIButton>() != null)                      //如果button上有UIButton，给UIButton上的回调添加响应
            {
                EventDelegate.Add(((GameObject)guideButtonList[i]).GetComponent<UIButton>().onClick, this.buttonListener);
            }

            guideIfm.Add(secondGuideIfm[i].ToString());
        }
     
        qipaoOrigionScale = qipao.transform.localScale;

        if (guideButtonList.Count > 0)
        {
            // The first move uses spriteOffeset[0] alone, while later moves in SpriteMoveTo add a
            // further 0.15 lift. On arrival iTween calls showFrameAndeMengban on this object.
            iTween.MoveTo(guideSprite, iTween.Hash("position", ((GameObject)guideButtonList[0]).transform.position + (Vector3)spriteOffeset[0], "time", 1, "easetype", "Linear", "oncomplete", "showFrameAndeMengban", "oncompletetarget", gameObject));
        }

    }

    //开始  精灵移动
    IEnumerator startGuide()
    {
        yield return new WaitForSeconds(0.1f);
        // Only the first guide activates the frame here.
        remindFrame.gameObject.SetActive(true);
        
        guideIfm = new ArrayList();
        guideButtonList = new ArrayList();

        for (int i = 0; i < firstButton.Length; i++)
        {
            guideButtonList.Add(firstButton[i]);
            guideIfm.Add(firstGuideIfm[i]);
            if (((GameObject)guideButtonList[i]).GetComponent<UIButton>() != null)
            {
                EventDelegate.Add(((GameObject)guideButtonList[i]).GetComponent<UIButton>().onClick, this.buttonListener);
            }
        }

        qipaoOrigionScale = qipao.transform.localScale;

        if (guideButtonList.Count > 0)
        {
            // The single move of the first guide uses a fixed 0.2 lift instead of spriteOffeset.
            iTween.MoveTo(guideSprite, iTween.Hash("position", ((GameObject)guideButtonList[0]).transform.position + new Vector3(0, 0.2f, 0), "time", 1, "easetype", "Linear", "oncomplete", "showFrameAndeMengban", "oncompletetarget", gameObject));
        }
    }

	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Advances one step. It pops element 0 from all four lists and hides the frame. Then it either
    /// flies on to the next target or, when nothing is left, ends the guide and updates the
    /// DataManager flags.
    /// </summary>
    void hideFrameAndMengban() {

            if (guideButtonList.Count > 0)
            {
                guideButtonList.RemoveAt(0);
                guideIfm.RemoveAt(0);
                spriteOffeset.RemoveAt(0);
                frameScale.RemoveAt(0);
            }

            if (guideButtonList.Count == 0)
            {
                guideSprite.SetActive(false);
    
                // The complete flag is set only when the start flag was set, that is, at the end
                // of the second guide. The start flag is cleared in either case.
                if (DataManager.getStartGuide())
                {
                    DataManager.setCompleteGuide(true);
                }

                DataManager.setStartGuide(false);
            }

            // The frame stays active. Its alpha drops to 0.02 and it moves to local x -1000, until
            // showFrameAndeMengban restores alpha 1 and places it again.
            remindFrame.color = new Color(remindFrame.color.r, remindFrame.color.g, remindFrame.color.b, 0.02f);
            remindFrame.transform.localPosition = new Vector3(-1000, 0, 0);

            if (guideButtonList.Count > 0)
            {
                //精灵继续移动
                StartCoroutine(SpriteMoveTo());
            }

	}

    IEnumerator SpriteMoveTo()
    {
        // Six steps left means original step 5 in both cases: 11-6 = 5 in the full list, and
        // 4+(7-6) = 5 in the list that starts at original step 4. That step waits an extra 0.5 s.
        if (guideButtonList.Count == 6 )
        {
            yield return new WaitForSeconds(0.5f);
        }

        yield return new WaitForSeconds(0.1f);

        anim.SetTrigger("fly");

        // The bubble shrinks to zero while the sprite flies for 1 s, and showFrameAndeMengban
        // grows it back on arrival.
        iTween.MoveTo(guideSprite, iTween.Hash("position", ((GameObject)guideButtonList[0]).transform.position + new Vector3(0, 0.15f, 0) + (Vector3)spriteOffeset[0], "time", 1.0f, "easetype", "Linear",
            "oncomplete", "showFrameAndeMengban", "oncompletetarget", gameObject));

        //气泡缩小
        iTween.ScaleTo(qipao, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "easetype", "Linear"));

    }

    void showFrameAndeMengban()
    {
        // Count is the number of remaining steps, including this one. Counts 7, 4 and 2 are
        // original steps 4, 7 and 9 in both lists (for example 11-7 = 4, and 4+7-7 = 4). Those
        // steps face one way; all other steps are mirrored.
        if (guideButtonList.Count == 7 || guideButtonList.Count == 2 || guideButtonList.Count == 4)
        {
            //sprite朝向 
            guideSprite.transform.localScale = new Vector3(113.6f, 113.6f, 113.6f);
            //气泡对话框方向
            qipaoLabel.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            // A negative x scale mirrors the label and the sprite horizontally.
            qipaoLabel.transform.localScale = new Vector3(-1, 1, 1);
            guideSprite.transform.localScale = new Vector3(-113.6f, 113.6f, 113.6f);
        }

        anim.SetTrigger("idle");

        if (!qipao.activeSelf)          //是否被关掉了，如果被关掉，打开
        {
            qipao.SetActive(true);
        }

        qipaoLabel.GetComponent<UILabel>().text = guideIfm[0].ToString();

        remindFrame.color = new Color(remindFrame.color.r, remindFrame.color.g, remindFrame.color.b, 1);

        if (guideButtonList.Count > 0)
        {
            // The frame is placed in world space over the target and sized from frameScale[0].
            remindFrame.transform.position = ((GameObject)guideButtonList[0]).transform.position;
            remindFrame.transform.localScale = (Vector3)frameScale[0];
        }

        //气泡弹出
            iTween.ScaleTo(qipao, iTween.Hash("x", qipaoOrigionScale.x, "y", qipaoOrigionScale.y, "time", 0.3f, "easetype", "Linear"));

    }

    //按下指导button的响应
    void buttonListener()
    {
        // Every registered button runs this handler without checking which one fired, so each
        // click advances exactly one step from element 0.
        GameObject button = guideButtonList[0] as GameObject;
        //==================添加了头像之后，当前指导到Heroton 的时候如果还指导英雄的工资卡，那么就现进行定位到英雄的工资卡（气泡在下一个指导移动时才会隐藏，所以这里没关气泡）
        if (button.name == "HeroToggle" )
        {
            // After HeroToggle, the next entry is treated as a container and replaced by its first
            // child not named 0(Clone). The chosen child needs a UIButton, and the list must hold
            // at least two entries at this point.
            GameObject itemList = guideButtonList[1] as GameObject;
            bool isHaveNew = false;
            for (int i = 0;i < itemList.transform.childCount ; i++ )
            {
                if (itemList.transform.GetChild(i).name != "0(Clone)")
                {
                    isHaveNew = true;                                           //头像列表中有新的英雄
                    guideButtonList[1] = itemList.transform.GetChild(i).gameObject;
                    EventDelegate.Add(((GameObject)guideButtonList[1]).GetComponent<UIButton>().onClick, this.buttonListener);
                    break;
                }
                
            }
            if (!isHaveNew)                                         //没有，按0
            {
                // FindChild gives null when no such child exists, so the container must hold a
                // child named 0(Clone) whenever every child has that name.
                guideButtonList[1] = itemList.transform.FindChild("0(Clone)").gameObject;
                EventDelegate.Add(((GameObject)guideButtonList[1]).GetComponent<UIButton>().onClick, this.buttonListener);
            }
        }
        // The swap is done before advancing, so the next move flies to the chosen child.
        hideFrameAndMengban();
    }
    
}
