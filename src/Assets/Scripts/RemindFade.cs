/*
 * Two coroutines change the UILabel's alpha by 0.04 each frame, keeping its colour: fadeIn rises
 * from 0 and fadeOut falls from 1. They must be run with StartCoroutine.
 */
using UnityEngine;
using System.Collections;

public class RemindFade : MonoBehaviour
{
	
		void Start ()
		{
	
		}
		
		
		void Update ()
		{
	
		}
	
		public IEnumerator fadeIn ()
		{
				float alphf = 0;
				// Each fade takes about 25 frames. Float steps may stop just short of exactly 1 or
				// 0.
				while (alphf <= 1) {
						gameObject.GetComponent<UILabel> ().color = new Color (gameObject.GetComponent<UILabel> ().color.r, gameObject.GetComponent<UILabel> ().color.g, gameObject.GetComponent<UILabel> ().color.b, alphf);
						yield return null;
						alphf += 0.04f;
				}
		}
	
		public IEnumerator fadeOut ()
		{
				float alphf = 1f;
				while (alphf >= 0) {
						gameObject.GetComponent<UILabel> ().color = new Color (gameObject.GetComponent<UILabel> ().color.r, gameObject.GetComponent<UILabel> ().color.g, gameObject.GetComponent<UILabel> ().color.b, alphf);
						yield return null;
						alphf -= 0.04f;
				}
		}
}
