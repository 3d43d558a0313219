/*
 * Serializable mouse buttons: LMB, MMB and RMB.
 */
using System;

using UnityEngine;


[Serializable]
public enum mouseButtons
{	
	LMB,
	MMB,
	RMB
}
