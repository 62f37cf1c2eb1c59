/*
 * Reveals the result panel's labels, icons and buttons when showLabel is called, skipping any
 * reference left unset.
 */
using UnityEngine;

public class StartShowLabel : MonoBehaviour {
	public UILabel exp;
	public UILabel expValue;
	public UISprite gold;
	public UILabel goldValue;
	public UISprite baoxiang;
	public UIButton replay;
	public UIButton confirm;
	public GameObject successPanel;
	public UIButton bianqiang;

	public int baoxiangNum;

	/// <summary>
	/// 显示LABEL、状态2阶段UI、button
	/// </summary>
	public void showLabel(){
		if(exp != null){
			exp.transform.gameObject.SetActive(true);		
		}
		if(expValue != null){
			expValue.transform.gameObject.SetActive(true);
		}
		if(gold != null){
			gold.transform.gameObject.SetActive(true);		
		}
		if(goldValue != null){
			goldValue.transform.gameObject.SetActive(true);
		}
		if (baoxiangNum >0) {
			baoxiang.transform.gameObject.SetActive(true);
			// When baoxiangNum is positive, the chest icon appears and the parent of exp moves 105
			// units left; each call shifts it again, so two calls move it 210.
			exp.transform.parent.transform.localPosition=exp.transform.parent.transform.localPosition-new Vector3(105,0,0);
		}
		
		if(confirm != null){
			confirm.transform.gameObject.SetActive(true);
		}
		if(replay != null){
			replay.transform.gameObject.SetActive(true);
		}

		if (bianqiang != null) {
			bianqiang.transform.gameObject.SetActive(true);		
		}
	
	}
}
