/*
 * Serializable sequence targets: a light or a renderer.
 */
using System;

[Serializable]
public enum sequenceType
{
    Light,
    Renderer
}
