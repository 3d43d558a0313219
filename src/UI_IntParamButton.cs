/*
 * Runs a named method with a fixed int argument on a target object when a chosen pointer event
 * fires, and resizes its sprite and label depending on tablet mode. Start records the sprite's
 * size, applies the layout and falls back to SparkleGameManager.Game when no target is set. The
 * NGUI event handlers decide whether the event matches the trigger and then call Send. Send uses
 * SendMessage on the target, or on every Transform under it. When alwaysShowInTabletMode is false,
 * OnEnable and OnDisable register and unregister the button with MobileLabelManager, and Send asks
 * that manager to display it.
 */
using UnityEngine;

/// <summary>
/// Very simple script that can be used to activate a function call with an int parameter.
/// </summary>

public class UI_IntParamButton : MonoBehaviour{
	public enum Trigger{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
		OnDoubleClick,
	}
	
	public GameObject target;
	public string functionName;
	public int intParam;
	public Trigger trigger;
	public bool includeChildren;

	// elements to resize the button on mouse over
	public UISprite sprite;
	public Transform labelTransform;
	public LevelNameLabel levelNameLabel;
	public float rollSpeedX = 5.0f;
	public float rollSpeedY = 13.0f;
	public Vector2 rollSprite = new Vector2();
	/// <summary>
	/// Sprite width and height as found in Start; UpdateButton restores them when
	/// alwaysShowInTabletMode is false.
	/// </summary>
	private Vector2 baseRoll = new Vector2();
	public bool collapseLabel = true;
	public Vector3 baseLabelScale = new Vector3(1,1,1);
	/// <summary>
	/// With the default of (1,0,1) the label's Y scale is 0, which flattens it.
	/// </summary>
	public Vector3 rollLabelScale = new Vector3(1,0,1);


	public bool alwaysShowInTabletMode = true;
  
  
	void Start(){
		MobileLabelManager.instance.AddButtton(this);

		

		if(sprite)
			baseRoll = new Vector2(sprite.width,sprite.height);
		
		
		UpdateButton();

		// The Find result is replaced on the next line, so an unset target ends up as
		// SparkleGameManager.Game.
		if(target == null){
			target = GameObject.Find("GAME");
			target = SparkleGameManager.Game;
		}
		
	} 
	
	/// <summary>
	/// Does nothing in tablet mode, so OnMouseOver and OnMouseOut triggers fire only with a
	/// pointer.
	/// </summary>
	void OnHover (bool isOver){
		if (enabled && !SparkleMobileInput.tabletModeEnable){
			if ((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut)){
				Send();
			}
			if (sprite && isOver) {
				collapseLabel = false;
			}
			else if(sprite && !isOver){
				collapseLabel = true;
			}
		}
		
	}

	public void UpdateButton ()
	{
		
		if(alwaysShowInTabletMode)
		{
			if(sprite)
			{
				sprite.width =  (int)rollSprite.x;
				sprite.height = (int)rollSprite.y;
			}
			if(labelTransform)
			{
				labelTransform.localScale = baseLabelScale;
			}
			
		}
		else
		{
			
			if(sprite)
			{
				sprite.width = (int)baseRoll.x;
				sprite.height = (int)baseRoll.y;
			}
			if(labelTransform)
			{
				labelTransform.localScale = rollLabelScale;
			}
		}
		
	}

	/// <summary>
	/// Re-runs the hover logic so an object that is enabled while already highlighted gets the
	/// right state.
	/// </summary>
	void OnEnable(){
		OnHover(UICamera.IsHighlighted(gameObject));
		if(!alwaysShowInTabletMode){
			MobileLabelManager.instance.register(this);
		}
	}

	void OnDisable ()
	{
		if(!alwaysShowInTabletMode){
			MobileLabelManager.instance.unregister(this);
		}
	}
 
	void OnPress (bool isPressed){
		if (enabled){
			if(!SparkleMobileInput.tabletModeEnable){
				if ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease)){
					Send();
				}
			}else{
				// In tablet mode a release returns before collapseLabel is set, so an OnRelease
				// trigger never fires there.
				if(!isPressed){
					return;
				}
				if ((isPressed && trigger == Trigger.OnPress)){
					Send();
				}
			}
			collapseLabel = true;
		}
	}

	void OnSelect (bool isSelected){
		if (enabled){
			// A deselect always counts as hover-out, but a select counts as hover-in only under
			// the controller scheme.
			if (!isSelected || UICamera.currentScheme == UICamera.ControlScheme.Controller){
				OnHover(isSelected);
			}
		}
	}

	void OnClick (){
		if (enabled && trigger == Trigger.OnClick){
			Send();
		}
	}

	void OnDoubleClick (){
		if (enabled && trigger == Trigger.OnDoubleClick){
			Send();
		}
	}

	void Send (){
		if(!alwaysShowInTabletMode){
			MobileLabelManager.instance.display(this);
		}
		// The manager display call above still runs when functionName is empty.
		if (string.IsNullOrEmpty(functionName)) return;
		if (target == null) target = gameObject;
		if (includeChildren){
			// GetComponentsInChildren includes the target's own Transform, so the target also gets
			// the message.
			Transform[] transforms	= target.GetComponentsInChildren<Transform>();
			
			for(int i = 0, imax = transforms.Length; i < imax; ++i){
				Transform t = transforms[i];
				t.gameObject.SendMessage(functionName, intParam, SendMessageOptions.DontRequireReceiver);
			}
		}else target.SendMessage(functionName, intParam, SendMessageOptions.DontRequireReceiver);
	}
}
