using UnityEngine;

/// <summary>
/// Shown flag, read and set by ButtomTonggle for panels and the close button.
/// </summary>
public class ButtonSpriteCtr : MonoBehaviour
{
		public bool isShow;
		// Use this for initialization
		void Start ()
		{

		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}
}
