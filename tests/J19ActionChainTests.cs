/*
 * Builds action chains of keys on a SparkleActionManager and checks what each key group does,
 * where waits hold the chain, and how a chain reacts to being called again, to a missing object,
 * and to switch and quest conditions. Chain, Switch and Game make chains and keys; Switches reads
 * the current block's switch values. The game comes from J18DialogueQuestTests.Play, so each test
 * starts from a new game on the first level.
 */
using System.Collections.Generic;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using Xunit;

public class J19ActionChainTests
{
	/// <summary>
	/// A named chain with its trigger and keys in order.
	/// </summary>
	static sparkleAction Chain(string name, actionTrigger trigger, params actionKey[] keys)
	{
		sparkleAction a = new sparkleAction();
		a.name = name;
		a.trigger = trigger;
		a.keys.AddRange(keys);
		return a;
	}

	/// <summary>
	/// A switch key: intVariable holds the switch id and intVariable2 the amount.
	/// </summary>
	static actionKey Switch(switchKeyType type, int id, int amount)
	{
		return new actionKey { _group = actionKeyGroup.switchOperations, _switchGroupType = type, intVariable = id, intVariable2 = amount };
	}

	/// <summary>
	/// A game key: intVariable holds the achievement index and floatVariable the value.
	/// </summary>
	static actionKey Game(sparkleGameKeyType type, int id, float value = 0)
	{
		return new actionKey { _group = actionKeyGroup.sparkleGame, _sparkleGroupType = type, intVariable = id, floatVariable = value };
	}

	static List<SparkleGame.sparkleSwitch> Switches()
	{
		return SparkleGameManager.instance.currentGameBlock.currentBlockSwitches;
	}

	[Fact]
	public void J19_AChainRunsKeyByKeyOnItsTrigger_EachGroupDoesItsWork()
	{
		SparkleGameManager gm = J18DialogueQuestTests.Play();
		GameObject scene = GameObject.Find("SCENE");
		GameObject door = Scenes.Make("Door", scene);
		Animator fish = Scenes.Make("Fish", scene).AddComponent<Animator>();
		ParticleSystem bubbles = Scenes.Add<ParticleSystem>("Bubbles", scene);
		GameObject spark = new GameObject("Spark");
		Engine.MakeAsset(spark);
		AudioClip clip = (AudioClip)Resources.Load("gateSFX", typeof(AudioClip));
		SparkleActionManager gate = Scenes.Add<SparkleActionManager>("Gate", scene);
		// The spawned spark later appears at this position, the gate's own.
		gate.transform.position = new Vector3(1, 2, 0);
		gate.actions.Add(Chain("open", actionTrigger.OnTriggerEnter,
			new actionKey { _group = actionKeyGroup.dialogueSystem, _dialogueGroupType = dialogueSystemKeyType.setQuestState, textVariable = "Open the Gate" },
			new actionKey { _group = actionKeyGroup.gameObject, _objectGroupType = gameObjectKeyType.disable, objectToOperate = door },
			new actionKey { _group = actionKeyGroup.wait, floatVariable = 0.5f },
			Switch(switchKeyType.set, 1, 5),
			Switch(switchKeyType.plus, 1, 3),
			Switch(switchKeyType.minus, 1, 2),
			new actionKey { _group = actionKeyGroup.gameObject, _objectGroupType = gameObjectKeyType.spawn, objectToOperate = spark },
			new actionKey { _group = actionKeyGroup.mecanim, _mecanimGroupType = mecanimKeyType.changeState, objectToOperate = fish.gameObject, textVariable = "Swim" },
			new actionKey { _group = actionKeyGroup.particles, _particleGroupType = particlesKeyType.setEmission, objectToOperate = bubbles.gameObject, floatVariable = 3 },
			new actionKey { _group = actionKeyGroup.transform, _transformKeyType = transformKeyType.SetPosition, objectToOperate = door, vector3Variable = Vector3.one },
			new actionKey { _group = actionKeyGroup.ScreenFader, _screenFaderGroupType = screenFaderKeyType.BlinkScreen, floatVariable = 1 },
			new actionKey { _group = actionKeyGroup.audio, _audioGroupType = audioKeyType.playSFX, audioClipToOperate = clip },
			Game(sparkleGameKeyType.unlockAchivement, 3),
			Game(sparkleGameKeyType.setAchivementProgress, 4, 0.5f),
			Game(sparkleGameKeyType.updateAchivementProgress, 4, 0.5f),
			new actionKey { _group = actionKeyGroup.dialogueSystem, _dialogueGroupType = dialogueSystemKeyType.startDialogue, textVariable = "L1" }));
		sparkleAction after = Chain("after", actionTrigger.OnDialogueEnd,
			new actionKey { _group = actionKeyGroup.dialogueSystem, _dialogueGroupType = dialogueSystemKeyType.showTextAlert, textVariable = "The gate is open" });
		after.dialogueConditionName = "L1";
		gate.actions.Add(after);

		gate.SendMessage("OnTriggerEnter", J18DialogueQuestTests.Player());
		// The quest key takes effect during the trigger call itself, but the door is disabled only
		// after a frame.
		Assert.Equal(QuestState.Active, QuestLog.GetQuestState("Open the Gate"));
		Assert.True(door.activeSelf);
		Engine.Frame();
		Assert.False(door.activeSelf);
		Engine.RunSeconds(0.4f);
		// At 0.4 s the 0.5 s wait still holds the switch keys, so switch 1 is 0.
		Assert.Equal(0, Switches()[1].intValue);
		Engine.RunSeconds(0.5f);
		Assert.True(NewDialogueUIPanel.PanelIsActive);
		// Past the wait, switch 1 = set 5, plus 3, minus 2 = 6.
		Assert.Equal(6, Switches()[1].intValue);
		Assert.Equal(new Vector3(1, 2, 0), GameObject.Find("Spark(Clone)").transform.position);
		Assert.Equal("Swim", fish.currentStateName);
		Assert.Equal(3f, bubbles.emissionRate);
		Assert.Equal(Vector3.one, door.transform.position);
		Assert.Contains(soundPlayer.instance.channels, c => c.clip == clip);
		List<SparkleGame.achivement> achievements = gm.currentGameBlock.currentBlockAchivements;
		Assert.True(achievements[3].unlocked);
		// Setting 0.5 and then adding 0.5 brings achievement 4 to 1, which unlocks it.
		Assert.True(achievements[4].unlocked);
		Assert.Equal(1f, achievements[4].progress);
		Assert.Equal("Far away, something wakes.", GameObject.Find("Dialogue Label").GetComponent<UILabel>().text);

		Scenes.Click(GameObject.Find("Continue Button"));
		Engine.Frame();
		// Closing the L1 talk runs the chain whose OnDialogueEnd condition names L1.
		Assert.Equal("The gate is open", DialogueManager.lastAlert);
		TestHost.AssertClean();
	}

