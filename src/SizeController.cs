using System.Collections.Generic;
using UnityEngine;


// SizeController
public class SizeController : MonoBehaviour
{
	public Renderer _renderer;
	
	/// <summary>
	/// Every instance registers in Awake. Destroyed ones are pruned lazily by SizeUp and SizeDown.
	/// </summary>
	static List<SizeController> _size = new List<SizeController>();
	
	private float _alpha = 1;
	
	
	#region MonoBehaviour
	
	
	// awake
	private void Awake()
	{
		_size.Add(this);
		_renderer = GetComponentInChildren<Renderer>();
	}
	
	#endregion


	public static void SizeUp(float time)
	{
		for(int i = 0; i < _size.Count; i++)
		{
			if (_size[i] == null)
			{
				// Stepping i back keeps the loop on the element that moved into this slot.
				_size.RemoveAt(i--);
				continue;
			}
			
			if (_size[i]._alpha >= 1)
				continue;
			
			// Each call closes part of the gap to 1. For example, alpha 0.5 with time*deltaTime
			// 0.2 becomes 0.6.
			_size[i]._alpha = Mathf.Lerp(_size[i]._alpha, 1, time * Time.deltaTime);
					
					
			if (_size[i]._renderer)
				for(int j = 0; j < _size[i]._renderer.materials.Length; j++)
				{
					// Errors are swallowed per material so the remaining materials still update.
					try
					{
						Color col = _size[i]._renderer.materials[j].color;
						col.a = _size[i]._alpha;
						
						_size[i]._renderer.materials[j].color = col;
					}
					catch
					{}
				}
		}
	}


	public static void SizeDown(float time)
	{
		for(int i = 0; i < _size.Count; i++)
		{
			if (_size[i] == null)
			{
				_size.RemoveAt(i--);
				continue;
			}
			
			
			if (_size[i]._alpha <= 0)
				continue;
			
			
			_size[i]._alpha = Mathf.Lerp(_size[i]._alpha, 0, time * Time.deltaTime);
					
					
			if (_size[i]._renderer)
			for(int j = 0; j < _size[i]._renderer.materials.Length; j++)
			{
				Color col = _size[i]._renderer.materials[j].color;
				col.a = _size[i]._alpha;
				
				_size[i]._renderer.materials[j].color = col;
			}
		}
	}
}
