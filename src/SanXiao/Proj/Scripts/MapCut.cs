/*
 * Each frame derives percent from the parent BoardTop, clamped to 0..1: elapsed time over
 * compleFallingTime while unrolling, one minus RollUpTime over it while rolling up. For example,
 * 0.5 s into a 2 s fall gives 0.25.
 */
using UnityEngine;

// 卷轴中的地图：percent 为地图露出的比例，随卷轴展开增大，回卷时减小
public class MapCut : MonoBehaviour {

    [HideInInspector]
    public float percent;
    BoardTop boardTop;

    void Start()
    {
        boardTop = transform.parent.GetComponent<BoardTop>();
    }

    void Update()
    {
        if (boardTop.startRollUp)
        {
            percent = Mathf.Clamp01(1 - boardTop.RollUpTime / boardTop.compleFallingTime);
        }
        else
        {
            percent = Mathf.Clamp01((boardTop.currentTime - boardTop.startTime) / boardTop.compleFallingTime);
        }
    }
}
