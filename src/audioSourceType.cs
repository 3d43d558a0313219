/*
 * Serializable audio channel kinds: music or sound effects.
 */
using System;

[Serializable]
public enum audioSourceType
{
    Music,
    SFX
}
