using UnityEngine;
using SparkleGame;

/// <summary>
/// Moves a creature by its controllType. Layer n lies at y = -25 * n; the human's controller is
/// kept in currentPlayer.
/// </summary>
public class SparkleController : MonoBehaviour {
	
	public static SparkleController currentPlayer;
	
	public sparkleControllerType controllType = sparkleControllerType.Still;
	
	public SparklePath currentPath;
	public sparklePathPoint currentPoint;
	float pointReachDistance = 3.0f;
	
	public Transform lookTarget;
	public bool autoSwim = false;
	
	public int currentLayer = 0;
	public bool canChangeLayer = false;
	public bool ChangingLayer = false;
	float layerChangeSpeed = 10.0f;
	const float layerHeight = 25.0f;
	
	public SparklePlayer player;
	
	SparkleTail tail;
	Rigidbody _rigidbody;
	int targetLayer;
	sparkleControllerType typeBeforeLayerChange;
	
	public static SparklePlayer CurrentSparklePlayer{
		get{
			return currentPlayer.player;
		}
	}
	
	public static Rigidbody CurrentPlayerRigidbody{
		get{
			return currentPlayer._rigidbody;
		}
	}
	
	public static SparkleTail GetCurrentPlayerTail{
		get{
			return currentPlayer.tail;
		}
	}
	
	void Awake () {
		player = GetComponent<SparklePlayer>();
		tail = GetComponent<SparkleTail>();
		_rigidbody = GetComponent<Rigidbody>();
		
		// The look target starts just ahead of the creature. It is not a child, so a point set on it
		// stays put while the creature swims there.
		GameObject target = new GameObject(name + "_lookTarget");
		lookTarget = target.transform;
		lookTarget.position = transform.position + transform.forward;
		
		if(player.playerInstance)
			currentPlayer = this;
	}
	
	void OnDestroy () {
		if(lookTarget)
			Destroy(lookTarget.gameObject);
	}
	
	public void goUp(){
		if(currentLayer > 0)
			beginLayerChange(currentLayer - 1);
	}
	
	public void goDown(){
		if(currentLayer < SparkleGameManager.instance.currentLayerLimit)
			beginLayerChange(currentLayer + 1);
	}
	
	void beginLayerChange(int layer){
		if(!canChangeLayer || ChangingLayer)
			return;
		
		targetLayer = layer;
		typeBeforeLayerChange = controllType;
		controllType = sparkleControllerType.changeLayer;
		ChangingLayer = true;
	}
	
	void FixedUpdate () {
		
		// The human stops with the player pause, every other creature with the world pause.
		if(player.playerInstance){
			if(SparkleGameManager.instance.isPlayerPaused)
				return;
		}else
		if(SparkleGameManager.instance.isWorldPaused){
			return;
		}
		
		switch(controllType){
		case sparkleControllerType.Still:
			break;
		case sparkleControllerType.Player:
			playerControll();
			break;
		case sparkleControllerType.Path:
			pathControll();
			break;
		case sparkleControllerType.changeLayer:
			layerControll();
			break;
		default:
			swimTo(lookTarget.position);
			break;
		}
	}
	
	void playerControll(){
		
		if(autoSwim){
			swimTo(lookTarget.position);
			return;
		}
		
		Vector3 heading;
		
		// Holding the mouse steers toward the pointer as seen from the screen centre; otherwise the
		// movement axes steer.
		if(Input.GetMouseButton(0) && !UICamera.hoveredObject){
			Vector3 mouse = Input.mousePosition;
			heading = new Vector3(mouse.x - Screen.width * 0.5f, 0, mouse.y - Screen.height * 0.5f).normalized;
		}else{
			heading = new Vector3(InputManager.instance.GetInputValue("MovementX"), 0, InputManager.instance.GetInputValue("MovementY"));
		}
		
		float amount = Mathf.Clamp01(heading.magnitude);
		if(amount == 0)
			return;
		
		steer(heading, amount);
	}
	
	void pathControll(){
		
		if(currentPoint == null)
			currentPoint = currentPath.closestPoint(transform.position);
		
		if(Vector3.Distance(transform.position, currentPoint.position) < pointReachDistance)
			currentPoint = currentPath.nextPoint(currentPoint);
		
		swimTo(currentPoint.position);
	}
	
	void layerControll(){
		
		float targetY = -layerHeight * targetLayer;
		float step = layerChangeSpeed * Time.fixedDeltaTime;
		Vector3 pos = transform.position;
		
		// The layer change sets the height itself, so vertical drift is dropped.
		Vector3 velocity = _rigidbody.velocity;
		velocity.y = 0;
		_rigidbody.velocity = velocity;
		
		if(Mathf.Abs(targetY - pos.y) <= step){
			pos.y = targetY;
			transform.position = pos;
			
			currentLayer = targetLayer;
			ChangingLayer = false;
			controllType = typeBeforeLayerChange;
			return;
		}
		
		pos.y += Mathf.Sign(targetY - pos.y) * step;
		transform.position = pos;
	}
	
	void swimTo(Vector3 target){
		Vector3 heading = target - transform.position;
		if(heading == Vector3.zero)
			return;
		
		steer(heading, 1.0f);
	}
	
	/// <summary>
	/// Turns toward the heading at the agility rate and pushes forward by throtle while below the
	/// speed stat.
	/// </summary>
	void steer(Vector3 heading, float amount){
		Stats stats = player.player.stats;
		
		Quaternion wanted = Quaternion.LookRotation(heading);
		transform.rotation = Quaternion.Lerp(transform.rotation, wanted, stats.agility * Time.fixedDeltaTime);
		
		if(_rigidbody.velocity.magnitude < stats.speed)
			_rigidbody.AddForce(transform.forward * stats.throtle * amount);
	}
}
