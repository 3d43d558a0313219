/*
 * Each frame sets the particle tint alpha to the panel's alpha times the tint alpha read at Start,
 * so the particles fade with the NGUI panel: a base of 0.5 with a panel at 0.4 gives 0.2.
 */
using UnityEngine;

public class syncParticleSizeWithScale : MonoBehaviour
{
	public UIPanel targetPanel;
	public ParticleSystem particle;

	Renderer _rederer;
	
	float baseAlpha = 1;
	
	void Start ()
	{
		var tempBaseColor = particle.GetComponent<Renderer>().material.GetColor("_TintColor");
		baseAlpha = tempBaseColor.a;
		
		if (particle)
			_rederer = particle.GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		var tempColor = particle.GetComponent<Renderer>().material.GetColor("_TintColor");
		tempColor.a = targetPanel.alpha * baseAlpha;
		if (!_rederer)
			_rederer = particle.GetComponent<Renderer>();
		_rederer.material.SetColor("_TintColor", tempColor);
	}
}
