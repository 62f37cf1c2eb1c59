/*
 * Gives the stake the slime's colouring through the inherited Change.
 */
using UnityEngine;

/**
 * 脚本作用：按关卡数据改变木桩的颜色（与史莱姆同样的颜色）
 */
public class ChangeWood : ChangeSlime {

	public void ChangeWoodColor(string color) {
		Change(color);
	}
}
