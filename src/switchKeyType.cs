/*
 * Serializable switch operations: plus, minus or set.
 */
using System;

[Serializable]
public enum switchKeyType
{
    plus,
    minus,
    set
}
