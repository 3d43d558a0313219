/*
 * Flips a group of sphere colliders and a shield renderer between two states on each
 * toggleElements call. The first call disables the colliders and shows the shield, and the next
 * call re-enables them and hides it. A cached SCENE transform is exposed statically, and
 * HPOIsVisible reports whether the shield renderer is set and currently seen by a camera.
 */
using UnityEngine;
using System.Collections.Generic;

public class HPOStunSwitcher : MonoBehaviour
{
	public List<SphereCollider> collectables = new List<SphereCollider>();
	List<SparkleCollectable> collects = new List<SparkleCollectable>();

	public Renderer shieldRenderer;

	static Transform _scene;
	
	public static Transform Scene
	{
		get
		{
			// Searches again on each access until an object named SCENE exists, and then reuses
			// the cached transform.
			if (_scene == null)
			{
				GameObject g = GameObject.Find("SCENE");
				if (g)
				{
					_scene = g.transform;
				}
			}
			
			return _scene;
		}
	}

	bool on = true;

	void Start ()
	{
		for (int i = 0; i < collectables.Count; i++)
		{
			// Null entries are skipped, as toggleElements skips them.
			if (collectables[i] == null)
				continue;
			collects.Add(collectables[i].GetComponent<SparkleCollectable>());
		}
	}

	public void toggleElements ()
	{
		for (int i = 0; i < collectables.Count; i++)
		{
			SphereCollider sp = collectables[i];
			if (on && sp != null)
            {
                sp.enabled = false;
                if (Debugger.Verbose)
				{
					Debug.Log("Turning elements on");
				}
            }
			else if (!on && sp != null)
			{
                sp.enabled = true;
                if (Debugger.Verbose)
				{
					Debug.Log("Turning elements off");
				}
            }
		}

		if (on)
		{
			shieldRenderer.enabled = true;
		}
		else
		{
			shieldRenderer.enabled = false;
		}
		on = !on;
	}

	public bool HPOIsVisible()
	{
		if (shieldRenderer && shieldRenderer.isVisible)
		{
			return true;
		}
		return false;
	}
}
