/*
 * Keeps the parent collectable in the game manager's shared collectables list while this renderer
 * is on screen. Becoming visible adds the parent and becoming invisible removes it.
 */
using System.Collections.Generic;
using UnityEngine;

public class SparkleCollectablePawn : MonoBehaviour
{
	public Renderer _renderer;
	
	private SparkleCollectable _parnetCol;
	private bool vis = false;
	
	
	#region MonoBehaviour
	
	
	// Start
	void Start()
	{
		_renderer = GetComponent<Renderer>();
		_parnetCol = GetComponentInParent<SparkleCollectable>();
	}
	
	
	private void OnBecameVisible()
	{
		// The Contains check keeps the parent in the list at most once.
		if (!SparkleGameManager.collectables.Contains(_parnetCol))
			SparkleGameManager.collectables.Add(_parnetCol);
	}


	private void OnBecameInvisible()
	{
		if (_parnetCol)
			SparkleGameManager.collectables.Remove(_parnetCol);
	}

	
	#endregion
	
	
	/// <summary>
	/// Returns true only when a renderer was found and Unity reports it as visible.
	/// </summary>
	public bool PawnIsVisible()
	{
		if (_renderer && _renderer.isVisible)
			return true;
		
		return false;
	}
}
