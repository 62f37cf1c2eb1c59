/*
 * Switches the hero between its idle and success states when its 2D collider is pressed, playing a
 * matching clip and animator trigger each time. The clicked flag then blocks further switches
 * until about three seconds of fixed time have passed.
 */
using UnityEngine;

public class MainSceneHeroClick : MonoBehaviour {

	public AudioClip[] heroclip;

	public Camera cam;

	private Vector2 touchPos;
	
	private bool isIdle = true;
	
	private Animator anim;
	
	private float d_time;
	
	private bool clicked;
	
	// Use this for initialization
	void Start () 
	{
		anim = this.GetComponent<Animator>();
		touchPos = new Vector2();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void FixedUpdate() 
	{
		// The mouse position is turned into world space, and only x and y are kept, for the 2D
		// overlap test.
		touchPos.Set(cam.ScreenToWorldPoint(Input.mousePosition).x, cam.ScreenToWorldPoint(Input.mousePosition).y);
		
		//如果魔法师Idle状态的点击，则播放魔法师胜利的音效，同时播放胜利下的动画
		if (Input.GetMouseButton(0) && collider2D.OverlapPoint(touchPos))
		{
			if (isIdle && !clicked)
			{
				isIdle = false;
				audio.PlayOneShot(heroclip[1]);
				anim.SetTrigger("sucess");
				clicked = true;
			}
			//如果魔法师胜利状态的点击，则播放魔法师IDLE的音效，同时播放IDLE下的动画
			else if (!isIdle && !clicked) 
			{
				audio.PlayOneShot(heroclip[0]);
				isIdle = true;
				anim.SetTrigger("idle");
				clicked = true;
			}
		}

		// This cooldown runs every fixed step, so holding the button down does not switch the
		// state again each frame.
		if (clicked) 
		{
			d_time += Time.fixedDeltaTime;

			if (d_time > 3f) 
			{
				clicked = false;
				d_time = 0;
			}
		}
	}
}
