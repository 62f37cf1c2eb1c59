/*
 * Gives the SpriteRenderer a runtime material built from a hidden clip shader, with fixed
 * clip-range and clip-argument vectors, so the sprite is drawn clipped.
 */
using UnityEngine;

public class HideChessBoard : MonoBehaviour {
	Shader shader;
	Material meterial;

	// Use this for initialization
	void Start () {
		this.shader = Shader.Find("Hidden/Unlit/Transparent Colored 1");
		this.meterial = new Material (shader);
		this.meterial.hideFlags = HideFlags.DontSave | HideFlags.NotEditable;
		meterial.SetVector ("_ClipRange0", new Vector4 (0.0f, 1.0f, 1.0f, 1.0f));
		meterial.SetVector ("_ClipArgs0", new Vector4 (79.7f, 72.6f, 0.0f, 1.0f));

		this.GetComponent<SpriteRenderer> ().material = this.meterial;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The material was created in Start, so it is destroyed together with this component.
	/// </summary>
	void OnDestroy () {
		Destroy (meterial);
	}
}
