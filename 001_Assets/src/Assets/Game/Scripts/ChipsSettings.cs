/*
 * Global switches for diagonal matching and for which chip colors are enabled; red lightning chips
 * start disabled.
 */
using UnityEngine;

public static class ChipsSettings
{
    public static bool diagonalMatching = true;

    public static bool blueChipsEnabled = true;

    public static bool greenChipsEnabled = true;

    public static bool purpleChipsEnabled = true;

    public static bool redChipsEnabled = true;
    public static bool redLightningChipsEnabled = false;

    public static bool yellowChipsEnabled = true;
}