	[Fact]
	public void AChainDoesNotStartAgainWhilePlaying_ItsWaitHoldsIt()
	{
		J18DialogueQuestTests.Play();
		SparkleActionManager m = Scenes.Add<SparkleActionManager>("Counter", GameObject.Find("SCENE"));
		m.actions.Add(Chain("count", actionTrigger.OnCall, Switch(switchKeyType.plus, 2, 1), new actionKey { _group = actionKeyGroup.wait, floatVariable = 1 }));
		m.call("count");
		// The second call comes while the first run is still in its wait, so the switch is added
		// to only once.
		m.call("count");
		Assert.Equal(1, Switches()[2].intValue);
		Engine.RunSeconds(0.8f);
		// At 0.8 s the one-second wait still holds the chain as playing, and a third call is
		// ignored.
		Assert.True(m.actions[0].isPlaying);
		m.call("count");
		Assert.Equal(1, Switches()[2].intValue);
		Engine.RunSeconds(0.4f);
		Assert.False(m.actions[0].isPlaying);
		// By 1.2 s the wait is over, and a new call runs the chain again.
		m.call("count");
		Assert.Equal(2, Switches()[2].intValue);
	}

	[Fact]
	public void AChainWhoseObjectIsMissingStopsThere_AndStartsAgain()
	{
		J18DialogueQuestTests.Play();
		SparkleActionManager m = Scenes.Add<SparkleActionManager>("Lost", GameObject.Find("SCENE"));
		// The middle key names no object, so the +10 after it never runs.
		m.actions.Add(Chain("lost", actionTrigger.OnCall, Switch(switchKeyType.plus, 2, 1), new actionKey { _group = actionKeyGroup.gameObject }, Switch(switchKeyType.plus, 2, 10)));
		m.call("lost");
		Engine.RunSeconds(0.2f);
		m.call("lost");
		// Two calls give 1 + 1 = 2: each run stops at the missing object, yet the chain can be
		// called again.
		Assert.Equal(2, Switches()[2].intValue);
	}

	[Fact]
	public void SwitchAndQuestConditions_FailureCallsItsChain()
	{
		J18DialogueQuestTests.Play();
		SparkleActionManager m = Scenes.Add<SparkleActionManager>("Tests", GameObject.Find("SCENE"));
		string[] names = { "equal", "less", "higher", "quest" };
		switchTestType[] types = { switchTestType.Equal, switchTestType.Less, switchTestType.Higher };
		int[] values = { 2, 3, 1 };
		for (int i = 0; i < names.Length; i++)
		{
			// Each chain adds 10 to the power of its index to switch 1, so the digits of the total
			// show which chains passed: equal 1, less 10, higher 100, quest 1000.
			sparkleAction a = Chain(names[i], actionTrigger.OnCall, Switch(switchKeyType.plus, 1, (int)Mathf.Pow(10, i)));
			// A chain whose condition fails calls the chain named failed, which adds 1 to switch
			// 2.
			a.failureConditionCall = "failed";
			if (i < 3)
			{
				a.switchCondition = true;
				a._conditionType = types[i];
				a.switchIDCondition = 3;
				a.switchIDValue = values[i];
			}
			else
			{
				a.questCondition = true;
				a.questName = "Open the Gate";
				a.questState = QuestState.Active;
			}
			m.actions.Add(a);
		}
		m.actions.Add(Chain("failed", actionTrigger.OnCall, Switch(switchKeyType.plus, 2, 1)));

		// With switch 3 at 2, equal (2), less (below 3) and higher (above 1) all pass, making 111;
		// the inactive quest fails once.
		Switches()[3].intValue = 2;
		foreach (string n in names)
			m.call(n);
		Assert.Equal(111, Switches()[1].intValue);
		Assert.Equal(1, Switches()[2].intValue);

		// With switch 3 at 1, equal and higher fail and add 2 to switch 2, while less and the
		// now-active quest pass: 111 + 10 + 1000 = 1121.
		Switches()[3].intValue = 1;
		QuestLog.SetQuestState("Open the Gate", QuestState.Active);
		foreach (string n in names)
			m.call(n);
		Assert.Equal(1121, Switches()[1].intValue);
		Assert.Equal(3, Switches()[2].intValue);

		// At 3, less fails and adds 1 to switch 2, and higher passes: 1121 + 100 = 1221.
		Switches()[3].intValue = 3;
		m.call("less");
		m.call("higher");
		Assert.Equal(1221, Switches()[1].intValue);
		Assert.Equal(4, Switches()[2].intValue);
	}
}
