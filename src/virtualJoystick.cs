using UnityEngine;

/// <summary>
/// On-screen stick or touch pad for the _VirtualJoystickX/Y axes. position is the offset of the
/// touch held in the rect from its centre, -1 to 1 per axis, and 0 while no touch is held.
/// </summary>
public class virtualJoystick : MonoBehaviour 
{
	public Texture2D touchPadBG;
	public Texture2D joyBG;
	public Texture2D joyStick_normal;
	public Texture2D joyStick_active;
	
	public Vector2 position = Vector2.zero;
	
	private Rect touchRect;
	private bool touchPad;
	private bool initialized = false;
	private int touchID = -1;
	
	private GUITexture bgTexture;
	private GUITexture knobTexture;
	
	//the stick rect has a bottom-left origin like touch positions,
	//the touch pad rect has a top-left origin like the touch buttons
	public void initialize(Rect rect, bool isTouchPad)
	{
		touchRect = rect;
		touchPad = isTouchPad;
		touchID = -1;
		position = Vector2.zero;
		
		if(bgTexture == null)
		{
			bgTexture = CreateGuiTexture("_bg");
			knobTexture = CreateGuiTexture("_knob");
		}
		
		Rect bgRect = touchRect;
		
		if(touchPad)
		{
			bgRect.y = Screen.height - bgRect.y - bgRect.height;
			bgTexture.texture = touchPadBG;
			knobTexture.texture = null;
		}
		else
		{
			bgTexture.texture = joyBG;
			knobTexture.texture = joyStick_normal;
		}
		
		bgTexture.pixelInset = bgRect;
		knobTexture.pixelInset = GetKnobRect(bgRect);
		
		initialized = true;
	}
	
	void Update () 
	{
		if(!initialized)
		{
			return;
		}
		
		bool held = false;
		Vector2 heldPos = Vector2.zero;
		Touch[] touches = Input.touches;
		
		for(int i = 0; i < touches.Length; i++)
		{
			Touch currTouch = touches[i];
			Vector2 touchPos = currTouch.position;
			
			if(touchPad)
			{
				touchPos.y = Screen.height - touchPos.y;
			}
			
			//a free joystick picks up the first touch inside its rect and keeps that finger
			//until it is lifted, even when it slides out of the rect
			if(touchID == -1 && currTouch.phase != TouchPhase.Ended && touchRect.Contains(touchPos))
			{
				touchID = currTouch.fingerId;
			}
			
			if(currTouch.fingerId == touchID && currTouch.phase != TouchPhase.Ended)
			{
				held = true;
				heldPos = touchPos;
			}
		}
		
		if(held)
		{
			position.x = Mathf.Clamp((heldPos.x - (touchRect.x + touchRect.width * .5f)) / (touchRect.width * .5f), -1.0f, 1.0f);
			position.y = Mathf.Clamp((heldPos.y - (touchRect.y + touchRect.height * .5f)) / (touchRect.height * .5f), -1.0f, 1.0f);
			
			if(touchPad)
			{
				//top-left origin: moving the finger up gives a positive y
				position.y = -position.y;
			}
		}
		else
		{
			touchID = -1;
			position = Vector2.zero;
		}
		
		if(!touchPad)
		{
			knobTexture.texture = held ? joyStick_active : joyStick_normal;
			knobTexture.pixelInset = GetKnobRect(touchRect);
		}
	}
	
	//the knob is a quarter of the background in size and moves with position
	private Rect GetKnobRect(Rect bgRect)
	{
		float w = bgRect.width * .25f;
		float h = bgRect.height * .25f;
		float cx = bgRect.x + bgRect.width * .5f + position.x * bgRect.width * .5f;
		float cy = bgRect.y + bgRect.height * .5f + position.y * bgRect.height * .5f;
		
		return new Rect(cx - w * .5f, cy - h * .5f, w, h);
	}
	
	private GUITexture CreateGuiTexture(string suffix)
	{
		GameObject guiObject = new GameObject(gameObject.name + suffix);
		guiObject.transform.parent = this.transform;
		guiObject.transform.localPosition = Vector3.zero;
		guiObject.transform.localScale = Vector3.zero;
		
		return guiObject.AddComponent<GUITexture>();
	}
}
