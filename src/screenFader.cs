/*
 * Fades a full-screen mask by lerping its _TintColor from oldColor to targetColor over fadeTime
 * seconds. It starts opaque black and fades to clear, persists across scene loads and caps the
 * frame rate at 60. setDamageMask restarts a fade from the current tint, and blinkScreen chains
 * two fades.
 */
using UnityEngine;
using System.Collections;

public class screenFader : MonoBehaviour {

	public static screenFader instance;

	private float blend;

	private Material maskMaterial;
	public Renderer maskRenderer;


	private Color targetColor;
	private Color oldColor;
	private Color nullColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);
	private Color realBlack = new Color(0.0f, 0.0f, 0.0f, 1f);

	public float fadeTime = 2f;
	public bool fading;
	
	// Use this for initialization
	void Start () {
		instance = this;
		DontDestroyOnLoad(this);
		

		maskMaterial = maskRenderer.material;
		maskMaterial.SetColor("_TintColor", realBlack);
		oldColor = realBlack;		
		targetColor = nullColor;

		Application.targetFrameRate = 60;
	}
	
	void Update () {
		// The fade ends only when the tint exactly equals the target. Color.Lerp clamps blend at
		// 1, so the tint lands there; with fadeTime 2 at 60 fps, blend gains about 1/120 per
		// frame.
		if (targetColor != maskMaterial.GetColor("_TintColor")) {
			fading = true;
			blend += Time.deltaTime / fadeTime;
			maskMaterial.SetColor("_TintColor", Color.Lerp(oldColor, targetColor, blend));
			
		} else {
			blend = 0;	
			fading = false;
		}
	}
	
	public void setDamageMask(Color _col, float _time) {
		blend = 0;
		oldColor = maskMaterial.GetColor("_TintColor");
		targetColor = _col;
		fadeTime = _time;
		fading = true;
	}

	public IEnumerator blinkScreen(Color _color, float _tIn, float _tOut) {
		setDamageMask(_color, _tIn);
		yield return new WaitForSeconds(_tIn);
		setDamageMask(new Color(1f,1f,1f,0), _tOut);
	}

}
