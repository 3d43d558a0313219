/*
 * Serializable animator actions; the only one is changing state.
 */
using System;

[Serializable]
public enum mecanimKeyType
{
    changeState
}
