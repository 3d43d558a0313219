/*
 * Serializable comparisons for switch tests: equal, higher or less.
 */
using System;

[Serializable]
public enum switchTestType
{
    Equal,
    Higher,
    Less
}
