/*
 * Checks soundPlayer: one-shot sounds scaled by their own and the settings volume, looping music
 * changed with a fade, and what happens when every channel is busy. The constructor resets the
 * host and runs 01_gameInit for two frames, so the menu music is already playing. Clip loads a
 * named clip and sets its length, which decides how long a one-shot channel stays busy. Channel
 * returns the playing channel for a clip, or null.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class J09SoundTests
{
	public J09SoundTests()
	{
		TestHost.Reset();
		SceneManager.LoadScene("01_gameInit");
		Engine.Run(2);
	}

	static AudioClip Clip(string name, float length)
	{
		AudioClip clip = (AudioClip)Resources.Load(name, typeof(AudioClip));
		clip.length = length;
		return clip;
	}

	static AudioSource Channel(AudioClip clip)
	{
		return soundPlayer.instance.channels.FirstOrDefault(c => c.isPlaying && c.clip == clip);
	}

	[Fact]
	public void J09_SoundPlaysAtSettingsVolumeAndMusicLoopsAndChangesWithAFade()
	{
		soundPlayer sound = soundPlayer.instance;
		AudioSource menu = Channel(SparkleData.instance.data.menuBGM);
		Assert.NotNull(menu);
		Assert.True(menu.loop);

		SparkleSettingsManager.instance.currentSettings.volume = 0.8f;
		audioSettings half = new audioSettings();
		half._volume = 0.5f;
		AudioClip click = Clip("click", 0.5f);
		sound.playSound(click, half, Vector3.zero);
		AudioSource played = Channel(click);
		// The settings volume 0.8 times the sound's own 0.5 gives 0.4.
		Assert.Equal(0.4f, played.volume, 3);
		Assert.False(played.loop);
		// 0.6 seconds outlasts the 0.5-second clip, so its channel has stopped.
		Engine.RunSeconds(0.6f);
		Assert.Null(Channel(click));

		AudioClip level = Clip("level1", 60);
		sound.changeMusic(level);
		Assert.True(Channel(level).loop);
		Assert.Equal(0.8f, Channel(level).volume, 3);
		Engine.RunSeconds(1);
		// One second into the change, the old menu track is part way through its fade.
		Assert.InRange(menu.volume, 0.01f, 0.99f);
		Engine.RunSeconds(1.5f);
		Assert.False(menu.isPlaying);
		Assert.True(Channel(level).isPlaying);

		sound.stopSound(level);
		Assert.Null(Channel(level));
		TestHost.AssertClean();
	}

	[Fact]
	public void ABusyChannelIsSkippedAndWithAllBusyTheSoundIsDropped()
	{
		soundPlayer sound = soundPlayer.instance;
		AudioClip longSound = Clip("long", 10);
		// Count − 1 long sounds plus the looping menu music fill every channel.
		for (int i = 0; i < sound.channels.Count - 1; i++)
			sound.playSound(longSound, null, Vector3.zero);
		Assert.Equal(sound.channels.Count, sound.channels.Count(c => c.isPlaying));

		AudioClip late = Clip("late", 1);
		sound.playSound(late, null, Vector3.zero);
		Assert.Null(Channel(late));
		Assert.Equal(sound.channels.Count - 1, sound.channels.Count(c => c.clip == longSound));

		// Volume changes reach the looping channels only.
		sound.adjustingVolume(0.3f);
		// adjustingVolume sets the looping menu music to 0.3 while the one-shot long sound keeps
		// its volume of 1.
		Assert.Equal(0.3f, Channel(SparkleData.instance.data.menuBGM).volume);
		Assert.Equal(1f, Channel(longSound).volume);
		TestHost.AssertClean();
	}
}
