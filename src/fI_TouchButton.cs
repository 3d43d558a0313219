using UnityEngine;

/// <summary>
/// Swaps the GUITexture beside it to hoverTexture while InputManager reads key as pressed.
/// </summary>
public class fI_TouchButton : MonoBehaviour 
{
	public Texture2D normalTexture;
	public Texture2D hoverTexture;
	public string key;
	
	private GUITexture gTexture;
	
	void Start () 
	{
		gTexture = GetComponent<GUITexture>();
	}
	
	void Update () 
	{
		if(InputManager.instance.GetInput(key))
		{
			gTexture.texture = hoverTexture;
		}
		else
		{
			gTexture.texture = normalTexture;
		}
	}
}
