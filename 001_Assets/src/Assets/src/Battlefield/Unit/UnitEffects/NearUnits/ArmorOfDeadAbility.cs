/*
 * Declares an empty class with no fields, methods or explicit base type.
 */
using UnityEngine;

public class ArmorOfDeadAbility
{
}
