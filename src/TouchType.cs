/*
 * Serializable touch area kinds: rect or region.
 */
using System;
using UnityEngine;

[Serializable]
public enum touchType
{
    _Rect,
    _Region
}
