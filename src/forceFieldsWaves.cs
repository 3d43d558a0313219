/*
 * Switches child force fields between wavesForce and zero strength on a timer, counting only while
 * the game is unpaused. Each frame it eases a shared FX color, read from the first renderer and
 * written to all renderers: toward the base color while forcing and toward lerpColor while calm.
 */
using UnityEngine;
using System.Collections.Generic;

public class forceFieldsWaves : MonoBehaviour
{
	SparkleForceField[] fields;
	public float forceTime = 5f;
	public float calmTime = 8f;
	public float wavesForce = 150;
	float remainingForceTime;
	float remainingCalmTime;
	bool forcing;
	
	public List<Renderer> fxRenderers = new List<Renderer>();	
	Color baseColor = Color.white;
	public Color lerpColor = Color.white;
	
	public string colorPropertName = "Color";
	
	void Start () 
	{
		fields = transform.GetComponentsInChildren<SparkleForceField>();
		
		baseColor = fxRenderers[0].material.GetColor(colorPropertName);
		
		forcing = false;
		remainingForceTime = forceTime;
		remainingCalmTime = forceTime;
		
		// Fields keep their authored strength until here, so this first toggle turns on any field
		// at zero. The forcing flag ends up set by the last field handled.
		toggleForces();
	}
	
	void Update () 
	{
		if (!SparkleGameManager.instance.isGamePaused)
		{
			Run();
		}
		
		Color c = fxRenderers[0].material.GetColor(colorPropertName);
		
		if (forcing)
		{
			c = Color.Lerp(c, baseColor, Time.deltaTime);
		}
		else if (!forcing)
		{
			c = Color.Lerp(c, lerpColor, Time.deltaTime*2);
		}
		
		for (int i = 0; i < fxRenderers.Count; i++)
		{
			Renderer r = fxRenderers[i];
			r.material.SetColor(colorPropertName, c);
		}
	}

	void toggleForces()
	{
		for (int i = 0; i < fields.Length; i++)
		{
			SparkleForceField fi = fields[i];
			if (fi._strength == 0)
			{
				forcing = true;
				fi._strength = wavesForce;
			}
			else
			{
				forcing = false;
				fi._strength = 0;
			}
					
		}
	}
	
	void Run()
	{
		if (forcing)
		{
			// The phase switches on the first frame after the remaining time reaches zero or
			// below.
			if (remainingForceTime > 0)
			{
				remainingForceTime -= Time.deltaTime;
			}
			else
			{
				toggleForces();
				remainingForceTime = forceTime;
			}
		}
		else
		{
			if (remainingCalmTime > 0)
			{
				remainingCalmTime -= Time.deltaTime;
			}
			else
			{
				toggleForces();
				remainingCalmTime = calmTime;
			}
		}
	}
}
