/*
 * On each enable, button i is shown only if i appears in the current game block's unlocked levels.
 * For example, unlocked {0, 2} shows buttons 0 and 2 and hides the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


// WorldButtonsRoot
public class WorldButtonsRoot : MonoBehaviour
{	
	public UIButton[] buttons;
	
	private void OnEnable()
	{
		
		List<int> unlock =  SparkleGameManager.instance.currentGameBlock.unlockedLevels;

		
		for (int i = 0; i < buttons.Length; i++)
		{
			if (unlock.Contains(i))
				buttons[i].gameObject.SetActive(true);
			else
				buttons[i].gameObject.SetActive(false);
		}
	}
}
