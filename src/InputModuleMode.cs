using UnityEngine;
using System;
using Rewired;
using Rewired.UI;

/// <summary>
/// The different types of UI input modes.
/// </summary>
[Serializable]
[Flags]
public enum InputModuleMode {
    /// <summary>
    /// User interaction is totally disabled.
    /// </summary>
    Disabled = 0,
    /// <summary>
    /// Default mode.
    /// </summary>
    Default = 1,
    /// <summary>
    /// Mouse input mode.
    /// </summary>
    Mouse = 2,
    /// <summary>
    /// Touch input mode.
    /// </summary>
    Touch = 4,
    /// <summary>
    /// Gamepad input mode.
    /// </summary>
    Gamepad = 8,
    /// <summary>
    /// All modes allowed.
    /// </summary>
    All = Int32.MaxValue
}
