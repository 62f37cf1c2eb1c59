using UnityEngine;

/**
 * 脚本作用：按关卡数据改变木桩的颜色
 */
public class ChangeWood : MonoBehaviour {

	public void ChangeWoodColor(string color) {
		Color c = Color.white;
		if (color == "Green") {
			c = new Color(0.4f, 1f, 0.4f);
		} else if (color == "Yellow") {
			c = new Color(1f, 0.9f, 0.3f);
		} else if (color == "Blue") {
			c = new Color(0.4f, 0.6f, 1f);
		} else if (color == "Red") {
			c = new Color(1f, 0.3f, 0.3f);
		}
		foreach (SpriteRenderer sr in GetComponentsInChildren<SpriteRenderer>()) {
			sr.color = c;
		}
	}
}
