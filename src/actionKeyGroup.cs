/*
 * Serializable action categories, ranging from object and animator actions to waits, fades and
 * transforms.
 */
using System;

[Serializable]
public enum actionKeyGroup
{
    gameObject,
    mecanim,
    audio,
    dialogueSystem,
    sparkleGame,
    callActionChain,
    wait,
    particles,
    switchOperations,
    ScreenFader,
    transform
}
