/*
 * Records the AudioSource's starting volume and picks a Music or SFX volume key; it removes itself
 * if there is no AudioSource, or on its first Update when oneTimeAdjust is set.
 */
using UnityEngine;

public class TMP_realitimeVolumeAdjust : MonoBehaviour
{
	private AudioSource audioSource;
	public audioSourceType _type = audioSourceType.SFX;
	private string volumeKey = string.Empty;
	public float basicVolume = 1;
	public bool oneTimeAdjust = false;

	private void Start()
	{
		audioSource = gameObject.GetComponent<AudioSource>();
		if (audioSource == null)
		{
			Destroy(this);
			return;
		}

		// Any type other than Music falls into the SFX key.
		if (_type == audioSourceType.Music)
		{
			volumeKey = "MusicVolume";
		}
		else
		{
			volumeKey = "SFXVolume";
		}
		
		basicVolume = audioSource.volume;
	}

	void Update()
	{
		if (oneTimeAdjust)
			Destroy(this);

	}

}
