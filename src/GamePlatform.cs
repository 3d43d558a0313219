/*
 * Platform flags that can be combined. PC, Mac and Linux each include the Standalone bit; for
 * example PC is 1 + 2 = 3, so PC & Standalone is nonzero.
 */
using System;

[Flags]
public enum GamePlatform
{
#pragma warning disable 1591
    // default
    Standalone = 1 << 0,

    // desktop
    PC = Standalone + (1 << 1),
    Mac = Standalone + (1 << 2),
    Linux = Standalone + (1 << 3),

    // mobile
    Android = 1 << 4,
    IOS = 1 << 5,
    Blackberry = 1 << 6,
    WP8 = 1 << 7,
    Windows8 = 1 << 8,

    // steam
    Steam = 1 << 9,

    // TV
    TVOS = 1 << 10,
    Switch = 1 << 11
#pragma warning restore 1591
}
