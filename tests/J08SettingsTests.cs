/*
 * Checks the options panel: defaults already stored, accept and cancel showing only while a
 * pending change differs, what accept writes to PlayerPrefs and the screen, and controller mode
 * following whether a pad is attached. OpenOptions resets the host, starts a new game, clicks the
 * pause menu's Options entry and waits a second for the panel fade. Saved parses the JSON stored
 * under the "settings" key, so asserts on it show what was persisted, not only what the manager
 * holds in memory.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class J08SettingsTests
{
	static gameSettings Saved()
	{
		return JsonUtility.FromJson<gameSettings>(PlayerPrefs.GetString("settings"));
	}

	// The game menu with the options panel opened from the pause menu's entry.
	static void OpenOptions()
	{
		TestHost.Reset();
		TestHost.NewGame();
		Scenes.Click(GameObject.Find("Button - Options_n"));
		Engine.RunSeconds(1);
	}

	[Fact]
	public void J08_DefaultsAreSavedThenAChangeIsAppliedOrDiscardedAndTheNextRunLoadsIt()
	{
		OpenOptions();
		SparkleSettingsManager s = SparkleSettingsManager.instance;
		// The stored volume is already 1 before anything is changed, so the defaults were written
		// before the panel opened.
		Assert.Equal(1f, Saved().volume);
		Assert.True(SparkleGameManager.PanelOptions.IsVisible());
		OptionsButtons buttons = UnityEngine.Object.FindObjectOfType<OptionsButtons>();
		Assert.False(buttons.accept.activeSelf);

		s.toggleChanged("option_minimap", true);
		Assert.True(buttons.accept.activeSelf);
		Assert.True(buttons.cancel.activeSelf);
		Engine.Frame();
		Scenes.Click(buttons.cancel);
		// Cancel drops the pending minimap toggle, so the current settings keep their old value.
		Assert.False(s.currentSettings.minimap);

		// Cancel went back to the main menu; Options opens again clean.
		Engine.RunSeconds(1);
		Assert.Equal(1f, SparkleGameManager.PanelMain.alpha);
		Assert.False(SparkleGameManager.PanelOptions.IsVisible());
		Scenes.Click(GameObject.Find("Button - Options_n"));
		Engine.RunSeconds(1);
		Assert.False(buttons.accept.activeSelf);
		s.volumeChanged(0.5f);
		s.resolutionChanged("1280x720");
		Engine.Frame();
		Scenes.Click(buttons.accept);
		Assert.Equal(0.5f, Saved().volume);
		Assert.Equal(new Vector2(1280, 720), Saved().resolution);
		// Accepting the resolution string also resizes the screen to 1280 by 720, not only the
		// stored vector.
		Assert.Equal(1280, Screen.width);
		Assert.Equal(720, Screen.height);
		TestHost.AssertClean();

		// The next run finds the saved settings and loads them.
		Engine.Reset();
		UICamera.ResetStatic();
		Scenes.Register();
		SceneManager.LoadScene("01_gameInit");
		Engine.Run(2);
		Assert.Equal(0.5f, SparkleSettingsManager.instance.currentSettings.volume);
		Assert.Equal(new Vector2(1280, 720), SparkleSettingsManager.instance.currentSettings.resolution);
		TestHost.AssertClean();
	}

	[Fact]
	public void ApplyShowsOnlyForARealChangeAndControllerModeFollowsThePad()
	{
		OpenOptions();
		SparkleSettingsManager s = SparkleSettingsManager.instance;
		OptionsButtons buttons = UnityEngine.Object.FindObjectOfType<OptionsButtons>();

		// Changing a value and back leaves nothing to apply.
		s.toggleChanged("option_questlog", true);
		Assert.True(buttons.accept.activeSelf);
		// Setting the toggle back to its original value hides both buttons again, since nothing
		// differs any more.
		s.toggleChanged("option_questlog", false);
		Assert.False(buttons.accept.activeSelf);
		Assert.False(buttons.cancel.activeSelf);

		// Asking for controller mode with no pad stays off on apply.
		Assert.False(s.currentSettings.useController);
		s.toggleChanged("option_controller", true);
		s.volumeChanged(0.9f);
		Engine.Frame();
		Scenes.Click(buttons.accept);
		// With no joystick name present, the requested controller mode is switched off when
		// applied.
		Assert.False(s.currentSettings.useController);

		// Attaching a named pad turns controller mode on in both the settings and the UI camera
		// within one frame, and an empty name list turns it off again.
		Input.SetJoystickNames("Pad");
		Engine.Frame();
		Assert.True(s.currentSettings.useController);
		Assert.True(UICamera.current.useController);
		Input.SetJoystickNames("");
		Engine.Frame();
		Assert.False(s.currentSettings.useController);
		Assert.False(UICamera.current.useController);
		TestHost.AssertClean();
	}
}
