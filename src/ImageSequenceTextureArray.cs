/*
 * Cycles a texture sequence loaded from Resources onto this object's light cookie or its
 * renderer's main texture, depending on type. Textures load once in Start. Update assigns the
 * frame at frameCounter, and the PlayLoop coroutine advances that index after delay seconds.
 */
using UnityEngine;
using System.Collections;

public class ImageSequenceTextureArray : MonoBehaviour
{
	Object[] objects;
	Texture[] textures;
	int frameCounter;
	
	public sequenceType type;
	public float delay = 0.04f;
	Renderer thisRenderer;
	Light thisLight;
	
	void Start()
	{
		thisRenderer = GetComponent<Renderer>();
		thisLight = GetComponent<Light>();
		objects = Resources.LoadAll("testCausticAnimTex", typeof(Texture));
		textures = new Texture[objects.Length];
		
		for (var i = 0; i < objects.Length; i++)
		{
			textures[i] = (Texture)objects[i];
		}
	}
	
	void Update()
	{
		StartCoroutine("PlayLoop", delay);

		if (type == sequenceType.Light && thisLight != null)
		{
			thisLight.cookie = textures[frameCounter];
		}

		if (type == sequenceType.Renderer && thisRenderer != null)
		{
			thisRenderer.material.mainTexture = textures[frameCounter];
		}
	}

	IEnumerator PlayLoop(float delay)
	{
		yield return new WaitForSeconds(delay);
		// Modulo wraps the index: with 10 textures, frame 9 goes back to 0.
		frameCounter = (frameCounter + 1) % textures.Length;
		StopCoroutine("PlayLoop");
	}

	IEnumerator Play(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		if (frameCounter < textures.Length-1)
		{
			frameCounter++;
		}
		
		StopCoroutine("PlayLoop");
	}
}
