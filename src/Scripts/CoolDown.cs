/*
 * Times a monster's attacks: each frame GameCtrl doesn't pause fills hitTime, and on reaching
 * HitCD it resets, counts an attack and queues "monster_hit", or "monster_skill" on every
 * skillCDTimes-th one, while the cooldown slider shows the fraction.
 */
using UnityEngine;

/**
 * 脚本作用：怪物攻击冷却，冷却满了把攻击（或技能）加入动作列表
 */
public class CoolDown : MonoBehaviour {

	[HideInInspector]public float HitCD;// 攻击间隔（秒）
	[HideInInspector]public int SkillType;// 技能类型，0 没有技能
	[HideInInspector]public int skillCDTimes;// 每几次攻击放一次技能
	[HideInInspector]public float hitTime;// 已冷却的时间
	[HideInInspector]public UIProgressBar cdSlider;// 冷却条（tag MonCD）
	[HideInInspector]public bool ChangeIcon;// 下次攻击结束时显示技能吟唱图标

	private GameCtrl gameCtrl;
	private int hitCount;// 已发出的攻击次数

	void Awake () {
		gameCtrl = Camera.main.GetComponent<GameCtrl>();
		cdSlider = GameObject.FindGameObjectWithTag("MonCD").GetComponent<UISlider>();
	}

	void Update () {
		if (gameCtrl.stop || gameCtrl.MonsterStopHit) {// 出场前、怪物死后（stop），暂停、怒气技能、英雄死亡（MonsterStopHit）时不计时
			return;
		}
		hitTime += Time.deltaTime;
		if (hitTime >= HitCD) {
			hitTime = 0;
			hitCount++;
			// With skillCDTimes 3, attacks 1 and 2 are hits, the second also setting ChangeIcon,
			// and attack 3 is the skill.
			if (SkillType != 0 && skillCDTimes > 0 && hitCount % skillCDTimes == 0) {
				gameCtrl.AddAct("monster_skill");
			} else {
				if (SkillType != 0 && skillCDTimes > 0 && (hitCount + 1) % skillCDTimes == 0) {
					ChangeIcon = true;// 这次攻击之后就是技能
				}
				gameCtrl.AddAct("monster_hit");
			}
		}
		cdSlider.value = hitTime / HitCD;
	}
}
