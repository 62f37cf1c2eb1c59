/*
 * Moves this piece one hop from points[currentPoint] to the next point once the grandparent
 * BoardTop has run for compleFallingTime, then tells BoardTop to start rolling up. Update starts
 * chessJump every frame, and the coroutine does nothing until that time is reached.
 */
using UnityEngine;
using System.Collections;

public class ChessJump : MonoBehaviour {

	GameObject boardtop;
	
	public Transform[] points;
	int currentPoint;
	bool startJump;
	
	// Use this for initialization
	void Start () {
		boardtop = transform.parent.transform.parent.gameObject;
		currentPoint = 0;

		// Start indexes points 0 to 2, so the array needs at least three entries.
		points[0].GetComponent<SpriteRenderer>().enabled = false;
		points[1].GetComponent<SpriteRenderer>().enabled = false;
		points[2].GetComponent<SpriteRenderer>().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		StartCoroutine(chessJump ());
	}
	
	void completeJump()
	{
		currentPoint ++;

		transform.parent.transform.parent.GetComponent<BoardTop>().startRollUp = true;
	}
	
	IEnumerator chessJump()
	{
		// startJump is set before the first yield, so coroutines started on later frames end at
		// once and the hop runs once.
		if(boardtop.GetComponent<BoardTop>().currentTime - boardtop.GetComponent<BoardTop>().startTime >= boardtop.GetComponent<BoardTop>().compleFallingTime && !startJump)
		{
			startJump = true;
			
			float distanceY = Mathf.Abs(points[currentPoint+1].position.y - transform.position.y);
			float distanceX = points[currentPoint+1].position.x - transform.position.x;
			
			Vector3[] path = new Vector3[5];
			path[0] = transform.position;
			// For a target above the start, the mid points sit 1.2, 1.8 and 2 gaps above the
			// start, so the arc peaks above the target: start y 0 and target y 1 give 0, 1.2, 1.8,
			// 2, 1.
			if(points[currentPoint+1].position.y >= transform.position.y)
			{
				//第一个
				path[1] = new Vector3(transform.position.x + distanceX/4,transform.position.y + 1.2f * distanceY,0);
				path[2] = new Vector3(transform.position.x + distanceX/2,transform.position.y + 1.8f * distanceY,0);
				path[3] = new Vector3(transform.position.x + 3*distanceX/4,transform.position.y + 2 * distanceY,0);
			}
			else
			{
				//第二个
				path[1] = new Vector3(transform.position.x + distanceX/4,transform.position.y + 1 * distanceY,0);
				// For a target below the start, a small hop then a drop: start 0 and target -1
				// give 0, 1, 0.8, 0.2, -1.
				path[2] = new Vector3(transform.position.x + distanceX/2,transform.position.y + 0.8f * distanceY,0);
				path[3] = new Vector3(transform.position.x + 3*distanceX/4,transform.position.y + 0.2f * distanceY,0);
			}

			path[4] = points[currentPoint+1].position;
			iTween.MoveTo(gameObject,iTween.Hash("path",path,"time",0.3f,"easetype","Linear"));
			iTween.ScaleTo(points[currentPoint+1].gameObject,iTween.Hash("scale",new Vector3(1,1,0),"time",0.3f,"easetype","Linear"));

			
			iTween.ScaleTo(points[currentPoint].gameObject,iTween.Hash("scale",new Vector3(0.7f,0.7f,0),"time",0.3f,"easetype","Linear"));
			
			points[currentPoint].transform.GetChild(0).gameObject.SetActive(true);
			points[currentPoint+1].transform.GetChild(0).gameObject.SetActive(false);
		
			// The wait covers the 0.3 s move, then comes a short shake and a 0.8 s pause, so
			// completeJump runs about 1.1 s after the hop starts.
			yield return new WaitForSeconds(0.3f);
			
			iTween.ShakeRotation(gameObject,iTween.Hash("amount",new Vector3(0,0,2),"time",0.2f));
			yield return new WaitForSeconds(0.8f);
			
			completeJump ();
		
	
		}

	}
	
}
