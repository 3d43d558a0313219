/*
 * Counts calls to sub and sends a call message carrying the call string to callObject once the
 * count exactly equals HPOtargetValue.
 */
using UnityEngine;

public class SparkleHPOCounter : MonoBehaviour {

	int HPOstate = 0;
	public int HPOtargetValue = 5;
	public GameObject callObject;
	public string call = string.Empty;
	
	public void sub()
	{
		HPOstate++;
		if(HPOstate == HPOtargetValue)
			callObject.SendMessage("call", call, SendMessageOptions.DontRequireReceiver);
	}
}
