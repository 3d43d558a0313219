/*
 * Drives the boot, reset and slot-menu scenes through the test engine and checks what each one
 * leaves behind. Each test starts from TestHost.Reset, advances frames or seconds with Engine,
 * then asserts on scene names, found objects, panel alphas and playing channels. Save writes a
 * slot record as JSON into PlayerPrefs under "Slot_" plus the slot number, which the slot menu
 * reads when it opens.
 */
using SparkleGame;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class J01J02BootSlotMenuTests
{
	[Fact]
	public void J01_BootInitialisesThePlatformOnceThenLoadsGameInit_ResetReloadsIt()
	{
		TestHost.Reset();
		new GameObject("intro").AddComponent<intro>();
		Engine.Frame();
		Assert.Equal(PlatformStatus.Initalized, Platform.Current.Status);
		// The achievement is unlocked before a second Platform.Initialize, so still finding it
		// achieved shows that the repeat call leaves the platform's state in place.
		Platform.Current.UnlockAchievement((AchievementID)0);
		Platform.Initialize();
		Assert.True(Platform.Current.GetAchievements()[0].achieved);
		// GAME must not exist yet; it only appears once the intro has run its course.
		Assert.Null(GameObject.Find("GAME"));

		// 7.6 seconds of engine time carries the intro through to 01_gameInit.
		Engine.RunSeconds(7.6f);
		Assert.Equal("01_gameInit", SceneManager.GetActiveScene().name);
		GameObject game = GameObject.Find("GAME");
		Assert.NotNull(game);

		SceneManager.LoadScene("00_gameReset");
		Engine.Run(3);
		// A destroyed UnityEngine.Object converts to false, so this shows the reset destroyed the
		// old GAME while a new one was found.
		Assert.False(game);
		Assert.NotNull(GameObject.Find("GAME"));
		Assert.Equal("01_gameInit", SceneManager.GetActiveScene().name);
		TestHost.AssertClean();
	}

	static void Save(int slot, string name)
	{
		saveGameBlock block = new saveGameBlock();
		block.slot = slot;
		block.slotName = name;
		PlayerPrefs.SetString("Slot_" + slot, JsonUtility.ToJson(block));
	}

	[Fact]
	public void J02_SavedSlotsGiveNamedButtonsACreateButtonAndTheMainPanel()
	{
		TestHost.Reset();
		Save(0, "Nemo");
		Save(3, "Dory");
		TestHost.OpenSlotMenu();

		// Slots 0 and 3 give buttons in slot order with no gap for the empty slots, and Create is
		// appended last.
		Assert.Equal(new[] { "Nemo", "Dory", "Create" }, Scenes.SlotLabels());
		Assert.Equal(1, GameObject.Find("Panel - Main").GetComponent<UIPanel>().alpha);
		Assert.Equal(0, GameObject.Find("Panel - CreateSlot").GetComponent<UIPanel>().alpha);
		Assert.Contains(soundPlayer.instance.channels, c => c.isPlaying && c.loop && c.clip == SparkleData.instance.data.menuBGM);
		TestHost.AssertClean();
	}

	[Fact]
	public void NoSavesOpensTheCreatePanel_CreateShowsOnlyForARealName()
	{
		TestHost.Reset();
		TestHost.OpenSlotMenu();

		Assert.Equal(new[] { "Create" }, Scenes.SlotLabels());
		Assert.Equal(1, GameObject.Find("Panel - CreateSlot").GetComponent<UIPanel>().alpha);
		Assert.Equal("TextInput_Name", UICamera.selectedObject.name);

		GameObject create = SlotMenu.Instance.createSlotButton;
		UILabel name = GameObject.Find("TextInput_Name").GetComponentInChildren<UILabel>();
		Engine.Frame();
		Assert.False(create.activeSelf);
		name.text = "Nemo";
		Engine.Frame();
		Assert.True(create.activeSelf);
		name.text = "";
		Engine.Frame();
		Assert.False(create.activeSelf);
	}
}
