/*
 * Animates a sprite that sinks below its parent, which carries a BoardTop, and later rises back on
 * cue. Start places it, then moves it down while shrinking its y scale. When the fall completes it
 * enables the sprite tagged paper2 and hides itself. Update watches the parent BoardTop's
 * startRollUp and RollUpTime, then reverses both tweens once and hides the sprite again on
 * completion.
 */
using UnityEngine;

public class Paper1Falling : MonoBehaviour {

    Vector3 startPos;                                               //初始位置
    Vector3 startScale;                                              //初始缩放
    bool startRollUp;

	// Use this for initialization
	void Start () {
        startPos = transform.parent.position + new Vector3(0.07f,0.07f,0);
        startScale = transform.localScale;

       gameObject.transform.position = startPos;

        // The sprite starts 0.07 up and right of the parent and sinks by 1.25 times the parent
        // sprite's height.
        Vector3 movePosition = new Vector3(0, transform.parent.GetComponent<SpriteRenderer>().bounds.size.y * 1.25f, 0);
        // The fall takes 85% of compleFallingTime and Paper2Falling's fall takes the other 15%.
        // For example, 2 s in total gives 1.7 s here and 0.3 s there.
        float moveTime = transform.parent.GetComponent<BoardTop>().compleFallingTime * 0.85f;

       iTween.MoveTo(gameObject, iTween.Hash("position", startPos - movePosition, "time", moveTime, "easetype", "Linear", "oncomplete", "completeFalling", "oncompletetarget", gameObject));
       iTween.ScaleTo(gameObject, iTween.Hash("scale", transform.localScale + new Vector3(0, -0.42f, 0), "time", moveTime, "easetype", "Linear"));
	}
	
	// Update is called once per frame
	void Update () {

        //开始卷／卷轴２消失      当计时大于总计时的0.15时再开启回卷
       if(transform.parent.GetComponent<BoardTop>().startRollUp && transform.parent.GetComponent<BoardTop>().RollUpTime >= transform.parent.GetComponent<BoardTop>().compleFallingTime * 0.15f && !startRollUp)
       {
           // Roll-up begins once RollUpTime reaches 15% of compleFallingTime, the same share
           // Paper2Falling's roll-up lasts. The startRollUp field keeps this to a single start.
           GetComponent<SpriteRenderer>().enabled = true;
           startRollUp = true;
           iTween.MoveTo(gameObject, iTween.Hash("position", startPos, "time", transform.parent.GetComponent<BoardTop>().compleFallingTime * 0.85f, "easetype", "Linear", "oncomplete", "completeRollUp", "oncompletetarget", gameObject));
           iTween.ScaleTo(gameObject, iTween.Hash("scale", startScale, "time", transform.parent.GetComponent<BoardTop>().compleFallingTime * 0.85f, "easetype", "Linear"));
       }
	}

    void completeFalling()
    {
        // Enabling this renderer is the signal Paper2Falling.Update waits for to begin its fall.
        GameObject.FindGameObjectWithTag("paper2").gameObject.GetComponent<SpriteRenderer>().enabled = true;

        GetComponent<SpriteRenderer>().enabled = false;
    }
    void completeRollUp()
    {
        GetComponent<SpriteRenderer>().enabled = false;
    }
}
