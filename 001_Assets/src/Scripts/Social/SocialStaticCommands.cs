/*
 * Removes, in place, later entries whose getId equals an earlier one, keeping first occurrences,
 * and returns the same list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class SocialStaticCommands
{
	public static List<T> CheckDuplicationsInList<T>(List<T> checkList) where T : BasicUserData
	{
		for (int i = 0; i < checkList.Count; i++)
		{
			for (int j = i + 1; j < checkList.Count; j++)
			{
				if (checkList[i].getId().Equals(checkList[j].getId()))
				{
					checkList.RemoveAt(j);
					// Stepping j back rechecks the element that shifted into the removed slot.
					j--;
				}
			}
		}

		return checkList;
	}
}
