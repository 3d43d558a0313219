/*
 * Fades the alpha of the materials on registered renderers toward 1 or 0; the code changes no
 * size. Each instance adds itself to a shared static list on Awake. The static SizeUp and SizeDown
 * then step through that list, drop destroyed entries, ease each instance's own alpha with Lerp
 * scaled by Time.deltaTime, and write that alpha into every material colour.
 */
using System.Collections.Generic;
using UnityEngine;


// SizeController
public class SizeController : MonoBehaviour
{
	public Renderer _renderer;
	
	static List<SizeController> _instances = new List<SizeController>();
	
	private float _alpha = 1;
	
	
	#region MonoBehaviour
	
	
	// awake
	private void Awake()
	{
		_instances.Add(this);
		_renderer = GetComponentInChildren<Renderer>();
	}
	
	#endregion


	public static void SizeUp(float time)
	{
		for(int i = 0; i < _instances.Count; i++)
		{
			if (_instances[i] == null)
			{
				// Removing at i and then decrementing i keeps the loop from skipping the entry
				// that shifts into slot i.
				_instances.RemoveAt(i--);
				continue;
			}
			
			if (_instances[i]._alpha >= 1)
				continue;
			
			// For example, alpha 0.5 with time 2 and deltaTime 0.1 gives t 0.2, so the new alpha
			// is 0.5 + (1 - 0.5) * 0.2 = 0.6.
			_instances[i]._alpha = Mathf.Lerp(_instances[i]._alpha, 1, time * Time.deltaTime);
					
					
			if (_instances[i]._renderer)
				for(int j = 0; j < _instances[i]._renderer.materials.Length; j++)
				{
					try
					{
						Color col = _instances[i]._renderer.materials[j].color;
						col.a = _instances[i]._alpha;
						
						_instances[i]._renderer.materials[j].color = col;
					}
					catch
					{}
				}
		}
	}


	public static void SizeDown(float time)
	{
		for(int i = 0; i < _instances.Count; i++)
		{
			if (_instances[i] == null)
			{
				_instances.RemoveAt(i--);
				continue;
			}
			
			
			if (_instances[i]._alpha <= 0)
				continue;
			
			
			_instances[i]._alpha = Mathf.Lerp(_instances[i]._alpha, 0, time * Time.deltaTime);
					
					
			if (_instances[i]._renderer)
			for(int j = 0; j < _instances[i]._renderer.materials.Length; j++)
			{
				Color col = _instances[i]._renderer.materials[j].color;
				col.a = _instances[i]._alpha;
				
				_instances[i]._renderer.materials[j].color = col;
			}
		}
	}
}
