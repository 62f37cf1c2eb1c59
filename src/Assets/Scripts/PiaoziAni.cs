/*
 * Pops a ":"-prefixed number on a UILabel. It grows to x fanxiang and y 1 in 0.3 s, then bianxiao
 * waits 0.15 s and shrinks it to zero in 0.3 s, and Despear deactivates it. Update plays the
 * effect once per activation, using the current targetValue.
 */
using UnityEngine;
using System.Collections;

public class PiaoziAni : MonoBehaviour {
    
    bool first;                     //第一次播放动画
    [HideInInspector]
    public int targetValue;

    public float dushuTime;         //读数时间

    public int fanxiang;            //动画方向

	// Use this for initialization
	void Start () {
	}
	
    	void Update () {
        if (first == false)
        {
            startPiaozi(targetValue);
            first = true;
        }
	}

    void onValueComplete()
    {
    }

    public void startPiaozi(int targetVale)
    {
        gameObject.GetComponent<UILabel>().text = ":" + targetVale.ToString();

        // fanxiang sets the sign of x: -1 mirrors the label.
        iTween.ScaleTo(gameObject, iTween.Hash("time", 0.3f, "x", fanxiang * 1f, "y", 1f, "oncompletetarget", gameObject, "oncomplete", "bianxiao", "easetype", "Linear"));


    }

    IEnumerator bianxiao()
    {
        yield return new WaitForSeconds(0.15f);

        iTween.ScaleTo(gameObject, iTween.Hash("time", 0.3f, "x", 0f, "y", 0f, "easetype", "Linear", "oncompletetarget", gameObject, "oncomplete", "Despear"));
    }

    void Despear()
    {
        // Clearing first lets Update replay the effect the next time the object is activated.
        first = false;
        gameObject.SetActive(false);
    }
}
