/*
 * Holds the rank and points text fields for one arena rating row.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArenaRatingItem : MonoBehaviour
{
  public Text rank;
  public Text points;

  public void OnSelectItem()
  {

  }

}
