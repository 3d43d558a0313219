/*
 * Replaces a placeholder label text "Level N", for N from 0 to 9, with the first value of level
 * N's name from SparkleData, then deactivates the object during Awake.
 */
using UnityEngine;

public class labelToLVLName : MonoBehaviour
{
	void Awake()
	{
		UILabel l = gameObject.GetComponent<UILabel>();
		// Only an exact placeholder text such as "Level 3" is changed; any other text stays as it
		// is.
		if (l.text == "Level 0")
		{
			l.text = SparkleData.instance.data.levels[0].info.Name.value[0];	
		}
		if (l.text == "Level 1")
		{
			l.text = SparkleData.instance.data.levels[1].info.Name.value[0];
		}
		if (l.text == "Level 2")
		{
			l.text = SparkleData.instance.data.levels[2].info.Name.value[0];
		}
		if (l.text == "Level 3")
		{
			l.text = SparkleData.instance.data.levels[3].info.Name.value[0];
		}
		if (l.text == "Level 4")
		{
			l.text = SparkleData.instance.data.levels[4].info.Name.value[0];
		}
		if (l.text == "Level 5")
		{
			l.text = SparkleData.instance.data.levels[5].info.Name.value[0];
		}
		if (l.text == "Level 6")
		{
			l.text = SparkleData.instance.data.levels[6].info.Name.value[0];
		}
		if (l.text == "Level 7")
		{
			l.text = SparkleData.instance.data.levels[7].info.Name.value[0];
		}
		if (l.text == "Level 8")
		{
			l.text = SparkleData.instance.data.levels[8].info.Name.value[0];
		}
		if (l.text == "Level 9")
		{
			l.text = SparkleData.instance.data.levels[9].info.Name.value[0];
		}

		// The object is deactivated whether or not the text matched a placeholder.
		gameObject.SetActive(false);
	}
}
