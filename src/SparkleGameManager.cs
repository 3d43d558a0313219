/*
 * Runs the game's top-level flow: the slot menu, creating or loading a save slot, the game menu,
 * loading levels, pausing and quitting. Start opens the slot menu scene, and the player's clicks
 * lead through pickSlot or applycreateSlot into createDatablock, which loads the player and game
 * menu scenes. loadLevel, confirmLevel and addSceneAsync then swap the level scene, and setupScene
 * applies the level's settings and clears isLoading. The three pause flags, isLoading, isInMenus
 * and currentGameBlock are public state that other scripts read through the static instance. Panel
 * and scene objects are found by name and cached on first use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SparkleGameManager : MonoBehaviour {

	public float gameVersion = 0.1f;

	public static SparkleGameManager instance;

	/// <summary>
	/// The save data for the slot being played. createDatablock builds it or loadSlot reads it from
	/// disk, and checkLvlHUDButton, loadLevel and UnlockNextLevel read and change it.
	/// </summary>
	public SparkleGame.saveGameBlock currentGameBlock = new SparkleGame.saveGameBlock ();

	/// <summary>
	/// The game, player and world pause flags are set together by pauseGame and unpauseGame, but
	/// hideMenuWithSelectivePause and createDatablock can set them separately. togglePause only
	/// acts when all three agree.
	/// </summary>
	public bool isGamePaused;
	public bool isPlayerPaused;
	public bool isWorldPaused;
	public bool isGameLoaded;
	public bool isLoading;
	/// <summary>
	/// Counts down in Update. pauseGame and unpauseGame refuse to run while it is above zero and
	/// reset it to 0.75 s after running, so a held or repeated toggle cannot flip the menu on every
	/// frame.
	/// </summary>
	private float togglePauseCooldown;
	private float baseTogglePauseCooldown = 0.75f;
	/// <summary>
	/// Set by loadLevel when the player picks a level, and read later by confirmLevel once the
	/// player confirms.
	/// </summary>
	public int levelToLoadIndex ;
	//UI panels
	private UIPanel HUDPanel;
	private GameObject lvlUpHUDButton;
	private UILabel lvlUpHUDCount;
	private Light mainLight;
	/// <summary>
	/// Static and shared by every collectable. UpdateCollectable rotates each one every frame and
	/// drops entries whose objects were destroyed.
	/// </summary>
	public static List<SparkleCollectable> collectables = new List<SparkleCollectable>();

	//UI
	public int currentLayerLimit;
	private UILabel pickedLabel;
	private int pickedSlot;
	/// <summary>
	/// panels and usePanelScale are parallel lists, and the same index refers to one panel and its
	/// scale flag. addPanel and removePanel change both lists together so the indexes stay aligned.
	/// </summary>
	private List<UIPanel> panels = new List<UIPanel>();
	private List<bool> usePanelScale = new List<bool>();
	private float menusFadeSpeed = 3;
	public int currentLevelID;
	public bool isDialogueInProgress = false;
	public string currentDialog = string.Empty;
	private Light guiLight;
	public bool isInMenus = true;

	public GameObject resumeButton;

	/// <summary>
	/// Registry filled through registerUWLBI. This class only adds to it.
	/// </summary>
	public List<updateWorldLevelButtonIcon> uwlbi = new List<updateWorldLevelButtonIcon>();
	public void registerUWLBI(updateWorldLevelButtonIcon i){
		uwlbi.Add (i);
	}

	private GameObject gameMenu;
	private UILabel nameLabel;
	/// <summary>
	/// Lazily finds the label under the "TextInput_Name" object and caches it. After the first
	/// successful lookup the cached label is returned without searching again.
	/// </summary>
	private UILabel NameLabel
	{
		get
		{
			if( nameLabel != null)
			{
				return nameLabel;
			}
			Transform txtTr = GameObject.Find( "TextInput_Name").transform;
			nameLabel = txtTr.GetComponentInChildren<UILabel> ();
			
			return nameLabel;
		}
	}
	private UILabel sparkleNameLabel;
	/// <summary>
	/// Returns the same label as NameLabel, so the two names read in applycreateSlot are always the
	/// same text.
	/// </summary>
	private UILabel SparkleNameLabel
	{
		get{
			return NameLabel;
		}
	}
	int currentscene;

	/// <summary>
	/// Shows the create-slot button only when the name field holds real text. An empty name, or the
	/// placeholder "Sparkle Name", hides it. The method does nothing outside the menus or when the
	/// slot menu or its parts are missing.
	/// </summary>
	void CreateSlotButtonControl() {
		if(!isInMenus || !SlotMenu.Instance) {
			return;
		}

		if(!SlotMenu.Instance.nameLabel || !SlotMenu.Instance.createSlotButton) {
			return;
		}

		string name = NameLabel.text;

		if(SlotMenu.Instance.createSlotButton.activeInHierarchy) {
			if(string.IsNullOrEmpty(name) || name=="Sparkle Name") {
				SlotMenu.Instance.createSlotButton.SetActive(false);
			}
		}else{
			if(!SlotMenu.Instance.createSlotButton.activeInHierarchy && !string.IsNullOrEmpty(name) && name!="Sparkle Name") {
				SlotMenu.Instance.createSlotButton.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Runs every frame: keeps the create button in step with the name field, counts down the pause
	/// cooldown, and spins the collectables.
	/// </summary>
	void Update () {

		CreateSlotButtonControl();

		if(togglePauseCooldown>0){
			togglePauseCooldown-=Time.deltaTime;
		}

		UpdateCollectable();
	}

	/// <summary>
	/// Unity's overloaded bool treats destroyed objects as false, and those entries are removed.
	/// RemoveAt(i--) steps the index back so the element that shifts into slot i is not skipped.
	/// For example, with entries [A, dead, B], i=1 removes the dead entry, i returns to 1, and B is
	/// rotated next.
	/// </summary>
	void UpdateCollectable() {
		for(int i =0;i<collectables.Count;i++) {
			if(!collectables[i]) {
				collectables.RemoveAt(i--);
			}else{
				collectables[i].Rotate();
			}
		}
	}
	public void addPanel(UIPanel p, bool s)
	{
		panels.Add (p);
		usePanelScale.Add (s);
	}
	/// <summary>
	/// Looks up the panel's index before each removal so the entries in both parallel lists are
	/// taken out at the same position.
	/// </summary>
	public void removePanel(UIPanel p)
	{
		usePanelScale.RemoveAt (panels.IndexOf (p));
		panels.RemoveAt (panels.IndexOf(p));
	}

	/// <summary>
	/// Assigns the static instance here rather than in Awake, so the static panel accessors only
	/// work from Start onward. It then starts the menu music, arms the pause cooldown, and loads
	/// the slot menu scene.
	/// </summary>
	void Start  () {
		instance = this;
		soundPlayer.instance.playSound (SparkleData.instance.data.menuBGM, soundPlayer.instance.defaultSettings, Vector3.zero, true);
		togglePauseCooldown = baseTogglePauseCooldown;
		StartCoroutine (addSceneAsync("02_slotMenu"));

	}

	public static bool IsSceneLoading = false;


	/// <summary>
	/// Loads a scene additively after a fixed 3 s delay, with no fade and no hold on activation.
	/// isLoading turns away overlapping calls and stays true until setupScene clears it at the end.
	/// </summary>
	IEnumerator  addSceneAsync (string sceneName)
	{
		if (isLoading)
			yield break;
		isLoading = true;
		isInMenus = false;
		// Fades out every registered menu panel and pauses the player and world, but not the game
		// flag.
		hideMenuWithSelectivePause(false,true,true);
		if(SparkleController.currentPlayer!=null)
			SparkleController.currentPlayer.controllType = sparkleControllerType.Demo;
		yield return new WaitForSeconds(3);

		// The static IsSceneLoading stays true only while the async load itself is running.
		IsSceneLoading=true;
		AsyncOperation loadLevel =  UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName, UnityEngine.SceneManagement.LoadSceneMode.Additive);
		
		
		while (!loadLevel.isDone)
			yield return null;
		IsSceneLoading=false;
		setupScene( sceneName);
	}









	/// <summary>
	/// Swaps the level: it blinks the screen, destroys the current "SCENE" root, frees unused
	/// assets, then loads the new scene with activation held back. After loading, it finds the
	/// object named objectToRoot and parents it under this manager before calling setupScene.
	/// </summary>
	IEnumerator  addSceneAsync (string sceneName, string objectToRoot)
	{
		if (isLoading)
			yield break;
		isLoading = true;
		isInMenus = false;
		hideMenuWithSelectivePause(false,true,true);
		StartCoroutine(screenFader.instance.blinkScreen(Color.white,0.5f,0.5f));
		BG_Hover.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		// The old level has to be removed before the new one loads, because later lookups of
		// "SCENE" find objects by name.
		GameObject currentScene = GameObject.Find("SCENE");
		if(currentScene!=null)
		  Destroy(currentScene);
		Resources.UnloadUnusedAssets();


		if(SparkleController.currentPlayer!=null)
			SparkleController.currentPlayer.controllType = sparkleControllerType.Demo;
		yield return new WaitForSeconds(3);
		IsSceneLoading=true;
		AsyncOperation loadLevel =  UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName, UnityEngine.SceneManagement.LoadSceneMode.Additive);

		// With activation held back, Unity stops the load's progress at 0.9 until
		// allowSceneActivation is set. The loop waits for that point, blinks the screen and waits
		// 0.5 s, then lets the scene activate so the switch happens under the flash.
		loadLevel.allowSceneActivation = false;
		while (!loadLevel.isDone) {
			
			if(loadLevel.progress==0.9f )
			{
				StartCoroutine(screenFader.instance.blinkScreen(Color.white,0.5f,0.5f));
				IsSceneLoading=false;
				yield return new WaitForSeconds(0.5f);
				loadLevel.allowSceneActivation = true;
			}
			
			yield return null;
		}
		IsSceneLoading=false;
		// Parenting the new root under this manager makes the next swap's lookup of "SCENE" find
		// and destroy it.
		GameObject sceneRoot = GameObject.Find (objectToRoot);
		sceneRoot.transform.parent = transform;
		setupScene( sceneName);
	}

	private UILabel labelLoad;

	/// <summary>
	/// Sets up a scene once its additive load is done, choosing the steps by the scene name. It
	/// always puts the player back on layer 0 with layer changes off, and it clears isLoading.
	/// </summary>
	void setupScene(string name){


		if (name == "02_slotMenu") {


			// The slot menu branch fills the slot buttons from the save files on disk, removes any
			// spare buttons, and opens either the main panel or the create panel.
			labelLoad = GameObject.Find("LabelLoad").GetComponent<UILabel>();

			GameObject.Find("Panel - Logo").GetComponent<UIPanel>().alpha = 1;
			StartCoroutine(screenFader.instance.blinkScreen(new Color(0,0,0,1),0,3));

			GameObject slotRoot = GameObject.Find("SlotButtonsRoot");
			UI_IntParamButton[] slotButtons = slotRoot.transform.GetComponentsInChildren<UI_IntParamButton>();
			// slotInfo maps a button index to a save slot number. Only entries whose file names
			// contain "Slot_" fill a button, so a button whose entry is skipped keeps slot 0 and
			// its default label.
			slotInfo = new int[slotButtons.Length];
			List<string> savedSlots = SparkleGame.saveGameManager.availableSaveStates();

			for(int i =0;i< savedSlots.Count;i++)
			{
				if (savedSlots[i].Contains("Slot_"))
				{
					slotInfo[i] = SparkleGame.saveGameManager.getSlotFromFile(savedSlots[i],0);
					SparkleGame.saveGameBlock slotBlock = SparkleGame.saveGameManager.loadBlock(slotInfo[i]);

					slotButtons[i].GetComponentInChildren<UILabel>().text = slotBlock.slotName;

					slotButtons[i].GetComponentInChildren<UIButton>().normalSprite="hex_button_large_2";
				}
			}

			// The first button after the saved slots is the one that leads to creation, so its
			// navigation click goes to "Button - Create". Every button after that one is
			// destroyed. For example, with 2 saves and 5 buttons, button 2 stays and buttons 3 and
			// 4 are removed.
			if(slotButtons.Length>savedSlots.Count)
				slotButtons[savedSlots.Count].GetComponent<UIKeyNavigation>().onClick = GameObject.Find("Button - Create");
			if(slotButtons.Length>savedSlots.Count+1)
			{
				for(int i =savedSlots.Count+1;i< slotButtons.Length;i++)
				{
					Destroy(slotButtons[i].gameObject);
				}
			}

			// With no saves the player goes straight to the create panel, and the name field gets
			// focus.
			if(savedSlots.Count>0){
				StartCoroutine(SparkleGame.Utilities.fadeInWindow(PanelMain,menusFadeSpeed));
			}else{
				StartCoroutine(SparkleGame.Utilities.fadeInWindow(PanelCreateSlot,menusFadeSpeed));
				UICamera.selectedObject = GameObject.Find ("TextInput_Name");
			}
			isInMenus=true;
		}

		// Any scene whose name contains "lvl" is treated as a level. Its entry in the level data
		// is matched by scene name, and the entry's light, fog, background texture, music, layer
		// count and quests are applied.
		if (name.Contains ("lvl")) {
			if(resumeButton)
				resumeButton.SetActive(true);

			for(int i=0;i<SparkleData.instance.data.levels.Count;i++)
			{
				SparkleGame.levelInfo l = SparkleData.instance.data.levels[i];
				if(l.sceneName == name)
				{
					if(mainLight == null)
						mainLight = GameObject.Find("LIGHT").GetComponent<Light>();
					mainLight.color = l.lightColor;
					mainLight.intensity = l.lightIntensity;
					RenderSettings.fogMode=FogMode.Linear;
					RenderSettings.ambientLight = l.ambientColor;
					RenderSettings.fogColor = l.fogColor;
					RenderSettings.fogStartDistance=l.fogStart;
					RenderSettings.fogEndDistance=l.fogEnd;
				
					Debug.Log("Resources load: BG Plane");
					GameObject.Find("BGPlane").GetComponent<Renderer>().material.mainTexture = (Texture2D)Resources.Load(l.backgroundTextureName);
					currentLayerLimit = l.layers;
					Debug.Log("Resources load: Music");
					soundPlayer.instance.changeMusic((AudioClip)Resources.Load("Music/"+l.backgroundMusicName));
					// The level's index in the data list becomes currentLevelID, which is what
					// GetNextLevelID works from.
					currentLevelID=SparkleData.instance.data.levels.IndexOf(l);

					SparkleQuestManager.instance.resetCurrentValues();
					SparkleQuestManager.instance.initialize(SparkleData.instance.data.levels.IndexOf(l));
					break;
				}
			}

			// The player is moved to the origin and given back input control, even if no level
			// entry matched the name.
			SparkleController.currentPlayer.transform.position = Vector3.zero;
			SparkleController.currentPlayer.controllType = sparkleControllerType.Player;
					
			SparkleRadar.instance.initRadar ();
		}

		if(SparkleController.currentPlayer!=null){
			SparkleController.currentPlayer.currentLayer = 0;
			SparkleController.currentPlayer.canChangeLayer = false;

		}

		isLoading = false;
	}

	void Awake () {
		
		
		// Stores the build index of the scene active at startup.
		currentscene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;
		
	}

	/// <summary>
	/// waitnow and waitasec work as a small timer, started by QuitNoSelectButton and run in
	/// FixedUpdate.
	/// </summary>
	private bool waitnow=false;
	private float waitasec = 0.3f;

	/// <summary>
	/// When the timer is armed it counts 0.3 s down, then reopens the "Window" child of the
	/// quit-confirm panel and resets itself. Inside FixedUpdate, Time.deltaTime returns the fixed
	/// step.
	/// </summary>
	void FixedUpdate (){
		if (waitnow == true) {
			if(waitasec<=0){
				GameObject confirmQuit = GameObject.Find("Panel - ConfirmQuit"); 
				confirmQuit = confirmQuit.transform.Find("Window").gameObject;
				confirmQuit.SetActive(true);
				waitnow=false;
				waitasec = 0.3f;
				Debug.Log("timer off");
			}else{
				waitasec-=Time.deltaTime;
			}
		}
	}

	public void  ExitSelectButton(){
		UICamera.selectedObject = GameObject.Find("Button - QuitNo");
	}

	/// <summary>
	/// Moves selection to the first slot button and arms the timer that brings the quit window
	/// back.
	/// </summary>
	public void QuitNoSelectButton(){
		UICamera.selectedObject = GameObject.Find("Button - Slot1");
		waitnow=true;
		Debug.Log("timer on");
	}

	private int[] slotInfo = new int[0];

	private bool _firstPlay;

	/// <summary>
	/// Reads the label of the clicked button. The text "Create" marks an empty slot and opens slot
	/// creation, while any other text asks for confirmation. pickedSlot keeps the save slot number
	/// for applyPickSlot.
	/// </summary>
	public void pickSlot(int slotID)
	{
		GameObject slotRoot = GameObject.Find("SlotButtonsRoot");
		UI_IntParamButton[] slotButtons = slotRoot.transform.GetComponentsInChildren<UI_IntParamButton>();
		pickedLabel = slotButtons[slotID].GetComponentInChildren<UILabel>();
		pickedSlot = slotInfo[slotID];

		if (pickedLabel.text == "Create") {
			createSlot();
			UICamera.selectedObject = GameObject.Find ("Button - Back");
		} else {
			labelLoad.text = "Load "+pickedLabel.text+"?";
			StartCoroutine(SparkleGame.Utilities.fadeInWindow(PanelConfirmLoad,menusFadeSpeed));
		}
	}
	public void applyPickSlot()
	{
		loadSlot (pickedSlot);
	}

	/// <summary>
	/// Returns from the create panel to the main slot panel. The int argument is not used.
	/// </summary>
	public void backToSlotMenu(int i){

		StartCoroutine(SparkleGame.Utilities.fadeInWindow(PanelMain,menusFadeSpeed));
		StartCoroutine(SparkleGame.Utilities.fadeOutWindow(PanelCreateSlot,menusFadeSpeed));
	}

	void createSlot()
	{

		StartCoroutine(SparkleGame.Utilities.fadeOutWindow(PanelMain,menusFadeSpeed));
		StartCoroutine(SparkleGame.Utilities.fadeOutWindow(PanelConfirmLoad,menusFadeSpeed));
		StartCoroutine(SparkleGame.Utilities.fadeInWindow(PanelCreateSlot,menusFadeSpeed));

		UICamera.selectedObject = SlotMenu.Instance.nameLabel;


	}

	/// <summary>
	/// Rejects empty names, the placeholder "Sparkle Name" and "Create" with the error sound. On
	/// success it takes a free save slot number, fades out the create panel and builds the new
	/// game.
	/// </summary>
	public void applycreateSlot(int i){

		string sparklename = NameLabel.text;
		string playername = SparkleNameLabel.text;

		if(string.IsNullOrEmpty(sparklename) || string.IsNullOrEmpty(playername) || 
			sparklename == "Sparkle Name" || playername == "Sparkle Name" || playername=="Create" )
		{
			soundPlayer.instance.playSound(SparkleData.instance.data.errorSFX,soundPlayer.instance.defaultSettings,Vector3.zero);
			Debug.Log("Enter names!");
		}
		else
		{
			pickedSlot = SparkleGame.saveGameManager.getFreeSlot();
			Debug.Log("Free slot is "+pickedSlot);
			soundPlayer.instance.playSound(SparkleData.instance.data.clickSFX,soundPlayer.instance.defaultSettings,Vector3.zero);
			StartCoroutine(SparkleGame.Utilities.fadeOutWindow(PanelCreateSlot,menusFadeSpeed));
			StartCoroutine(createDatablock());
		}
	}

	/// <summary>
	/// Builds the game from the slot menu, whether the slot is new or loaded, by loading the player
	/// scene, filling or restoring currentGameBlock, then loading the game menu scene. isGameLoaded
	/// decides the branch: false creates and saves a fresh block, true restores dialogue data from
	/// the block read by loadSlot.
	/// </summary>
	IEnumerator createDatablock()
	{
		Debug.Log("Create data block");
		if (isLoading)
			yield break;
		StartCoroutine(screenFader.instance.blinkScreen(Color.white,0.1f,3));
		soundPlayer.instance.playSound(SparkleData.instance.data.createSlotSFX,soundPlayer.instance.defaultSettings,Vector3.zero);
		isPlayerPaused = true;
		isWorldPaused = true;
		isLoading = true;
		IsSceneLoading=true;
		AsyncOperation loading =  UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("03_playerInit", UnityEngine.SceneManagement.LoadSceneMode.Additive);
		while (!loading.isDone)
			yield return null;
		IsSceneLoading=false;
		GameObject playerRoot = GameObject.Find ("PLAYER");
		// The player root is parented under this manager, like the level root in addSceneAsync.
		playerRoot.transform.parent = this.transform;
		if (!isGameLoaded) {
			SparkleGame.Player player = GameObject.Find("PLAYER").transform.Find("Head").GetComponent<SparklePlayer>().player;
			
			string playerName = GameObject.Find("TextInput_Name").GetComponentInChildren<UILabel>().text;
			// The sparkle name is the same text as the player name.
			string sparkleName = playerName;
			
			// A new slot starts with only level 0 unlocked, and the game-data switches are copied
			// in before the first save.
			currentGameBlock = new SparkleGame.saveGameBlock(gameVersion,pickedSlot,playerName,sparkleName,player,string.Empty,new List<SparkleSavedObject>(),new List<int>(){0});
			currentGameBlock.player.info.Name.value[0] = sparkleName;
			Debug.Log("Created slot named: "+currentGameBlock.slotName + " with sparkle named: "+currentGameBlock.sparkleName);

				currentGameBlock.currentBlockSwitches = SparkleData.instance.data.switches;
				SparkleGame.saveGameManager.saveBlock (currentGameBlock);
			
		} else {
			PixelCrushers.DialogueSystem.PersistentDataManager.ApplySaveData(currentGameBlock.persistentData, PixelCrushers.DialogueSystem.DatabaseResetOptions.RevertToDefault);
		}
		// A block with no achievements gets the defaults from the game data.
		if(currentGameBlock.currentBlockAchivements.Count==0)
			currentGameBlock.currentBlockAchivements = SparkleData.instance.data.achivements;
		Destroy (GameObject.Find ("SlotMenu"));

		IsSceneLoading=true;
		loading =  UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("04_gameMenu", UnityEngine.SceneManagement.LoadSceneMode.Additive);
		while (!loading.isDone)
			yield return null;
		IsSceneLoading=false;

		SparkleCommunityManager.instance.initializeAchivementsMenu ();
		SparkleSettingsManager.instance.makeSettingsLive ();
		SparkleSettingsManager.instance.checkApplyButton ();
		// isLoading is cleared here because this path never goes through setupScene.
		isLoading = false;

		// Removes the first quest named "Tutorial: Genetics" while the first switch's value is
		// below 2. break stops after one removal, so the loop's index is never used after a shift.
		for(int i=0;i<currentGameBlock.activeQuest.Count;i++)
		{
			if( instance.currentGameBlock.currentBlockSwitches[0].intValue<2)
			{
				if(currentGameBlock.activeQuest[i].name=="Tutorial: Genetics")
				{
					currentGameBlock.activeQuest.RemoveAt(i);
					break;
				}
			}
		}
		UICamera.selectedObject = GameObject.Find ("Button - World_n");
	}

	/// <summary>
	/// isGameLoaded is set before createDatablock runs, so the block read from disk is restored
	/// rather than replaced by a new one.
	/// </summary>
	void loadSlot(int slot)
	{
		string slotFileName = "Slot_"+slot;
		isGameLoaded=true;
		Debug.Log ("Loading slot: "+slotFileName);
		StartCoroutine(SparkleGame.Utilities.fadeOutWindow(PanelMain,menusFadeSpeed));
		pickedSlot = slot;
		currentGameBlock = SparkleGame.saveGameManager.loadBlock(slot);
		currentGameBlock.slot = slot;
		StartCoroutine(createDatablock());
		soundPlayer.instance.playSound(SparkleData.instance.data.clickSFX,soundPlayer.instance.defaultSettings,Vector3.zero);
	}

	/// <summary>
	/// Saves the current game before quitting. The int argument is not used.
	/// </summary>
	public void quitGame(int i)
	{
		SparkleGame.saveGameManager.saveCurrentGame ();
		IsSceneLoading=true;
		UnityEngine.Application.Quit();
	}
	/// <summary>
	/// Saves, then loads "00_gameReset" in single mode, which unloads every additive scene.
	/// </summary>
	public void quitToSlotMenu(int i)
	{
		SparkleGame.saveGameManager.saveCurrentGame ();
		UnityEngine.SceneManagement.SceneManager.LoadScene("00_gameReset");
		Debug.Log("Reset Game");
	}

	void deleteCurrentSlot(int i)
	{
		SparkleGame.saveGameManager.deleteCurrentSlot ();
		UnityEngine.SceneManagement.SceneManager.LoadScene("00_gameReset");
	}

	/// <summary>
	/// Before the unlock check, the progress of every active quest is reset to 0. A locked level
	/// only plays the error sound. Level 0 counts as already passed once the first switch's value
	/// reaches 2, and then it shows a notice instead of asking to load.
	/// </summary>
	public void loadLevel(int i)
	{
		//fill current quest value
			for (int j = 0; j < instance.currentGameBlock.activeQuest.Count; j++) {
				if (instance.currentGameBlock.activeQuest [j].state == DialogQuest.QuestState.active) {
					instance.currentGameBlock.activeQuest[j].currentValue = 0;
				}
			}

		bool isUnlocked = false;
		foreach(int l in currentGameBlock.unlockedLevels)
		{
			if(l==i){
				isUnlocked = true;
				break;
			}
		}
		if(isUnlocked)
		{
			
			if(i==0 && instance.currentGameBlock.currentBlockSwitches[0].intValue>=2)
			{
				soundPlayer.instance.playSound(SparkleData.instance.data.errorSFX,soundPlayer.instance.defaultSettings,Vector3.zero);
				StartCoroutine(SparkleGame.Utilities.fadeInWindow(PanelPassedLevel,menusFadeSpeed));

				if(SparkleSettingsManager.instance.currentSettings.useController)
				{
					UICamera.currentScheme = UICamera.ControlScheme.Controller;
					UICamera.selectedObject = GameObject.Find ("PassedLevelOKButton");
				}
			}
			else
			{
				// The index is stored here because confirmLevel ignores its own argument and loads
				// levelToLoadIndex.
				levelToLoadIndex=i;
				StartCoroutine(SparkleGame.Utilities.fadeInWindow(PanelConfirmLevel,menusFadeSpeed));
				GameObject.Find("Label_confirmLevel").GetComponent<UILabel>().text = "Load "+SparkleData.instance.data.levels[i].info.Name.value[0]+"?";

				if(SparkleSettingsManager.instance.currentSettings.useController)
				{
					UICamera.currentScheme = UICamera.ControlScheme.Controller;
					UICamera.selectedObject = GameObject.Find ("Button - LoadLevelYes_n");
				}
			}
		}
		else
		{
			soundPlayer.instance.playSound(SparkleData.instance.data.errorSFX,soundPlayer.instance.defaultSettings,Vector3.zero);
		}
	}
	/// <summary>
	/// Moves focus to the options panel, then swaps in the level scene stored by loadLevel, with
	/// "SCENE" as the object that becomes its root.
	/// </summary>
	public void confirmLevel(int i){

		UICamera.selectedObject = PanelOptions.gameObject;

		string  scName = SparkleData.instance.data.levels[levelToLoadIndex].sceneName;
		StartCoroutine (addSceneAsync (scName, "SCENE"));
		soundPlayer.instance.playSound(SparkleData.instance.data.loadLevelSFX,soundPlayer.instance.defaultSettings,Vector3.zero);
	}
	/// <summary>
	/// 1 goes on to confirmLevel, and 0 closes the prompt and resumes play. Any other value does
	/// nothing. The flags are cleared directly after unpauseGame because unpauseGame can return
	/// early on its guards.
	/// </summary>
	public void confirmChangeLevel(int i)
	{
		if(i == 1)
		{
			confirmLevel(0);
		}else if(i==0){
			StartCoroutine(SparkleGame.Utilities.fadeOutWindow(PanelConfirmChangeLevel,5));
			unpauseGame ();
			UICamera.selectedObject = PanelOptions.gameObject;
			instance.isGamePaused = false;
			instance.isPlayerPaused = false;
			instance.isWorldPaused = false;
			instance.isInMenus = false;
		}
	}
	public void resetControllerMenuSelection()
	{

		UICamera.selectedObject =  GameObject.Find("Button - Resume_n");

	}

	/// <summary>
	/// Opens the in-game menu. It restores the panels that unpauseGame hid, then checks the
	/// cooldown and any active conversation before fading in the main panel and fading out the HUD,
	/// level confirm and competition panels. It sets all three pause flags and blocks further
	/// toggles for 1 s through WaitForScreen.
	/// </summary>
	public void pauseGame()
	{
		if (menuFading)
			return;

		if(gameMenu!=null)
		{
			// Runs before the cooldown check, so panels are shown again even when the pause itself
			// is refused.
			SetVisibleUnusedPanels(true);
		}

		if(togglePauseCooldown>0||PixelCrushers.DialogueSystem.DialogueManager.IsConversationActive)
			return;

		soundPlayer.instance.playSound(SparkleData.instance.data.menuOpenSFX,soundPlayer.instance.defaultSettings,Vector3.zero);
		togglePauseCooldown = baseTogglePauseCooldown;

		StartCoroutine(SparkleGame.Utilities.fadeInWindow(PanelMain,menusFadeSpeed));
		if(HUDPanel==null)
		{
			GameObject pGUI = PanelGUI.gameObject;
			if(pGUI)
				HUDPanel = pGUI.GetComponentInChildren<UIPanel>();
		}
		if(HUDPanel)
			StartCoroutine(SparkleGame.Utilities.fadeOutWindow(HUDPanel,menusFadeSpeed));

		StartCoroutine(SparkleGame.Utilities.fadeOutWindow(PanelConfirmLevel,menusFadeSpeed));
		if(competitionManager.instance)
			StartCoroutine(SparkleGame.Utilities.fadeOutWindow(PanelCompetition,menusFadeSpeed));
		isGamePaused = true;

		isPlayerPaused = true;
		isWorldPaused = true;

		if(SparkleSettingsManager.instance.currentSettings.useController)
		{
			resetControllerMenuSelection();

		}
		isInMenus = true;
		StartCoroutine (WaitForScreen());
	}

	/// <summary>
	/// Holds menuFading true for 1 s, and while it is true pauseGame and unpauseGame return at
	/// once.
	/// </summary>
	IEnumerator WaitForScreen()
	{
		menuFading = true;
		yield return new WaitForSeconds (1);
		menuFading = false;
	}

	/// <summary>
	/// Closes the menu. It returns early while fading, while the dialogue panel is open, during the
	/// cooldown, in a conversation, or when no "SCENE" object exists. The returns for a missing
	/// scene and for the cooldown come after focus, hover and isInMenus have changed, so those
	/// changes stay. Registered panels are faded by name: the GUI panel comes back in, the
	/// competition panel comes in while a competition runs, and every other panel fades out,
	/// shrinking too when its scale flag is set.
	/// </summary>
	public void unpauseGame()
	{
		if (menuFading)
			return;

		if(NewDialogueUIPanel.PanelIsActive)
			return;
		if(togglePauseCooldown>0||PixelCrushers.DialogueSystem.DialogueManager.IsConversationActive)
			return;
		UICamera.hoveredObject = null;
	
		if(mainHover)
			mainHover.gameObject.SetActive(false);
		isInMenus = false;
		if(SparkleSettingsManager.instance.currentSettings.useController)
		{
			resetControllerMenuSelection();

		}
		soundPlayer.instance.playSound(SparkleData.instance.data.menuCloseSFX,soundPlayer.instance.defaultSettings,Vector3.zero);
		togglePauseCooldown = baseTogglePauseCooldown;
		GameObject currentScene = Scene;
		if(currentScene==null)
			return;
		for(int i =0;i< panels.Count;i++)
		{
			UIPanel uIpanel = panels[i];
			if(competitionManager.instance && uIpanel.gameObject.name=="Panel - competition")
				StartCoroutine(SparkleGame.Utilities.fadeInWindow(uIpanel,menusFadeSpeed));
			else if(uIpanel.gameObject.name!="Panel - GUI")
			{
				if(!usePanelScale[panels.IndexOf(uIpanel)])
					StartCoroutine(SparkleGame.Utilities.fadeOutWindow(uIpanel,menusFadeSpeed));
				else
					StartCoroutine(SparkleGame.Utilities.fadeOutWindow(uIpanel,menusFadeSpeed,true));
			}
			else if(uIpanel.gameObject.name=="Panel - GUI")
			{
				StartCoroutine(SparkleGame.Utilities.fadeInWindow(uIpanel,menusFadeSpeed));
			}
			StartCoroutine (WaitForScreen());
		}
		checkLvlHUDButton();
		isPlayerPaused = false;
		isWorldPaused = false;
		isGamePaused = false;
		// After 0.3 s the menu panels are switched off entirely, once the fade-outs have had time
		// to start.
		gameMenu = GameObject.Find("GameMenu");
		if(gameMenu!=null)
		{
			StartCoroutine(SetVisibleUnusedPanels(false,0.3f ));
		}
	}

	/// <summary>
	/// Delayed version of the overload below. Panels are shown or hidden together, and the virtual
	/// joystick collider is kept opposite to them so it only takes input while the menus are
	/// hidden.
	/// </summary>
	IEnumerator SetVisibleUnusedPanels(bool value, float t)
	{
		yield return new WaitForSeconds(t);
		PanelGeneMixer.gameObject.SetActive(value);
		PanelConfirmLevel.gameObject.SetActive(value);
		PanelDelete.gameObject.SetActive(value);
		PanelWorld.gameObject.SetActive(value);
		PanelGenlab.gameObject.SetActive(value);
		PanelQuit.gameObject.SetActive(value);
		PanelMain.gameObject.SetActive(value);
		PanelBack.gameObject.SetActive(value);
		BG_Hover.gameObject.SetActive(value);
		JoystkickCollider.enabled = !value;
	}

	public void SetVisibleUnusedPanels(bool value)
	{
		PanelGeneMixer.gameObject.SetActive(value);
		PanelConfirmLevel.gameObject.SetActive(value);
		PanelDelete.gameObject.SetActive(value);
		PanelWorld.gameObject.SetActive(value);
		PanelGenlab.gameObject.SetActive(value);
		PanelQuit.gameObject.SetActive(value);
		PanelMain.gameObject.SetActive(value);
		PanelBack.gameObject.SetActive(value);
		BG_Hover.gameObject.SetActive(value);
		JoystkickCollider.enabled = !value;
	}
	/// <summary>
	/// Fades out every registered panel and sets each pause flag on its own, for loading phases
	/// that freeze only part of the game.
	/// </summary>
	public void hideMenuWithSelectivePause(bool gamePause,bool playerPause,bool worldPause)
	{
		for(int i =0;i< panels.Count;i++)
		{
			UIPanel uIpanel = panels[i];
			if(!usePanelScale[panels.IndexOf(uIpanel)])
				StartCoroutine(SparkleGame.Utilities.fadeOutWindow(uIpanel,menusFadeSpeed));
			else
				StartCoroutine(SparkleGame.Utilities.fadeOutWindow(uIpanel,menusFadeSpeed,true));
		}
		isGamePaused = gamePause;
		
		isPlayerPaused = playerPause;
		isWorldPaused = worldPause;
	}

	bool menuFading = false;

	/// <summary>
	/// Finds the HUD level-up button and count label when they are not cached yet. The button is
	/// shown only when the player has levels left unspent, which is level minus usedLevels; for
	/// example, level 5 with 3 used shows the button with "2".
	/// </summary>
	public void checkLvlHUDButton()
	{
		if(lvlUpHUDButton==null)
		{
			lvlUpHUDButton = GameObject.Find("HUD - LevelUp");
		}
		if(!lvlUpHUDCount)
		{
			GameObject lvlUpCount =  GameObject.Find("HUD_leftGenesToAdd");
			if(lvlUpCount)
				lvlUpHUDCount = lvlUpCount.GetComponent<UILabel>();
		}
		if(lvlUpHUDButton)
		{
			int freeLvls = (currentGameBlock.player.level - currentGameBlock.player.usedLevels);
			if(freeLvls>0)
			{
				lvlUpHUDButton.SetActive(true);
				if(lvlUpHUDCount)
					lvlUpHUDCount.text = ""+(freeLvls);
			}
			else
				lvlUpHUDButton.SetActive(false);
		}
	}


	/// <summary>
	/// Blocked during dialogue and while any controller is changing layer. When all three flags are
	/// set it unpauses, and when none are set it pauses. Mixed states, such as during loading,
	/// leave everything as it is.
	/// </summary>
	public void togglePause(){
		
		if (isDialogueInProgress)
			return;

		SparkleController[] controllers = FindObjectsOfType<SparkleController>();
		for(int i = 0;i<controllers.Length;i++)
		{
			if(controllers[i].ChangingLayer)
				return;
		}




		if (isPlayerPaused && isWorldPaused && isGamePaused) {

				unpauseGame();
				return;
			
		}
		if (!isPlayerPaused && !isWorldPaused && !isGamePaused) {
				pauseGame();				
			return;
			
		}


	}

	/// <summary>
	/// The save is wrapped so that an exception while quitting is logged rather than thrown.
	/// </summary>
	void OnApplicationQuit()
	{
		try{

			SparkleGame.saveGameManager.saveCurrentGame();
		}catch(System.Exception e){
			Debug.LogError("Error: "+e);
		}
	}

	/// <summary>
	/// Marks a conversation as running and, after 0.5 s, gives controller focus to the continue
	/// button.
	/// </summary>
	public void OnConversationStart()
	{

		isDialogueInProgress = true;
		StartCoroutine( this.allowContinueButton ());
		
	}

	public void OnConversationEnd()
	{
		isDialogueInProgress = false;
		isInMenus = false; 
	}
	
	/// <summary>
	/// Sets isInMenus back to true after the delay, whether or not a controller is in use.
	/// </summary>
	IEnumerator allowContinueButton()
	{
		yield return new WaitForSeconds(0.5f);
		if(SparkleSettingsManager.instance.currentSettings.useController)
		{
			UICamera.currentScheme = UICamera.ControlScheme.Controller;
			UICamera.selectedObject = GameObject.Find ("Continue Button");
		}
		isInMenus = true; 
	}
	private UISprite mainHover;

	/// <summary>
	/// Asks the current player to run its skill. DontRequireReceiver keeps the call quiet when no
	/// component handles it. The int argument is not used.
	/// </summary>
	public void exeSkill(int i){
		SparkleController.currentPlayer.SendMessage ("executeSkill",SendMessageOptions.DontRequireReceiver);
	}
	private UIPanel _panelGUI;
	/// <summary>
	/// Each static accessor from here on reads the static instance and caches its object there
	/// after a lookup by name. Because Unity's bool check treats destroyed objects as false, a
	/// panel that was destroyed is looked up again on the next call. Accessors that check the
	/// result of Find return null when the object is missing.
	/// </summary>
	public static UIPanel PanelGUI
	{
		get
		{
			if(instance._panelGUI)
				return instance._panelGUI;

			var pGUI = GameObject.Find("Panel - GUI");
			if(pGUI){
				instance._panelGUI = pGUI.GetComponent<UIPanel>();
			}

			return instance._panelGUI;
		}
	}
	private UIPanel _panelGeneMixer;
	public static UIPanel PanelGeneMixer
	{
		get
		{
			if(instance._panelGeneMixer)
				return instance._panelGeneMixer;
			
			instance._panelGeneMixer = GameObject.Find("Panel - GeneMixer").GetComponent<UIPanel>();
			
			return instance._panelGeneMixer;
		}
	}
	private UIPanel _panelConfirmLevel;
	public static UIPanel PanelConfirmLevel
	{
		get
		{
			if(instance._panelConfirmLevel)
				return instance._panelConfirmLevel;
			
			instance._panelConfirmLevel = GameObject.Find("Panel - confirmLevel").GetComponent<UIPanel>();
			
			return instance._panelConfirmLevel;
		}
	}
	private UIPanel _panelDelete;
	public static UIPanel PanelDelete
	{
		get
		{
			if(instance._panelDelete)
				return instance._panelDelete;
			
			instance._panelDelete = GameObject.Find("Panel - Delete").GetComponent<UIPanel>();
			
			return instance._panelDelete;
		}
	}
	private UIPanel _panelWorld;
	public static UIPanel PanelWorld
	{
		get
		{
			if(instance._panelWorld)
				return instance._panelWorld;
			
			instance._panelWorld = GameObject.Find("Panel - World").GetComponent<UIPanel>();
			
			return instance._panelWorld;
		}
	}
	private UIPanel _panelGenlab;
	public static UIPanel PanelGenlab
	{
		get
		{
			if(instance._panelGenlab)
				return instance._panelGenlab;
			
			instance._panelGenlab = GameObject.Find("Panel - Genlab").GetComponent<UIPanel>();
			
			return instance._panelGenlab;
		}
	}
	private UIPanel _panelQuit;
	public static UIPanel PanelQuit
	{
		get
		{
			if(instance._panelQuit)
				return instance._panelQuit;
			
			instance._panelQuit = GameObject.Find("Panel - Quit").GetComponent<UIPanel>();
			
			return instance._panelQuit;
		}
	}
	private UIPanel _panelMain;
	public static UIPanel PanelMain
	{
		get
		{
			if(instance._panelMain)
				return instance._panelMain;
			
			instance._panelMain = GameObject.Find("Panel - Main").GetComponent<UIPanel>();
			
			return instance._panelMain;
		}
	}
	private UIPanel _panelBack;
	public static UIPanel PanelBack
	{
		get
		{
			if(instance._panelBack)
				return instance._panelBack;
			
			instance._panelBack = GameObject.Find("Panel - Back").GetComponent<UIPanel>();
			
			return instance._panelBack;
		}
	}
	private UIPanel _panelOptions;
	public static UIPanel PanelOptions
	{
		get
		{
			if(instance._panelOptions)
				return instance._panelOptions;
			
			var pOptions = GameObject.Find("Panel - Options");
			if(pOptions)
				instance._panelOptions = pOptions.GetComponent<UIPanel>();

			return instance._panelOptions;
		}
	}


	private UIPanel _panelConfirmChangeLevel;
	public static UIPanel PanelConfirmChangeLevel
	{
		get
		{
			if(instance._panelConfirmChangeLevel)
				return instance._panelConfirmChangeLevel;
			
			var pCCL = GameObject.Find("Panel - confirmChangeLevel");
			if(pCCL)
				instance._panelConfirmChangeLevel = pCCL.GetComponent<UIPanel>();

			return instance._panelConfirmChangeLevel;
		}
	}
	private UIPanel _panelMinimap;
	public static UIPanel PanelMinimap
	{
		get
		{
			if(instance._panelMinimap)
				return instance._panelMinimap;
			
			instance._panelMinimap = GameObject.Find("Panel - minimap").GetComponent<UIPanel>();
			
			return instance._panelMinimap;
		}
	}
	private UIPanel _panelQuestLog;
	public static UIPanel PanelQuestLog
	{
		get
		{
			if(instance._panelQuestLog)
				return instance._panelQuestLog;
			
			instance._panelQuestLog = GameObject.Find("Panel - QuestLog").GetComponent<UIPanel>();
			
			return instance._panelQuestLog;
		}
	}
	private UIPanel _panelPassedLevel;
	public static UIPanel PanelPassedLevel
	{
		get
		{
			if(instance._panelPassedLevel)
				return instance._panelPassedLevel;
			
			var pPL = GameObject.Find("Panel - PassedLevel");
			if(pPL)
				instance._panelPassedLevel = pPL.GetComponent<UIPanel>();
			
			return instance._panelPassedLevel;
		}
	}
	private UIPanel _panelCreateSlot;
	public static UIPanel PanelCreateSlot
	{
		get
		{
			if(instance._panelCreateSlot)
				return instance._panelCreateSlot;
			
			instance._panelCreateSlot = GameObject.Find("Panel - CreateSlot").GetComponent<UIPanel>();
			
			return instance._panelCreateSlot;
		}
	}

	private UIPanel _dialoguePanel;
	public static UIPanel DialoguePanel
	{
		get
		{
			if(instance._dialoguePanel)
				return instance._dialoguePanel;
			
			var pDPanel = GameObject.Find("Dialogue Panel");
			if(pDPanel)
				instance._dialoguePanel = pDPanel.GetComponent<UIPanel>();
			
			return instance._dialoguePanel;
		}
	}
	private UIPanel _panelConfirmLoad;
	public static UIPanel PanelConfirmLoad
	{
		get
		{
			if(instance._panelConfirmLoad)
				return instance._panelConfirmLoad;
			
			instance._panelConfirmLoad = GameObject.Find("Panel - ConfirmLoad").GetComponent<UIPanel>();
			
			return instance._panelConfirmLoad;
		}
	}
	
	private UIPanel _panelCompetition;
	public static UIPanel PanelCompetition
	{
		get
		{
			if(instance._panelCompetition)
				return instance._panelCompetition;
			
			instance._panelCompetition = GameObject.Find("Panel - competition").GetComponent<UIPanel>();
			
			return instance._panelCompetition;
		}
	}
	private GameObject _bgHover;
	public static GameObject BG_Hover
	{
		get
		{
			if(instance._bgHover)
			   return instance._bgHover;
			
			 instance._bgHover = GameObject.Find("BG - Hover");
			
			return instance._bgHover;
		}
	}
	private GameObject _scene;
	public static GameObject Scene
	{
		get
		{
			if(instance._scene)
				return instance._scene;
			
			instance._scene = GameObject.Find("SCENE");
			
			return instance._scene;
		}
	}
	private GameObject _game;
	public static GameObject Game
	{
		get
		{
			if(instance._game)
				return instance._game;
			
			instance._game = GameObject.Find("GAME");
			
			return instance._game;
		}
	}
	BoxCollider _joystkickCollider;
	public static BoxCollider JoystkickCollider
	{
		get
		{
			if(instance._joystkickCollider)
				return instance._joystkickCollider;
			
			instance._joystkickCollider = GameObject.Find("virtualControllsWindow").GetComponent<BoxCollider>();
			
			return instance._joystkickCollider;
		}
	}

	GameObject _levelUpButton;
	public static GameObject LevelUpButton
	{
		get
		{
			if(instance._levelUpButton)
				return instance._levelUpButton;
			
			instance._levelUpButton = GameObject.Find("Button - LevelUp");
			
			return instance._levelUpButton;
		}
	}
	
	/// <summary>
	/// Adds the level that follows the current one to the unlocked list, with no duplicates. 10 is
	/// the value for "no next level", so nothing is added then.
	/// </summary>
	public static void UnlockNextLevel()
	{
		   int levelID = GetNextLevelID ();
		if (levelID == 10)
			return;
			if(!instance.currentGameBlock.unlockedLevels.Contains(levelID))
				instance.currentGameBlock.unlockedLevels.Add(levelID);
	}
	/// <summary>
	/// Maps the current level index to the index unlocked after it. Levels 0, 2 and 1 are visited
	/// in that order (0 to 2, 2 to 1, 1 to 3), and from 3 onward each step adds one. For example,
	/// finishing level 0 unlocks level 2, and level 9 or any unlisted index returns 10.
	/// </summary>
	public static int GetNextLevelID()
	{
		switch( instance.currentLevelID)
		{
		case 0:
			return 2;
		case 1:
			return 3;
		case 2:
			return 1;
		case 3:
			return 4;
		case 4:
			return 5;
		case 5:
			return 6;
		case 6:
			return 7;
		case 7:
			return 8;
		case 8:
			return 9;
		case 9:
			return 10;
		
		default:
			return 10;
		}
	}
}
