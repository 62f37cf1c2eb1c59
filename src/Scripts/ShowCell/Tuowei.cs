/*
 * Drives one pooled trail effect from a board match to the hero. show sets its kind, match count,
 * experience flag and landing point, and reads the hero's maximum shield and health from the chess
 * board's controller. MoveTo then flies it along a curved three-point path. On arrival,
 * comepleteMove snaps it to the landing point, spawns a floating value from tuoweiPool whose
 * amount depends on kind and count, and starts the buff and experience effects. Two seconds later,
 * waitForDeswan restores the sprite and trail and returns the object to the pool.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class Tuowei : MonoBehaviour {
	[HideInInspector]
	public int kind;
	private int count;
	private GameObject piaozi;
	private float heroMaxDef;
	private float heroMaxHealth;
	private bool ifExp;
	private Vector3 buffPos;

	// Use this for initialization
	void Start () {
		piaozi=null;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// 拓尾状态初始化方法
	/// </summary>
	/// <param name="kind">Kind.</param>
	/// <param name="count">Count.</param>
	/// <param name="ifexp">If exp.</param>
	/// <param name="buffpos">Buffpos.</param>
	public void show(int kind,int count,bool ifexp,Vector3 buffpos){
		buffPos=buffpos;
		ifExp=ifexp;
		// Looks up the object tagged chessBoard on each call; both maxima are cached so that the
		// add methods can scale by them later.
		heroMaxDef=GameObject.FindGameObjectWithTag("chessBoard").GetComponent<SanXiaoController>().gamectrl.GetHeroMaxDefNum();
		heroMaxHealth=GameObject.FindGameObjectWithTag("chessBoard").GetComponent<SanXiaoController>().gamectrl.GetHeroMaxHealth();
		this.count=count;
		this.kind=kind;
		piaozi=null;
		transform.localScale=new Vector3(1.62f,1.62f,1.62f);
		
	}
	/// <summary>
	/// 拓尾移动方法
	/// </summary>
	/// <param name="targetPos">Target position.</param>
	public void MoveTo(Vector3 targetPos){
		// Random.Range with int arguments excludes the top value, so offset is 10 to 29 and the
		// sideways bend is 0.10 to 0.29 world units.
		float offset=UnityEngine.Random.Range(10,30);
		int[] lateralArray={-1,1};
		int side=lateralArray[UnityEngine.Random.Range(0,2)];
		float moveX=(targetPos-transform.position).x;
		float moveY=(targetPos-transform.position).y;
		Vector3[] path= new Vector3[3];
		path[0]=transform.position;
		Vector3  bound=UICamera.currentCamera.ScreenToWorldPoint(new Vector3(0,0,1));
		
		Vector3  endPoint=UICamera.currentCamera.ScreenToWorldPoint(new Vector3(Screen.width,0,1));
		// The screen's left and right edges come from the UI camera at depth 1; if the bent
		// midpoint would fall on or past either edge, the bend flips to the other side. Example:
		// start x 0, target x 2, side 1 and offset 20 give 1.2, and with the right edge at 1.1 the
		// midpoint becomes 0.8.
		if (transform.position.x+moveX/2+(side*(offset/100))<=bound.x||transform.position.x+moveX/2+(side*(offset/100))>=endPoint.x) {
			
			path[1]=new Vector3(transform.position.x+moveX/2-(side*(offset/100)),transform.position.y+moveY/2);

		}else{
			
			path[1]=new Vector3(transform.position.x+moveX/2+(side*(offset/100)),transform.position.y+moveY/2);

		
		}

		path[2]=targetPos;
		// Passes through the bent midpoint over 0.4 seconds, and comepleteMove runs at the end.
		iTween.MoveTo(gameObject,iTween.Hash("path",path,"time",0.4f,
		                                    "easetype","Linear","oncomplete","comepleteMove","oncompletetarget",gameObject));
	
	}

	void addDefValue(){
		// 加防御 20% 50% 100%
		if (count==3) {
			piaozi.GetComponent<PiaoziAni>().targetValue=(int)(heroMaxDef*0.2f);
		
		}else if (count==4) {
			piaozi.GetComponent<PiaoziAni>().targetValue=(int)(heroMaxDef*0.5f);
			
		}else if (count==5) {
			piaozi.GetComponent<PiaoziAni>().targetValue=(int)(heroMaxDef*1f);
			
		}

	
	}
	void addXue(){
		//加血 10% 30% 50%
		if (count==3) {
			// The cast truncates: max health 95 at 10% gives 9.5, stored as 9.
			piaozi.GetComponent<PiaoziAni>().targetValue=(int)(heroMaxHealth*0.1f);
			
		}else if (count==4) {
			piaozi.GetComponent<PiaoziAni>().targetValue=(int)(heroMaxHealth*0.3f);
			
		}else if (count==5) {
			piaozi.GetComponent<PiaoziAni>().targetValue=(int)(heroMaxHealth*0.5f);
			
		}
	
	}
	void addjinbi(){
		// 金币加 30 60 120
		if (count==3) {
			piaozi.GetComponent<PiaoziAni>().targetValue=30;
		
		}else if (count==4) {
			piaozi.GetComponent<PiaoziAni>().targetValue=60;
			
		}else if (count==5) {
			piaozi.GetComponent<PiaoziAni>().targetValue=120;
			
		}

	
	}
	void addjinzhuan(){
		
		
		//金砖 90 300 900
		if (count==3) {
			piaozi.GetComponent<PiaoziAni>().targetValue=90;
		
		}else if (count==4) {
			piaozi.GetComponent<PiaoziAni>().targetValue=300;
			
		}else if (count==5) {
			piaozi.GetComponent<PiaoziAni>().targetValue=900;
			
		}

	
	}
	void comepleteMove(){
		//to the hero postion
		transform.position=buffPos;
		transform.rotation=new UnityEngine.Quaternion(0,0,0.027999999f,1);
		// The sprite is hidden while the effect plays and re-enabled before despawn, because the
		// pooled instance is reused.
		gameObject.GetComponent<UISprite>().enabled=false;
		transform.FindChild("trail").GetComponent<TrailRenderer>().time=0.2f;

		// Kinds 1 and 4 spawn nothing and leave piaozi null; every other kind not listed,
		// including 6, spawns the gold float with the addjinzhuan amounts.
		switch(kind){
		case 1:
			break;
		case 2:
			piaozi=PoolManager.Pools["tuoweiPool"].Spawn("piaoziDun").gameObject;
			addDefValue();
			transform.FindChild("buff").gameObject.SetActive(true);
			if (DataManager.IsSoundPlay) {
				transform.FindChild("buff").gameObject.audio.Play();	
			}
			break;
		case 3:
			piaozi=PoolManager.Pools["tuoweiPool"].Spawn("piaozigold").gameObject;
			transform.FindChild("buff").gameObject.SetActive(true);
			if (DataManager.IsSoundPlay) {
				transform.FindChild("buff").gameObject.audio.Play();	
			}
			addjinbi();
				break;
		case 4:
			break;
		case 5:
			piaozi=PoolManager.Pools["tuoweiPool"].Spawn("piaozixue").gameObject;
			transform.FindChild("buff").gameObject.SetActive(true);
			if (DataManager.IsSoundPlay) {
				transform.FindChild("buff").gameObject.audio.Play();	
			}
			addXue();
			break;
		default : 
			piaozi=PoolManager.Pools["tuoweiPool"].Spawn("piaozigold").gameObject;
			transform.FindChild("buff").gameObject.SetActive(true);
			if (DataManager.IsSoundPlay) {
				transform.FindChild("buff").gameObject.audio.Play();	
			}
			addjinzhuan();
			break;
	
		}
		// The float follows this object; kinds with no offset below keep the position the pool
		// spawned them at.
		if (piaozi!=null) {
			piaozi.transform.parent=transform;
			switch(kind){
			case 2:
				piaozi.transform.localPosition=new Vector3(-47,22,0);
				break;
			case 3:
				piaozi.transform.localPosition=new Vector3(-17,-28,0);
				break;
			case 5:
				piaozi.transform.localPosition=new Vector3(-12.7f,0f,0);
				break;
			case 6:
				piaozi.transform.localPosition=new Vector3(-17,-28,0);
				break;
			}
			
			
			
		}
		if (ifExp) {
			transform.FindChild("exp").gameObject.SetActive(true);
			transform.FindChild("exp").GetComponent<Animator>().speed=2f;
			
		}
		// Kind 2's buff animation runs at 1.5x and kinds 3, 5 and 6 at 2x; other kinds keep their
		// current speed.
		if (kind==2) {
			transform.FindChild("buff").GetComponent<Animator>().speed=1.5f;
			
		}else if(kind==3||kind==5||kind==6){
			transform.FindChild("buff").GetComponent<Animator>().speed=2f;
		}
		
		StartCoroutine(waitForDeswan());
	}
	 IEnumerator waitForDeswan(){
		// Sprite and trail length are restored before Despawn, so the next spawned instance starts
		// visible with a full trail.
		yield return new WaitForSeconds(2f);		
		gameObject.GetComponent<UISprite>().enabled=true;
		transform.FindChild("trail").GetComponent<TrailRenderer>().time=1f;
		PoolManager.Pools["tuoweiPool"].Despawn(transform);

	}
}
