/*
 * Places the object once in world space: 84.375% of the camera's half-width to the left, and above
 * the bottom edge by an amount that grows with the aspect ratio.
 */
using UnityEngine;

public class OrigionAdapter : MonoBehaviour 
{
		void Start ()
		{
			float width = -(Camera.main.orthographicSize * ((float)Screen.width / Screen.height)) * (0.16875f / 0.2f);
			float height = 0.076171875f * ((float)Screen.width / Screen.height) * Camera.main.orthographicSize * 2;
			transform.position = new Vector3(width, -Camera.main.orthographicSize + height, 0);
		}
		
		
		void Update ()
		{
			
		}
}
