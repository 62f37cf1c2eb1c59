/*
 * Moves the spirit between a small and a big pose when its 2D collider is pressed, using named
 * iTween events. The isBig and isSmall flags together form the state. At the start they are false
 * and true. A click while small sets both to true, and ToBigEnd then makes them true and false. A
 * click in that state sets both to true again, and ToSmallEnd makes them false and true.
 */
using UnityEngine;

public class MainSceneSpiritClick : MonoBehaviour {

	public Camera cam;
	private Vector2 touchPos;

	private bool isBig;

	private bool isSmall = true;
	// Use this for initialization
	void Start () 
	{
		touchPos = new Vector2();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	void FixedUpdate() 
	{
		touchPos.Set (cam.ScreenToWorldPoint (Input.mousePosition).x, cam.ScreenToWorldPoint (Input.mousePosition).y);

		if (Input.GetMouseButton (0) && collider2D.OverlapPoint (touchPos)) 
		{
			// While either tween is running both flags are true, so neither branch matches and
			// clicks are ignored.
			if (isBig == false && isSmall == true) 
			{
				isBig = true;
				ChangeBig();
			}
			if (isSmall == false && isBig == true) 
			{
				isSmall = true;
				ChangeSmall();
			}
		}
	}

	private void ChangeBig()
	{
		// Negating x mirrors the sprite for the big pose, and ToSmallEnd negates it back. The
		// two-argument Vector3 sets z to 0.
		gameObject.transform.localScale = new Vector3(-gameObject.transform.localScale.x, gameObject.transform.localScale.y);

		iTweenEvent.GetEvent (gameObject, "MoveTo").Play ();
		iTweenEvent.GetEvent (gameObject, "ScaleBig").Play ();
	}

	private void ChangeSmall()
	{
		iTweenEvent.GetEvent (gameObject, "MoveBack").Play ();
		iTweenEvent.GetEvent (gameObject, "ScaleBack").Play ();
	}

	private void ToBigEnd()
	{
		isSmall = false;
		isBig = true;
	}

	private void ToSmallEnd()
	{
		gameObject.transform.localScale = new Vector3(-gameObject.transform.localScale.x, gameObject.transform.localScale.y);
		isBig = false;
		isSmall = true;
	}
}
