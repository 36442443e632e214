/*
 * Turns on as many star objects as the rarity asks for and can hide itself when the rarity is
 * zero.
 */
using UnityEngine;

public class RarityIndicator : MonoBehaviour 
{
  public GameObject[] stars;
  public bool hideIfZero = true;

  private int mRarity;
  public int rarity 
  {
    get
    {
      return mRarity;
    }
    set
    {
      mRarity = value;
      for(int i=0; i < stars.Length; i++)
      {
        // Star i is shown when rarity - 2 >= i: rarity 3 shows stars 0 and 1, and rarity 1 or
        // below shows none.
        stars[i].SetActive(mRarity-2 >= i);
      }
      // Rarity 1 keeps the indicator visible with no stars; only rarity 0 hides it, and only when
      // hideIfZero is set.
      if (mRarity == 0 && hideIfZero)
      {
        gameObject.SetActive(false);
      }
      else
      {
        gameObject.SetActive(true);
      }
    }
  }

  void Start () 
  {

  }    
}
