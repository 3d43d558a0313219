/*
 * Once, on the first frame that has a quest name, sets that quest's ValueTarget to this object's
 * child count. The count is optionally added to the existing target and optionally copied to
 * ValueCurrent, and then the quest manager is reinitialized.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;

public class childrenAsQuestTarget : MonoBehaviour
{
	public string questName = string.Empty;
	public bool sum;
	bool used;
	public bool changeCurrentToo;
	
	void Update()
	{
		if (questName != string.Empty && !used)
		{
			int valueTarget = transform.childCount;
			if (sum)
			{
				valueTarget += DialogueLua.GetItemField(questName, "ValueTarget").AsInt;
			}
			DialogueLua.SetItemField(questName, "ValueTarget", valueTarget);
			if (changeCurrentToo)
			{
				DialogueLua.SetItemField(questName, "ValueCurrent", valueTarget);
			}
			SparkleQuestManager.instance.initialize(-1);
			used = true;
		}
	}
}
