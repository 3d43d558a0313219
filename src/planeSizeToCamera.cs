using UnityEngine;
 
 /// <summary>
 /// Keeps a plane sized to fill the camera view at a fixed distance.
 /// </summary>
 public class planeSizeToCamera : MonoBehaviour {
 
 	public static planeSizeToCamera instance;
 	
	public Camera cam;
	// Use this for initialization
	void Start () {
		instance = this;
	}
	
	// Update is called once per frame
	void Update () {
		rescale();
	}
	public void rescale()
	{
		float distance = 0.8f;
		// With a 60 degree field of view, 2 * tan(30) * 0.8 gives a height of about 0.92.
		float frustumHeight = 2.0f * Mathf.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad) * distance;
		// Y is zero because the plane lies flat; its z extent carries the height.
		transform.localScale = new Vector3(frustumHeight * cam.aspect, 0, frustumHeight);
	}
 }
