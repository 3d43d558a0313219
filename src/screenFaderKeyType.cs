/*
 * Serializable screen fader actions; the only one is blinking the screen.
 */
using System;
using UnityEngine;

[Serializable]
public enum screenFaderKeyType
{
    BlinkScreen
}
