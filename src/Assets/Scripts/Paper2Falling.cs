/*
 * Animates a second sprite whose fall is started by Paper1Falling enabling its renderer. It then
 * moves to near the camera's bottom edge while flattening to zero height. When the parent BoardTop
 * sets startRollUp, it returns to its Start position and scale and hides itself. Each phase lasts
 * 15% of compleFallingTime, and the two bool fields keep each phase to one start.
 */
using UnityEngine;

public class Paper2Falling : MonoBehaviour {

    GameObject boardTop;            //卷轴2的父
    bool startFalling;              //开启回卷

    Vector3 startPosition;         
    Vector3 startScale;            
    bool startRollUp;

	// Use this for initialization
	void Start () {
        startPosition = transform.position;
        startScale = transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {

        //此处的开关已经在boardparent的脚本中设置好
        if (GetComponent<SpriteRenderer>().enabled == true && startFalling == false)
        {
            startFalling = true;
            boardTop = transform.parent.gameObject;

            // x is kept, and y becomes -orthographicSize + 0.05 in world space.
            Vector3 movePosition = new Vector3(transform.position.x, -Camera.main.orthographicSize + 0.05f, 0);

            iTween.MoveTo(gameObject, iTween.Hash("position", movePosition, "time", boardTop.GetComponent<BoardTop>().compleFallingTime * 0.15f, "easetype", "Linear"));
            // Scaling y to 0 flattens the sprite as it falls; z is set to 0 as well.
            iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(transform.localScale.x, 0, 0), "time", boardTop.GetComponent<BoardTop>().compleFallingTime * 0.15f, "easetype", "Linear"));
        }

        if (transform.parent.GetComponent<BoardTop>().startRollUp && startRollUp == false)
        {
            //开启回卷
             startRollUp = true;

            // boardTop is assigned only in the fall branch, so this branch needs the fall to have
            // started first.
            iTween.MoveTo(gameObject, iTween.Hash("position", startPosition, "time", boardTop.GetComponent<BoardTop>().compleFallingTime * 0.15f, "easetype", "Linear", "oncomplete", "completeRollUp", "oncompletetarget", gameObject));
            iTween.ScaleTo(gameObject, iTween.Hash("scale", startScale, "time", boardTop.GetComponent<BoardTop>().compleFallingTime * 0.15f, "easetype", "Linear"));
        }
	}

    void completeRollUp()
    {
        GetComponent<SpriteRenderer>().enabled = false;
    }
}
