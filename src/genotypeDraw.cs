/*
 * Builds a twisted strip of gene planes by copying initialObject count-1 times, each copy shifted
 * 0.1 along x and turned 15 more degrees around x. It then colors each plane's two dots from the
 * player's genotype and level. The strip spins slowly, and while mouseOver is set it eases back to
 * its start rotation.
 */
using UnityEngine;
using System.Collections.Generic;

public class genotypeDraw : MonoBehaviour 
{
	public int count = 25;
	public float rotationSpeed = 5;
	public GameObject initialObject;
	List<GameObject> planes = new List<GameObject>();
	List<Material> dotMaterials = new List<Material>();
	public bool mouseOver;
	Quaternion baseRotation;

	void Start ()
	{
		baseRotation = transform.rotation;

		Vector3 pos = initialObject.transform.localPosition;
		Vector3 rot = initialObject.transform.localRotation.eulerAngles;

		planes.Add(initialObject);
		dotMaterials.Add(initialObject.transform.Find("geneDot1").GetComponent<Renderer>().material);
		dotMaterials.Add(initialObject.transform.Find("geneDot2").GetComponent<Renderer>().material);

		for (int i = 1; i < count; i++)
		{
			pos.x += .1f;
			rot.x += 15;
			GameObject g = Instantiate(initialObject, Vector3.zero, Quaternion.identity);
			g.transform.parent = transform;
			g.transform.localPosition = pos;
			g.transform.localRotation = Quaternion.Euler(rot);
			planes.Add(g);
			dotMaterials.Add(g.transform.Find("geneDot1").GetComponent<Renderer>().material);
			dotMaterials.Add(g.transform.Find("geneDot2").GetComponent<Renderer>().material);
		}

		updateGeneDots();
	}
	
	void Update () 
	{
		if (!mouseOver)
			transform.Rotate(Time.deltaTime*rotationSpeed, 0, 0);
		else
			transform.rotation = Quaternion.Lerp(transform.rotation, baseRotation, Time.deltaTime*10);
	}

	public void updateGeneDots()
	{
		int c = 0;
		// The dot index c runs two per plane. A dot below the player's level takes its genotype
		// color when one exists and otherwise stays white, and any dot at or beyond the level
		// turns black. With level 3 and 5 genes, dots 0 to 2 get gene colors and dots 3 onward are
		// black.
		for (int i = 0; i < dotMaterials.Count; i++)
		{
			Material m = dotMaterials[i];
			m.SetColor("_Color", Color.white);

			if (SparkleGameManager.instance.currentGameBlock.player.genotype.Count > c)
			{
				if (c < SparkleGameManager.instance.currentGameBlock.player.level)
				{
					m.SetColor("_Color", SparkleGameManager.instance.currentGameBlock.player.genotype[c].color);
				}
			}
			if (c+1 > SparkleGameManager.instance.currentGameBlock.player.level)
			{
				m.SetColor("_Color", Color.black);
			}

			c++;
		}
	}
}
