/*
 * After 1.5 seconds it starts conversation T6, activates the resetTutorial's layerObject, then
 * removes itself.
 */
using UnityEngine;
using System.Collections;

public class tutorialSkillUsedChecker : MonoBehaviour {

	IEnumerator Start () {
		yield return new WaitForSeconds(1.5f);
		SparkleGame.Utilities.startConversation("T6");
		FindObjectOfType<resetTutorial>().layerObject.SetActive(true);
		Destroy(this);
	}
}
