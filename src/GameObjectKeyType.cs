/*
 * Serializable game object actions: spawn, destroy, enable or disable.
 */
using System;

[Serializable]
public enum gameObjectKeyType
{
    spawn,
    destroy,
    enable,
    disable
}
