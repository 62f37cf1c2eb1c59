// The GuideZhandou scene (the battle tutorial): the Level scene with the tutorial board (guideXiaochu), and GuideManager's
// 20 steps over it: the guide sprite with its bubble (the info steps' confirm), the pointers, the frames and one mask per
// step. A mask covers the screen at depth 1000, above the gems and below the two the step raises (+1500), so only those
// can be dragged, and a drag passes over the mask, not over their neighbours.
using System;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    static void GuideZhandou()
    {
        Level();
        GameCtrl ctrl = Camera.main.GetComponent<GameCtrl>();
        SanXiaoController board = ctrl.sanxiaocontroller;
        board.guideXiaochu = true;
        GameObject guide = Build.Node("Guide", board.transform.parent.gameObject);
        Func<string, GameObject> part = name => Build.Pic(name, guide, "guide/" + name).Inactive();
        Func<string, GameObject> frame = name => { GameObject f = part(name); f.With<GuideFrameFade>(); return f; };

        // The victory panel's way back to MainS (SucessPanel's BtnBack) is the last step's confirm: a sprite on the button.
        Transform back = ctrl.sucessPanel.GetComponentsInChildren<UIButton>(true).First(b => b.name == "BtnBack").transform;
        GameObject confirm = Build.Pic("GuideConfirm", back.gameObject, "guide/confirm");
        UILabel backLabel = back.GetComponentsInChildren<UILabel>(true).First();

        GameObject sprite = Build.GuideSprite(guide, 0, -620).Inactive();
        GameObject qipao = Build.Node("Qipao", sprite, 0, 1.6f).Inactive();
        qipao.transform.localScale = Vector3.one / 113.6f;
        qipao.With<BoxCollider>(c => c.size = new Vector3(420, 160, 1));
        qipao.With<UIWidget>(w => w.depth = 1001); // the bubble shows over the step's mask
        UIButton qipaoConfirm = qipao.With<UIButton>();

        GameObject rage = ctrl.fireNuqi.transform.parent.gameObject, potion = ctrl.HasAngerNum.transform.parent.gameObject;
        guide.With<GuideManager>(g =>
        {
            g.pointUp = part("PointUp"); g.pointDown = part("PointDown"); g.pointLeft = part("PointLeft"); g.pointRight = part("PointRight");
            g.sanxiaoFrame = frame("SanxiaoFrame"); g.sixiaoFrame = frame("SixiaoFrame"); g.wuxiaoFrame = frame("WuxiaoFrame");
            g.singleFrame = frame("SingleFrame"); g.zhuangtaiFrame = frame("ZhuangtaiFrame"); g.nuqiFram = frame("NuqiFrame");
            g.addNuqiFram = frame("AddNuqiFrame"); g.successFram = frame("SuccessFrame");
            g.mengbanArray = Enumerable.Range(1, 20).Select(i =>
            {
                GameObject m = part("Mengban" + i);
                m.GetComponent<UISprite>().depth = 1000;
                m.With<BoxCollider>(c => c.size = new Vector3(2272, 2272, 1));
                m.With<MengbanAdapter>();
                return m;
            }).ToArray();
            g.guideSprite = sprite;
            g.qipao = qipao;
            g.spriteLabel = Build.Label("GuideLabel", qipao);
            g.qipaoConfirm = qipaoConfirm;
            g.angerButtom = rage.GetComponent<UIButton>();
            g.angerLabel = ctrl.angerLab;
            g.addAngerButton = potion;
            g.successConfirm = confirm;
            g.successButtomLabel = backLabel.gameObject;
            g.defBar = ctrl.defLab.transform.parent.gameObject;
            g.xueBar = GameObject.FindGameObjectWithTag("HeroHealth");
            g.cdbar = GameObject.FindGameObjectWithTag("MonCD");
            g.monsterXuebar = GameObject.FindGameObjectWithTag("MonHealth");
            g.sanxiaoController = board;
            g.origionPoint = board.origionPoint;
        });
        board.guideManager = guide.GetComponent<GuideManager>();
    }
}
