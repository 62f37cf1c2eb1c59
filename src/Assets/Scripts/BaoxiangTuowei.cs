/*
 * Sends a chest trail in a straight line at constant speed. When it arrives it calls the target's
 * "comepleteMove" method numbered by index and passes back the start point.
 */
using UnityEngine;

public class BaoxiangTuowei : MonoBehaviour {

    /// <summary>
    /// 宝箱拖尾飞到目标位置，完成后调用 target 的 comepleteMove+index，并传回起点
    /// </summary>
    public void MoveTo(int index, float time, Vector3 from, Vector3 to, GameObject target)
    {
        transform.position = from;
        iTween.MoveTo(gameObject, iTween.Hash("position", to, "time", time, "easetype", "Linear",
            "oncomplete", "comepleteMove" + index, "oncompletetarget", target, "oncompleteparams", from));
    }
}
