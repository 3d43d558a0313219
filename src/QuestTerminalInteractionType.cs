/*
 * Serializable choice between trigger entry and trigger exit.
 */
using System;

[Serializable]
public enum questTerminalInteractionType
{
    OnTriggerEnter,
    OnTriggerExit
}
