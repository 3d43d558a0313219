/*
 * Scrolls one material's _MainTex offset at a fixed rate, skipping frames where the renderer is
 * not visible.
 */
using UnityEngine;

public class simpleScrollUV : MonoBehaviour {

	public float scrollSpeedX = 0.5F;
	public float scrollSpeedY = 0.5F;

	public Vector2 offset = Vector2.zero;

	Renderer lr;
	public int matID;

	void Start () {
		lr = this.gameObject.GetComponent<Renderer>();
	}

	void Update () {
		if (!lr.isVisible) return;
		// The offset is absolute, not accumulated: at Time.time 4 with speed 0.5 it is 2 plus
		// offset.
		float offsetX = Time.time * scrollSpeedX + offset.x;
		float offsetY = Time.time * scrollSpeedY + offset.y;
		lr.materials[matID].SetTextureOffset("_MainTex", new Vector2(offsetX, offsetY));
	}
}
