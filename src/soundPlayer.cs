/*
 * Pools sfxChannels child AudioSources (24 by default), built at Start from defaultSettings, and
 * plays each request on the first channel that is not playing. A request is dropped when every
 * channel is busy. The three playSound overloads share this path: a plain one, one that can force
 * looping and record the music channel, and one that also adds or removes a
 * TMP_realitimeVolumeAdjust. changeMusic fades the recorded music channel and starts the new
 * track. The singleton persists across scene loads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class soundPlayer : MonoBehaviour {

	/// <summary>
	/// Index in channels of the last source started as music; while it is -1, changeMusic skips the
	/// fade-out.
	/// </summary>
	private int musicChannelID = -1;
	public static soundPlayer instance;
	public audioSettings defaultSettings;
	/// <summary>
	/// Read once in Start; changing it later adds or removes no channels.
	/// </summary>
	public int sfxChannels = 24;
	public List<AudioSource> channels = new List<AudioSource>();

	// Use this for initialization
	void Start () {
		instance = this;
		DontDestroyOnLoad(this);
		setupChannels();
	}
	
	void setupChannels () {
		for (int i=0; i<sfxChannels; i++) {
			// Each channel is its own child object, so its position can be set per sound, and it
			// persists along with this object.
			GameObject channel = new GameObject();
			AudioSource source = channel.AddComponent<AudioSource>();
			channel.transform.parent = gameObject.transform;
			channel.transform.position = new Vector3(0, 0, 0);
			channel.name = "SFX_channel_" + i;

			source.clip = defaultSettings._clip;
			source.bypassEffects = defaultSettings._bypass;
			source.loop = defaultSettings._loop;
			source.priority = defaultSettings._priority;
			source.volume = defaultSettings._volume;
			source.pitch = defaultSettings._pitch;
			source.dopplerLevel = defaultSettings._doppler;
			source.rolloffMode = defaultSettings._rolloff;
			source.minDistance = defaultSettings._minDistance;
			source.spatialBlend = defaultSettings._panLevel;
			source.spread = defaultSettings._spread;
			source.maxDistance = defaultSettings._maxDistance;
			// The settings value is overwritten here, so every channel starts fully 2D.
			source.spatialBlend = 0.0f;
			source.panStereo = defaultSettings._2Dpan;
			source.playOnAwake = false;
			channels.Add(source);
		}
	}
	public void playSound(AudioClip clip, audioSettings settings, Vector3 _position) {
		if (settings == null) {
			settings = defaultSettings;
		}
		// Vector3.zero means no position was given, so the sound is placed at the current player
		// if there is one; a request made at the world origin is moved too.
		if (_position == Vector3.zero) {
			if (SparkleController.currentPlayer) {
				_position = SparkleController.currentPlayer.transform.position;
			} else {
				_position = Vector3.zero;
			}
		}
		// The first idle source wins and break ends the scan, so at most one channel starts, or
		// none if all are busy.
		foreach(AudioSource source in channels) {
			if (source.isPlaying == false) {
				// An adjuster left from an earlier use of this channel is removed, so this plain
				// sound keeps the volume set below.
				var volKeeper = source.gameObject.GetComponent<TMP_realitimeVolumeAdjust>();
				if (volKeeper != null)
				{
					Destroy(volKeeper);
				}
				source.clip = clip;
				source.bypassEffects = settings._bypass;
				source.loop = settings._loop;
				source.priority = settings._priority;
				// Final volume is the per-sound volume times the global setting, e.g. 0.8 × 0.5 =
				// 0.4.
				source.volume = settings._volume * SparkleSettingsManager.instance.currentSettings.volume;
				source.pitch = settings._pitch;
				source.dopplerLevel = settings._doppler;
				source.rolloffMode = settings._rolloff;
				source.minDistance = settings._minDistance;
				source.spatialBlend = 0.0f;
				source.spread = settings._spread;
				source.maxDistance = settings._maxDistance;
				source.spatialBlend = 0.0f;
				source.panStereo = settings._2Dpan;
				source.gameObject.transform.position = _position;
				// Only this overload re-enables a disabled channel; the other two call Play on it
				// as it is.
				if (source.enabled == false)
					source.enabled = true;
				source.Play();
				break;
			}
		}
	}
	/// <summary>
	/// isMusic forces looping whatever the settings say and records the channel for changeMusic;
	/// both branches compute the same volume.
	/// </summary>
	public void playSound(AudioClip clip, audioSettings settings, Vector3 _position, bool isMusic) {
		if (settings == null) {
			settings = defaultSettings;
		}
		if (_position == Vector3.zero) {
			if (SparkleController.currentPlayer)
			{
				_position = SparkleController.currentPlayer.transform.position;
			}
			else
			{
				_position = Vector3.zero;
			}
		}
		foreach(AudioSource source in channels) {
			if (source.isPlaying == false) {
				var volKeeper = source.gameObject.GetComponent<TMP_realitimeVolumeAdjust>();
				if (volKeeper != null)
				{
					Destroy(volKeeper);
				}
				
				source.clip = clip;
				source.bypassEffects = settings._bypass;
				source.loop = settings._loop;
				source.priority = settings._priority;
				
				if (isMusic)
				{
					source.loop = true;
					source.volume = settings._volume * SparkleSettingsManager.instance.currentSettings.volume;
					musicChannelID = channels.IndexOf(source);
				}
				else
				{
					source.volume = settings._volume * SparkleSettingsManager.instance.currentSettings.volume;
				}
				source.pitch = settings._pitch;
				source.dopplerLevel = settings._doppler;
				source.rolloffMode = settings._rolloff;
				source.minDistance = settings._minDistance;
				source.spatialBlend = settings._panLevel;
				source.spread = settings._spread;
				source.maxDistance = settings._maxDistance;
				// The _panLevel value set just above is overwritten with 0 here as well.
				source.spatialBlend = 0.0f;
				source.panStereo = settings._2Dpan;
				source.gameObject.transform.position = _position;
				source.Play();
				break;
			}
		}
	}
	/// <summary>
	/// Unlike the other overloads, this one strips no adjuster before playing. After Play it adds
	/// one and sets its category when realtime is true, or destroys any existing one when it is
	/// false.
	/// </summary>
	public void playSound(AudioClip clip, audioSettings settings, Vector3 _position, bool isMusic, bool realtime) {
		if (settings == null) {
			settings = defaultSettings;
		}
		if (_position == Vector3.zero) {
			if (SparkleController.currentPlayer)
			{
				_position = SparkleController.currentPlayer.transform.position;
			}
			else
			{
				_position = Vector3.zero;
			}
		}
		foreach(AudioSource source in channels) {
			if (source.isPlaying == false) {
				source.clip = clip;
				source.bypassEffects = settings._bypass;
				source.loop = settings._loop;
				source.priority = settings._priority;
				if (isMusic)
				{
					source.loop = true;
					source.volume = settings._volume * SparkleSettingsManager.instance.currentSettings.volume;
					musicChannelID = channels.IndexOf(source);
				}
				else
				{
					source.volume = settings._volume * SparkleSettingsManager.instance.currentSettings.volume;
				}
				source.pitch = settings._pitch;
				source.dopplerLevel = settings._doppler;
				source.rolloffMode = settings._rolloff;
				source.minDistance = settings._minDistance;
				source.spatialBlend = settings._panLevel;
				source.spread = settings._spread;
				source.maxDistance = settings._maxDistance;
				source.spatialBlend = 0.0f;
				source.panStereo = settings._2Dpan;
				source.gameObject.transform.position = _position;
				source.Play();

				if (realtime)
				{
					TMP_realitimeVolumeAdjust rva = source.gameObject.GetComponent<TMP_realitimeVolumeAdjust>();
					if (rva == null)
					{
						// AddComponent defers the new component's Start, so the _type set below is
						// already in place when Start picks the volume key.
						rva = source.gameObject.AddComponent<TMP_realitimeVolumeAdjust>();
					}
					
					if (isMusic)
					{
						rva._type = audioSourceType.Music;
					}
					else
					{
						rva._type = audioSourceType.SFX;
					}
				}
				else
				{
					var rva = source.gameObject.GetComponent<TMP_realitimeVolumeAdjust>();
					if (rva != null)
					{
						Destroy(rva);
					}
				}
				
				break;
			}

		}
	}

	/// <summary>
	/// Stops every channel that holds this clip; the clip stays assigned.
	/// </summary>
	public void stopSound(AudioClip clip) {
		foreach(AudioSource source in channels) {
			if (source.clip == clip) {
				source.Stop();
			}
		}
	}
	/// <summary>
	/// Fades only the first channel found with this clip, and does nothing if none match.
	/// </summary>
	public void stopSoundSmoothly(AudioClip clip) {
		AudioSource audioSource = null;
		foreach(AudioSource source in channels) {
			if (source.clip == clip) {
				audioSource = source;
				break;
			}
		}
		if (audioSource != null)
			StartCoroutine(stoppingSound(clip, audioSource));
	}
	IEnumerator stoppingSound(AudioClip clip, AudioSource source) {
		var rva = source.gameObject.GetComponent<TMP_realitimeVolumeAdjust>();
		if (rva != null)
		{
			Destroy(rva);
		}
		// Volume falls 0.5 per second: from 1 at 60 fps it drops about 0.0083 a frame and reaches
		// 0 after about 2 seconds. The next playSound on the channel sets the volume again.
		while (source.volume > 0) {
			source.volume -= 0.5f * Time.deltaTime;
			yield return null;
		}
		source.Stop();
		
	}
	/// <summary>
	/// The old channel is still playing while it fades, so the new track always takes a different
	/// idle channel, and the isMusic overload records that channel.
	/// </summary>
	public void changeMusic(AudioClip music) {
		if (musicChannelID >= 0)
			StartCoroutine(stoppingSound(channels[musicChannelID].clip, channels[musicChannelID]));
		playSound(music, defaultSettings, Vector3.zero, true);
	}
	/// <summary>
	/// Sets the raw volume of every looping channel, music or effect, to v with no per-sound
	/// factor.
	/// </summary>
	public void adjustingVolume(float v)
	{
		foreach (var source in channels)
		{
			if (source.loop)
			{
				source.volume = v;
			}
		}
	}

}

/// <summary>
/// Per-sound parameters that playSound copies onto a channel; _clip is used only when the channels
/// are first built.
/// </summary>
[System.Serializable]
public class audioSettings
{
	public AudioClip _clip;
	public bool _bypass = false;
	public bool _loop = false;
	public int _priority = 128;
	public float _volume = 1;
	public float _pitch = 1;
	public float _spread = 0;
	public float _doppler = 1;
	public AudioRolloffMode _rolloff = AudioRolloffMode.Linear;
	public float _minDistance = 10;
	public float _panLevel = 1;
	public float _2Dpan = 0;
	public float _maxDistance = 30;
}
