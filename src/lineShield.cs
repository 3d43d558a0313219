/*
 * Draws a line from each guardian to the shield's edge, with an effect object marking the contact
 * point. Start gives every guardian a LineRenderer and spawns one effect under the scene root.
 * Update then turns this object toward each guardian in turn to find the edge point that faces it.
 */
using System.Collections.Generic;
using UnityEngine;

public class lineShield : MonoBehaviour
{
	public List<Transform> guardians = new List<Transform>();
	public Material lineMaterial;
	public GameObject lineConnectFX;
	
	private Transform _scene;
	/// <summary>
	/// Parallel to guardians and lineConnectFXs: entry i of each list belongs to the same guardian,
	/// and Update relies on that.
	/// </summary>
	private List<LineRenderer> guardiansLineRenderers = new List<LineRenderer>();
	private List<Transform> lineConnectFXs = new List<Transform>();
	private float shieldSize = 1f;

	public Color startColor = Color.white;
	public Color endColor = Color.white;
	public float startWidth = 0.5f;
	public float endWidth = 0.3f;

	// Use this for initialization
	void Start ()
	{
		foreach (var guardian in guardians)
		{
			var line = guardian.gameObject.AddComponent<LineRenderer>();
			line.material = lineMaterial;
			
			line.SetColors(startColor, endColor);
			line.SetWidth(startWidth, endWidth);
			
			guardiansLineRenderers.Add(line);
			
			var fx = Instantiate(lineConnectFX, transform.position, transform.rotation);
			lineConnectFXs.Add(fx.transform);
			fx.transform.parent = SparkleGameManager.Scene.transform;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Half the x scale is used as the shield radius, so a scale of 4 puts each line's inner
		// end 2 units from the centre.
		shieldSize = gameObject.transform.localScale.x * 0.5f;

		for (int i = 0; i < guardiansLineRenderers.Count; i++)
		{
			var renderer = guardiansLineRenderers[i];
			if (renderer != null)
			{
				var guardian = guardians[guardiansLineRenderers.IndexOf(renderer)];
				var fx = lineConnectFXs[guardiansLineRenderers.IndexOf(renderer)];
				
				renderer.SetPosition(1, guardian.position);
			
				// Turns this object itself, so its forward axis gives the direction; after the
				// loop it is left facing the last live guardian.
				transform.LookAt(guardian);
				Vector3 point = transform.position + transform.forward.normalized * shieldSize;

				renderer.SetPosition(0, point);
				fx.transform.position = point;
				fx.LookAt(guardian);
			}
			else if (lineConnectFXs[i])
			{
				// The effect of a lost guardian is destroyed; once it is gone, the check above
				// fails, so this runs only once per effect.
				Destroy(lineConnectFXs[i].gameObject);
			}
		}
	}
}
