/*
 * Plays the child audio source and the child particle system found in Awake, skipping whichever is
 * missing.
 */
#region Using

using UnityEngine;

#endregion


public class EffectController : MonoBehaviour
{
    #region Fields

    private ParticleSystem particle;

    private AudioSource audioSource;

    #endregion

    #region Methods

    private void Awake()
    {
        this.particle = this.GetComponentInChildren<ParticleSystem>();
        this.audioSource = this.GetComponentInChildren<AudioSource>();
    }

    public void Play()
    {
        if (this.audioSource)
        {
            // Volume is read from the current settings on every play, so a settings change applies
            // to the next effect.
            audioSource.volume = SparkleSettingsManager.instance.currentSettings.volume;
            this.audioSource.Play();
        }

        if (this.particle)
        {
            this.particle.Play();
        }
    }

    #endregion
}
