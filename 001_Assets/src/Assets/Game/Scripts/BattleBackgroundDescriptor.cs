/*
 * Inspector-set shade values for the fortress background in PvE and raid battles.
 */
using UnityEngine;

public class BattleBackgroundDescriptor : MonoBehaviour
{
    public float pveFortressShade;
    public float raidFortressShade;
}
