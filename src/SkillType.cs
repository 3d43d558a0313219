using System;
using UnityEngine;

/// <summary>
/// These values are serialized by position, so inserting a value shifts the later ones.
/// </summary>
[Serializable]
public enum skillType
{
	HeadClick,
	DoubleClick
}
