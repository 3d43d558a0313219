/*
 * Drives one creature, either the human player or an AI as chosen by playerInstance. Start sets up
 * stats, tail segments and collider radius along separate player and AI paths. Update runs the
 * absorbCounter cooldown that gates eating and attacking, and signals its start and end to sibling
 * objects with toggleElements. Trigger callbacks eat tagged collectables and add experience that
 * can level the player up, while collision callbacks exchange damage and knockback. Objects
 * registered through addHPO act as its lives: reaching zero HP in takeDamage, or removing the last
 * of these objects, calls kill, which fades out and destroys a dead AI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SparkleGame;

public class SparklePlayer : MonoBehaviour {
	
	/// <summary>
	/// Cooldown in seconds, counted down in Update. While it is above zero, Trigger refuses to eat
	/// unless isSwallowing is set, and PlayerCollision refuses to attack.
	/// </summary>
	public float absorbCounter = 0.0f;
	public int specieIndex = 0;
	public Player player = new Player();
	public int startLevel = 5;//игроку и ИИ автоматически генеруется игровое поле со стартовым уровнем
	/// <summary>
	/// Passed to tail.adjustSegments each time segments are added.
	/// </summary>
	public int segmentsID = -1;
	
	public bool playerInstance = false;
    public bool isAggressive = false;
	
	public Transform passiveCollectableTarget;//просто бегает за протоплазмиком
	
	SparkleTail tail;
	SparkleController controller;
	
	Animator animator;

    bool isShuttingDown = false;
	
	[HideInInspector]
	private SphereCollider myCollider;
	/// <summary>
	/// Lets Trigger eat during the cooldown.
	/// </summary>
	public bool isSwallowing = false;
	
	/// <summary>
	/// When set, Trigger ignores objects listed in objectHP and takeDamage treats any damage as
	/// zero.
	/// </summary>
	public bool isImmune = false;
	
	public bool inviolableAI = false; // если ИИ, то он автоматически неуязвим - расчищает путь для игрока
	
	/// <summary>
	/// Advanced by each removeHPO call that isFreeze does not skip.
	/// </summary>
	public SparkleHPOCounter counter;
	
	public bool isInterestInElements = true;
		
	/// <summary>
	/// Egg-tagged triggers are eaten only while this is true.
	/// </summary>
	public bool isInterestInEggs = true;
	
	/// <summary>
	/// Records whether the last toggleElements broadcast marked a cooldown start (true) or end
	/// (false), so Update sends one message per transition. Because it starts true, no start
	/// message is sent for the random initial cooldown, only the end message.
	/// </summary>
	bool elementsToggled = true;
	
	/// <summary>
	/// Checked in takeDamage, and by aggressive AIs against the current player before they attack.
	/// </summary>
	public bool isUnderImmuneSkill = false;
	
	/// <summary>
	/// Prefab spawned at the position of a dying AI when set.
	/// </summary>
	public GameObject additionalDeathSpawn;
	
	#region contollReferences
	//control reference
	protected SparkleSkill[] skills;
	private int scale = 1;
	#endregion
	
	private Rigidbody _rigidbody;
	private elementSwallow _swallow;
	private speedBurst _burst;
	private immuneToAll _immute;
	private Rewired.Player rewPlayer;
	
	/// <summary>
	/// While set, removeHPO leaves the list, the counter and the creature's life untouched.
	/// </summary>
	public bool isFreeze;
	
	/// <summary>
	/// Amount CheatEat adds to one colour's experience and to its lifetime total.
	/// </summary>
	private int cheatValue = 20;
	
	/// <summary>
	/// Looks the component up on first use if Awake has not cached it yet.
	/// </summary>
	public Rigidbody GetRigidbody{
		get{
			if(!_rigidbody)_rigidbody = GetComponent<Rigidbody>();
			return _rigidbody;
		}
	}
	
	/// <summary>
	/// Caches the components that checkSkills needs, since Start reaches checkSkills through
	/// initializePlayer and Unity runs Awake before Start. rewPlayer is input player 0 and is read
	/// for the Menu button.
	/// </summary>
	void Awake () 
	{
		rewPlayer = Rewired.ReInput.players.GetPlayer(0);
		_collider = GetComponent<SphereCollider> ();
		_rigidbody = GetComponent<Rigidbody> ();
		_swallow = GetComponent<elementSwallow> ();//cash
		_burst = GetComponent<speedBurst> ();//cash
		_immute = GetComponent<immuneToAll> ();//cash
	}
	
	// Use this for initialization
	void Start () {

		// This is the same SphereCollider that Awake cached into _collider; both init paths set
		// its radius to absorptionRange.
		myCollider = gameObject.GetComponent<SphereCollider>();
		tail = gameObject.GetComponent<SparkleTail>();
		controller = gameObject.GetComponent<SparkleController>();
				
		if(playerInstance){
			initializePlayer();//настраиваем игрока входим в базовые значения
		}else{
			gameObject.layer = 18;//Layer AI - необходимы для оптимизации физических рассчётов
			initializeAI();
			
		}
		
		// If no Animator is found here, Update looks it up again.
		animator = gameObject.GetComponentInChildren<Animator>();
		
		// A random start within one absorption delay spreads the end of the first cooldown across
		// creatures.
		absorbCounter = Random.Range(0,player.stats.absorptionDelay);		
		
		if(playerInstance){
			// Only the player's skills report their use to the tail, through tail.onSkill.
			skills = GetComponents<SparkleSkill>();
			for(int i=0; i<skills.Length; i++){
				skills[i].onSkillUsageDelegate = tail.onSkill;
			}
		}
	}

    void OnApplicationQuit()
    {
        // Read by kill, which does nothing once quitting has begun.
        isShuttingDown = true;
    }

	/// <summary>
	/// Adds 1 HP per second and clamps at maxHp: with maxHp 10, a value of 10 goes to 11 and back
	/// to 10. It loops until the coroutine or the object stops, and it is started only from
	/// initializePlayer.
	/// </summary>
	IEnumerator regen(){
		while (true) {
			player.currentHp++;
			if (player.currentHp > player.stats.maxHp)
				player.currentHp = player.stats.maxHp;
			yield return new WaitForSeconds (1);
		}
	}
	
	/// <summary>
	/// Without a loaded game, the player gets default info, a copy of the initial stats, full HP,
	/// drag taken from friction and an X scale equal to absorptionRange. With a loaded game, the
	/// saved player from the current game block is used, stats and mutation are recomputed and one
	/// tail segment is added per level. Both paths then size the collider, start regen and enable
	/// the skill that matches the player's type.
	/// </summary>
	void initializePlayer(){
		
		if(!SparkleGameManager.instance.isGameLoaded){
			
			player.info = new Info();
			player.info.Name.value[0] = "Unnamed Player";
			player.info.Description.value[0] = "No description";

			player.stats = sMath.copyStats(SparkleData.instance.data.initialStats);

			
			player.currentHp = player.stats.maxHp;
			
			GetComponent<Rigidbody>().drag = player.stats.friction;
			
			Vector3 newScale = transform.localScale;
			newScale.x = player.stats.absorptionRange;//масштаб игрока всегда зафиксирован по Х
			transform.localScale = newScale;
			
		}else{
			
			player = SparkleGameManager.instance.currentGameBlock.player;
			sMath.calculateCurrentPlayerStats();

			// Level 3 gives three segments. The segments must exist before calculatePlayerMutation
			// and adjustSegments run.
			for(int i=0; i<player.level; i++){
				tail.addSegment(PrefabHolder.GetPrefab("noChainPawn","ChainPawns/"));
			}
			sMath.calculatePlayerMutation();
			tail.adjustSegments(segmentsID);
		}
		
		myCollider.radius = player.stats.absorptionRange;
		
		StartCoroutine(regen());
		checkSkills ();
	}
	
	/// <summary>
	/// Stats come from specieIndex, level and segment count come from startLevel, and HP starts
	/// full.
	/// </summary>
	void initializeAI () {
		
		sMath.calculatePlayerStats(this, specieIndex);
			
		player.level = startLevel;
		
		player.currentHp = player.stats.maxHp;
		
		for(int i=0; i<startLevel; i++){
			tail.addSegment(PrefabHolder.GetPrefab("noChainPawn","ChainPawns/"));
		}
		tail.adjustSegments(segmentsID);
			
		// This must come before the next check, which overwrites AI_Aggressive with Demo. After
		// both checks the type is Path or Demo, and aggression is kept only in isAggressive.
		if(controller.controllType == sparkleControllerType.AI_Aggressive){
			isAggressive = true;
		}
		
		if(controller.controllType != sparkleControllerType.Path)
			controller.controllType = sparkleControllerType.Demo;

        // SparkleHPObject.reportToPlayer answers by calling addHPO, which fills objectHP.
        transform.parent.BroadcastMessage("reportToPlayer", this, SendMessageOptions.DontRequireReceiver);//рапортует свою сущность для скрипта оптимизации HPObject - для синхронизации состояий в случае начала игры поля не с нуля
			
		myCollider.radius = player.stats.absorptionRange;


		if(inviolableAI)//чтобы не было коллизии ИИ с ИИ
			GetComponent<Rigidbody>().isKinematic = true;
	}
	 
	private SphereCollider _collider;
	// Update is called once per frame
	void Update () {
				

		// A dead creature skips input, the cooldown and animation.
		if (!player.alive)
			return;
		
		// Read before the pause check below, so the Menu button is still handled while paused.
		if(rewPlayer.GetButtonDown("Menu")){
			if(playerInstance && !SparkleGameManager.instance.isDialogueInProgress){
					SparkleGameManager.instance.togglePause();
			}
		}
		
		// Returning before the countdown freezes absorbCounter while the game is paused.
		if(SparkleGameManager.instance.isPlayerPaused)return;
		
		//элементы поглощения
		if(absorbCounter>0){
			absorbCounter-=Time.deltaTime;
			
			if(!elementsToggled){
				elementsToggled = true;
				transform.parent.BroadcastMessage("toggleElements", SendMessageOptions.DontRequireReceiver);
			}
			
		}else
		if(absorbCounter <=0f && elementsToggled == true){
			elementsToggled = false;
			transform.parent.BroadcastMessage("toggleElements", SendMessageOptions.DontRequireReceiver);
		}
		
		
		if(!animator){
			animator = gameObject.GetComponentInChildren<Animator>();
		}
		
		// The remaining cooldown is fed to the animator only when the animator has a controller.
		if(animator && animator.runtimeAnimatorController != null){
				animator.SetFloat("absorbCounter", absorbCounter);
		}
	}
	
	
	/// <summary>
	/// Stay fires on every physics step while the colliders overlap, so the player eats an element
	/// it is still touching as soon as its cooldown ends. AIs use OnTriggerEnter instead and need a
	/// new entry.
	/// </summary>
	void OnTriggerStay(Collider collision){
		
		if(!playerInstance){
			return;//в противном случае будет абсорбация ИИ'ем элементов без их касания.
		}
		Trigger(collision);
	}
	
	void OnTriggerEnter(Collider collision){
		
		if(playerInstance){
			return;//в противном случае будет абсорбация игрока без касания
		}
		Trigger(collision);
	}
	
	
	/// <summary>
	/// Guards run in this order: paused or dead, inviolable AI, immune against its own HPO objects,
	/// aggressive AI, and the cooldown unless swallowing.
	/// </summary>
	void Trigger(Collider collision){
		if (SparkleGameManager.instance.isPlayerPaused || !player.alive)
			return;

		if (inviolableAI) {//инвалиды пробежите без касаний!
			return;
		}

		if (isImmune && objectHP.Contains (collision.transform))
			return;//неуязвим для некоторой группы объектов
		if(isAggressive){
			return;//агрессивные хищникию
		}
		
		if(absorbCounter > 0 && !isSwallowing)//время переваривания пищи
			return;

		// The three colour tags and Collectable all take the same steps: play a sound, take a
		// collect effect from the pool, add the element's experience and destroy the object.
		// Collectable reuses the blue sound.
		if(collision.gameObject.tag == "redElement"){

			soundPlayer.instance.playSound(SparkleData.instance.data.collectRedSFX, soundPlayer.instance.defaultSettings, Vector3.zero);
			ObjectPooler.Instance.Get (ObjectPooler.ObjectType.collect, collision.transform.position);
			EatObject (collision);

			DestoryCollectable (collision);

		}else
			if(collision.gameObject.tag == "greenElement"){
			    soundPlayer.instance.playSound(SparkleData.instance.data.collectGreenSFX, soundPlayer.instance.defaultSettings, Vector3.zero);
				ObjectPooler.Instance.Get (ObjectPooler.ObjectType.collect, collision.transform.position);
				EatObject(collision);

				DestoryCollectable(collision);

		}else
			if(collision.gameObject.tag == "blueElement")
			{
			    soundPlayer.instance.playSound(SparkleData.instance.data.collectBlueSFX, soundPlayer.instance.defaultSettings, Vector3.zero);
				ObjectPooler.Instance.Get (ObjectPooler.ObjectType.collect, collision.transform.position);
				EatObject(collision);

				DestoryCollectable(collision);
			
		}else 
			if(collision.gameObject.tag == "Collectable")
			{
				Debug.Log ("collect");
			    soundPlayer.instance.playSound(SparkleData.instance.data.collectBlueSFX, soundPlayer.instance.defaultSettings, Vector3.zero);
				ObjectPooler.Instance.Get (ObjectPooler.ObjectType.collect, collision.transform.position);
				EatObject(collision);

				DestoryCollectable(collision);
			
		}else 
			if(collision.gameObject.tag == "Egg" && isInterestInEggs)
			{
			    soundPlayer.instance.playSound(SparkleData.instance.data.collectBlueSFX, soundPlayer.instance.defaultSettings, Vector3.zero);
				ObjectPooler.Instance.Get (ObjectPooler.ObjectType.collect, collision.transform.position);
			SparkleGame.Element element = SparkleData.instance.data.collectableElements[collision.gameObject.GetComponent<SparkleCollectable>().elementIndex];
				// Same cooldown rule as in EatObject.
				if(!element.eatenWithoutLimits || !playerInstance)
					absorbCounter= player.stats.absorptionDelay;
				else
					absorbCounter = 0.06f;// save the current level from level up <<

				DestoryCollectable(collision);
			
		}
		
	}

	/// <summary>
	/// Destroys the eaten object and pushes this creature with a force of 100 along
	/// transform.forward.
	/// </summary>
	void DestoryCollectable(Collider collision){
		Destroy (collision.gameObject);

		_rigidbody.AddForce(transform.forward * 100.0f);
	}
	
	/// <summary>
	/// Looks the element up by the elementIndex of the object's SparkleCollectable, so the eaten
	/// object must carry that component. It adds the element's three experience values to both the
	/// current and the lifetime totals, then recomputes the lifetime sum: red 2, green 0 and blue 1
	/// raise lifetimeAbsorption by 3.
	/// </summary>
	void EatObject(Collider collision){

		SparkleGame.Element element = SparkleData.instance.data.collectableElements[collision.gameObject.GetComponent<SparkleCollectable>().elementIndex];

		player.blueExperience += element.blueExperience;
		player.redExperience += element.redExperience;
		player.greenExperience += element.greenExperience;


		player.lifeTimeBlueAbsorption 	+= element.blueExperience;
		player.lifeTimeRedAbsorption 	+= element.redExperience;
		player.lifeTimeGreenAbsorption 	+= element.greenExperience;

		player.lifeTimeAbsorption = player.lifeTimeBlueAbsorption + player.lifeTimeRedAbsorption + player.lifeTimeGreenAbsorption;
		
		// Only the player can level up here.
		if(playerInstance){
			checkExperience();
		}
		
		// An element marked eatenWithoutLimits gives the player a 0.06 s cooldown instead of the
		// full absorptionDelay. AIs always take the full delay.
		if(!element.eatenWithoutLimits || !playerInstance)
			absorbCounter= player.stats.absorptionDelay;
		else
			absorbCounter = 0.06f;
		

		// A competition point is counted only when a competitionManager exists and the object
		// carries competitionCollectable.
		if (competitionManager.instance && collision.GetComponent<competitionCollectable> () != null) {
			if(playerInstance)
				competitionManager.instance.playerPoint();
			else
				competitionManager.instance.competitorsPoint();
		}
	}
    /// <summary>
    /// //for debug purposes only!
    /// </summary>
    /// <param name="type"></param>
	void CheatEat(int type){
		
		if(type == 1 ){
			player.redExperience += cheatValue;
			
			player.lifeTimeRedAbsorption += cheatValue;
		}else
		if(type == 2){
			player.greenExperience += cheatValue;
			
			player.lifeTimeGreenAbsorption += cheatValue;
		}else{
			player.blueExperience += cheatValue;
				
			player.lifeTimeBlueAbsorption += cheatValue;
		}
		
		player.lifeTimeAbsorption = player.lifeTimeBlueAbsorption + player.lifeTimeRedAbsorption + player.lifeTimeGreenAbsorption;
		
		if(playerInstance){
			checkExperience();
		}
		
	}
	
	/// <summary>
	/// Same split as the triggers: the player handles OnCollisionStay and AIs handle
	/// OnCollisionEnter.
	/// </summary>
	void OnCollisionStay(Collision collision){
		if(playerInstance){
			PlayerCollision(collision);
		}
	}
	
	void OnCollisionEnter(Collision collision){
		if(!playerInstance){
			PlayerCollision(collision);
		}
	}
	
	
	/// <summary>
	/// An aggressive AI touching a Player-tagged object attacks once its cooldown is over and the
	/// current player is not under its immune skill. The player attacks objects tagged
	/// AI_Aggressive or AI_Passive once its own cooldown is over. A non-aggressive AI never attacks
	/// here.
	/// </summary>
	void PlayerCollision(Collision collision){
		if (inviolableAI || !player.alive)
			return;
		if(!playerInstance && collision.gameObject.tag == "Player" && isAggressive){
			
			if(absorbCounter > 0)return;

            if (SparkleController.CurrentSparklePlayer.isUnderImmuneSkill)
                return;
			//не атакуем подрубленного
			
			absorbCounter = player.stats.absorptionDelay;
			
			
			collision.gameObject.BroadcastMessage("takeDamage", player.stats.attack, SendMessageOptions.DontRequireReceiver);
			// Knockback scales with attack as forward × 1000 × attack × 0.1, so attack 5 pushes
			// with a force of 500.
			collision.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward*1000.0f*(player.stats.attack*0.1f));
			
		}else
		if(playerInstance && absorbCounter <= 0){
			
			if(collision.gameObject.tag == "AI_Aggressive" || collision.gameObject.tag == "AI_Passive"){

				absorbCounter = player.stats.absorptionDelay;
				
				collision.gameObject.BroadcastMessage("takeDamage", player.stats.attack, SendMessageOptions.DontRequireReceiver);
				collision.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward*1000.0f*(player.stats.attack*0.1f));
			}
		}
	}
	
	
	
	/// <summary>
	/// HPO transforms registered through addHPO. Trigger ignores them when isImmune is set, and
	/// losing the last of them kills the creature.
	/// </summary>
	public List<Transform> objectHP = new List<Transform>();
	
	public void addHPO(Transform t){
		objectHP.Add(t);
	}
	
	/// <summary>
	/// Each call advances counter, even when t was not in the list. An empty list after the removal
	/// calls kill.
	/// </summary>
	public void removeHPO(Transform t){
		if (isFreeze)
			return;//замораживание - отключение обработки перемещенного объекта по умолчанию - он исчезает ии расчёты ИИ не проводятся (есть костыль - затык на определённую дистанцию в пути)
		
		Debug.Log("remove HPO");
		objectHP.Remove(t);
		if(counter)
			counter.sub();
		
		if(objectHP.Count==0)
			kill();
	}
	
	
	/// <summary>
	/// Example: dmg 7.6 against defence 2 gives 5.6, which rounds to 6 HP lost. Damage below
	/// defence takes nothing.
	/// </summary>
	public void takeDamage(float dmg){//атака ИИ, которая снаряжается при касании
		
		if(isUnderImmuneSkill || inviolableAI || !player.alive)return;
		
		if(isImmune)dmg = 0;
		
		// Defence is subtracted flat; if it exceeds the damage nothing is taken.
		float realDmg = dmg -  player.stats.defence;
		if (realDmg < 0)
			realDmg = 0;
		player.currentHp -= Mathf.RoundToInt(realDmg);
		
		
		
		// The player hears the damage sound and gets a red screen flash; an AI plays the attack
		// sound.
		if(playerInstance){
			soundPlayer.instance.playSound(SparkleData.instance.data.damageSFX, soundPlayer.instance.defaultSettings, Vector3.zero);
			StartCoroutine(screenFader.instance.blinkScreen(new Color(1.0f,0,0,0.3f),0.1f, 0.5f));//painEffect
		}else{
			soundPlayer.instance.playSound(SparkleData.instance.data.attackSFX, soundPlayer.instance.defaultSettings, Vector3.zero);
		}
		if(player.currentHp <= 0)
			kill();
		
	}
	
	/// <summary>
	/// For the player this only logs. A living AI spawns the kill effect and the optional extra
	/// prefab, starts fading if it is active, and is marked dead so that a second call does
	/// nothing. It may also unlock the Predator achievement when entry 22 of the block's
	/// achievements is still locked.
	/// </summary>
	void kill(){

        if (isShuttingDown || SparkleGameManager.instance.isLoading)//в null всё превращается при выходе из просмотра билдов.
            return;

		if(playerInstance){
			Debug.Log("PlayerDied!");
		}else
		if(!playerInstance && player.alive){

			GameObject gFxKill = Instantiate(SparkleData.instance.data.FX_killingAI, transform.position, Quaternion.identity);

			if(additionalDeathSpawn)
				Instantiate(additionalDeathSpawn, transform.position, Quaternion.identity);
		
			Debug.Log("Killing opponent: " + transform.parent.gameObject.name);
			// StartCoroutine needs an active object, so an inactive AI is only marked dead and is
			// not destroyed here.
			if(gameObject.activeInHierarchy){
                StartCoroutine(dyingCoroutine());
			}
				
			player.alive = false;
			if(!SparkleGameManager.instance.currentGameBlock.currentBlockAchivements[22].unlocked)
				SparkleCommunityManager.instance.unlockAchivement((int)AchievementID.Predator);

		}

	}

        /// <summary>
        /// Switches each material under the parent to the Particles/Standard Unlit shader, tinted
        /// white at twice full brightness (factor 2^1 = 2). Each frame it then lowers the tint's
        /// alpha by 0.55 per second. Starting from 1, the alpha drops below 0 after about 1.8 s,
        /// and the whole parent object is destroyed.
        /// </summary>
        IEnumerator dyingCoroutine()
        {

            Renderer[] renderers = gameObject.transform.parent.GetComponentsInChildren<Renderer>();

            Color deathColor = new Color(1, 1, 1, 1);

            MeshRenderer mr = GetComponent<MeshRenderer>();
            float factor = Mathf.Pow(2, 1);

            deathColor = new Color(factor * 1.0f, factor * 1.0f, factor * 1.0f, 1.0f);

            for (int i = 0; i < renderers.Length; i++)
            {
                Renderer r = renderers[i];

                for (int j = 0; j < r.materials.Length; j++)
                {
                    Material m = r.materials[j];
                    m.shader = Shader.Find("Particles/Standard Unlit");

                    m.SetColor("_Color", deathColor);
                }
            }

            while (true)
            {

                for (int i = 0; i < renderers.Length; i++)
                {
                    Renderer r = renderers[i];
                    // The null checks cover renderers or materials destroyed during the fade.
                    if (r != null)
                        for (int j = 0; j < r.materials.Length; j++)
                        {
                            Material m = r.materials[j];
                            if (m != null)
                                m.SetColor("_TintColor", deathColor);
                        }
                }

                deathColor.a -= Time.deltaTime * 0.55f;

                if (deathColor.a < 0)
                    break;

                yield return null;
            }

            Destroy(gameObject.transform.parent.gameObject);

            yield return null;
        }

	/// <summary>
	/// Stops at level 50. The threshold is the experience curve evaluated at level + 1, truncated
	/// to int, and compared with lifetime absorption. Example: at level 4, with the curve giving
	/// 120.7 at level 5, a total of 125 raises the level to 5. At most one level is gained per
	/// call.
	/// </summary>
	private void checkExperience(){
		
		if(player.level==50)
			return;
		
		int nextLevelCap = (int)(SparkleData.instance.data.experienceCurve.Evaluate (player.level+1));
		
		int currentExperience = player.lifeTimeAbsorption;
		
		if(currentExperience >= nextLevelCap){
			soundPlayer.instance.playSound(SparkleData.instance.data.levelUpSFX, soundPlayer.instance.defaultSettings, Vector3.zero);
ObjectPooler.Instance.Get (ObjectPooler.ObjectType.levelUp, transform.position);
			StartCoroutine(screenFader.instance.blinkScreen(new Color(1.0f,1.0f,1.0f,0.3f),0.1f, 0.7f));
			
			// Each level adds one tail segment, and the game is saved after the level-up.
			player.level++;
			tail.addSegment(PrefabHolder.GetPrefab("noChainPawn","ChainPawns/"));
			tail.adjustSegments(segmentsID);

			// Level 1 can be reached here only when starting from level 0.
			if (player.level == 1)
				SparkleCommunityManager.instance.unlockAchivement ((int)AchievementID.Newborn);

			if (player.level == 5)
				SparkleCommunityManager.instance.unlockAchivement ((int)AchievementID.Adolescent);
			
			if (player.level == 20)
				SparkleCommunityManager.instance.unlockAchivement ((int)AchievementID.Mature);


			if (player.level == 50)
				SparkleCommunityManager.instance.unlockAchivement ((int)AchievementID.Grown);


			saveGameManager.saveCurrentGame();//апгрейды карты тоже сохраняем        
        }
		//проверка уровня - показ HUD плюсика
		SparkleGameManager.instance.checkLvlHUDButton();
	}
	
 
	/// <summary>
	/// Disables all three skills, then enables only the one that matches the player's type: Blue
	/// swallow, Red burst, Green immunity. Any other type leaves all three disabled.
	/// </summary>
	public void checkSkills () {

		_swallow.enabled = false;
		_burst.enabled = false;
		_immute.enabled = false;

		if(player._type == sparkleType.Blue)
		{
			_swallow.enabled = true;
		}else
		if(player._type == sparkleType.Red)
		{
			_burst.enabled = true;
		}else
		if(player._type == sparkleType.Green)
		{
			_immute.enabled = true;
		}
	}
}
