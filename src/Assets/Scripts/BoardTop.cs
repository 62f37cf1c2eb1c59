/*
 * Keeps the scroll's clock: the start time is set once in Start, the current time is refreshed
 * each frame, and the roll-up time grows only while startRollUp is set.
 */
using UnityEngine;

// 卷轴的父物体：记录展开和回卷的时间，供 Paper1Falling、Paper2Falling、ChessJump、ChessFadeIn、MapCut 读取
public class BoardTop : MonoBehaviour {

    public float compleFallingTime;     //卷轴展开的总时间
    [HideInInspector]
    public float currentTime;
    [HideInInspector]
    public float startTime;             //开始展开的时间
    [HideInInspector]
    public bool startRollUp;            //棋子跳完后开始回卷
    [HideInInspector]
    public float RollUpTime;            //回卷已用的时间

    void Start()
    {
        startTime = Time.time;
        currentTime = Time.time;
    }

    void Update()
    {
        currentTime = Time.time;
        if (startRollUp)
        {
            RollUpTime += Time.deltaTime;
        }
    }
}
