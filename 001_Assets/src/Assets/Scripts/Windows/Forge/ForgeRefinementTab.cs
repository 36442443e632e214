/*
 * Drives the forge refinement panel: the player picks an item, pays metal (plus teeth for held
 * stats) to roll a new set of secondary stats, compares them row by row with the current ones, and
 * can save them onto the item. The selectedItem setter, Start and the refine and save clicks all
 * lead into rebuilds of the two stat lists, the hold cost and the button states. afterParams holds
 * the rolled, unsaved stats and is emptied whenever the item changes or a roll is saved. holdPrice
 * is recomputed from the item's isHold flags before the buttons are refreshed.
 */
using System.Collections.Generic;
using taltalia.enums;
using UnityEngine;
using UnityEngine.UI;

public class ForgeRefinementTab : MonoBehaviour
{
   public ItemProfile selectedItem
   {
      get
      {
         return mSelectedItem;
      }
      set
      {
         // Hold flags live on the item's own stat objects, so they are cleared on the outgoing
         // item; otherwise selecting it again later would still charge teeth for them.
         if (mSelectedItem != null)
         {
            foreach (var secondParam in mSelectedItem.secondParams)
            {
               secondParam.isHold = false;
            }
         }

         mSelectedItem = value;
         // A fresh list discards any roll made for the previous item, which also disables the save
         // button.
         afterParams = new List<ItemProfile.ItemSecondParam>();
         UpdateSelectedItem();
      }
   }

   public GameObject unselectedIcon;
   public GameObject icon;
   public GameObject iconImage;
   public Text itemTitle;

   public ScrollRect beforeParamsScroll;
   public GameObject beforeParamObject;
   public ScrollRect afterParamsScroll;
   public GameObject afterParamObject;

   public Text holdLabel;

   public GameObject unselectedRefineButton;
   public GameObject disabledRefineButton;
   public GameObject enabledRefineButton;
   public Text unselectedRefineLabel;
   public Text selectedRefineLabel;

   public Text saveButtonLabel;

   public Text attackText;
   public Text hpText;
   public GameObject disabledSaveButton;
   public GameObject enabledSaveButton;
   public GameObject resourceIcon;

   private ItemProfile mSelectedItem;

   /// <summary>
   /// These lists hold only the clones of the row templates; each template always shows row 0 and
   /// is never stored here.
   /// </summary>
   private List<GameObject> beforeParamObjects = new List<GameObject>();
   private List<GameObject> afterParamObjects = new List<GameObject>();

   private List<ItemProfile.ItemSecondParam> afterParams = new List<ItemProfile.ItemSecondParam>();
   /// <summary>
   /// Teeth cost of the currently held stats, recomputed by UpdateHoldPrice and charged on refine
   /// as a truncated int.
   /// </summary>
   private float holdPrice;

   private void Start()
   {
      
      // Only the template is subscribed here; clones are subscribed when created and unsubscribed
      // before being destroyed.
      beforeParamObject.GetComponent<ForgeRefinementParamItem>().OnSelect += OnBeforeParamSelect;
      UpdateSelectedItem();
   }

   private void OnDestroy()
   {
      // Going through the setter clears the hold flags on the item, so they do not persist after
      // the panel is gone.
      selectedItem = null;
   }

   private void UpdateBeforeParams()
   {
      while (beforeParamObjects.Count > 0)
      {
         beforeParamObjects[0].GetComponent<ForgeRefinementParamItem>().OnSelect -= OnBeforeParamSelect;
         Destroy(beforeParamObjects[0]);
         beforeParamObjects.RemoveAt(0);
      }

      // The template is hidden and emptied first, so no item, or an item with no stats, shows no
      // rows.
      beforeParamObject.GetComponent<ForgeRefinementParamItem>().secondParam = null;
      beforeParamObject.SetActive(false);

      if (mSelectedItem != null)
      {
         // Row i always shows secondParams[i], so clone i-1 in beforeParamObjects is the row for
         // stat i, which UpdateView relies on.
         for (int i = 0; i < mSelectedItem.secondParams.Count; i++)
         {
            if (i == 0)
            {
               beforeParamObject.SetActive(true);
               beforeParamObject
                  .GetComponent<ForgeRefinementParamItem>()
                  .secondParam = mSelectedItem.secondParams[i];
               IsAfterValueGreater(beforeParamObject.GetComponent<ForgeRefinementParamItem>(), 0);
            }
            else
            {
               var newParamObject = Instantiate(beforeParamObject);
               newParamObject.name = "Item" + i;
               newParamObject.transform.SetParent(beforeParamObject.transform.parent, false);
               newParamObject.GetComponent<ForgeRefinementParamItem>().secondParam = mSelectedItem.secondParams[i];
               newParamObject.GetComponent<ForgeRefinementParamItem>().OnSelect += OnBeforeParamSelect;
               beforeParamObjects.Add(newParamObject);
               
               IsAfterValueGreater(newParamObject.GetComponent<ForgeRefinementParamItem>(), i);
            }
         }
      }

      // Scrolling turns on only past three clones, i.e. from five rows up (template plus four
      // clones).
      beforeParamsScroll.enabled = beforeParamObjects.Count > 3;
   }

   /// <summary>
   /// Sets a before-row's button type: true when there is no rolled stat at that index or its kind
   /// differs, otherwise true only if the rolled value is higher. Example: current value 10 against
   /// a rolled stat of the same kind at 12 gives true; at 8 gives false.
   /// </summary>
   private void IsAfterValueGreater(ForgeRefinementParamItem neededItem, int index)
   {
      if (afterParams.Count > index && afterParams.Count != 0)
      {
         if (mSelectedItem.secondParams[index].kind == afterParams[index].kind)
         {
            var isLess = mSelectedItem.secondParams[index].value < afterParams[index].value;
            neededItem.UpdateButtonType(isLess);
         }
         else
         {
            neededItem.UpdateButtonType(true);
         }
      }
      else
      {
         neededItem.UpdateButtonType(true);
      }
   }

   /// <summary>
   /// Mirrors UpdateBeforeParams for the rolled stats, but its rows get no select handler.
   /// </summary>
   private void UpdateAfterParams()
   {
      while (afterParamObjects.Count > 0)
      {
         Destroy(afterParamObjects[0]);
         afterParamObjects.RemoveAt(0);
      }

      afterParamObject.GetComponent<ForgeRefinementParamItem>().secondParam = null;
      afterParamObject.SetActive(false);

      if (mSelectedItem != null)
      {
         for (int i = 0; i < afterParams.Count; i++)
         {
            if (i == 0)
            {
               afterParamObject.SetActive(true);
               afterParamObject
                  .GetComponent<ForgeRefinementParamItem>()
                  .secondParam = afterParams[i];
            }
            else
            {
               var newParamObject = Instantiate(afterParamObject);
               newParamObject.name = "Item" + i;
               newParamObject.transform.SetParent(afterParamObject.transform.parent, false);
               newParamObject.GetComponent<ForgeRefinementParamItem>().secondParam = afterParams[i];
               afterParamObjects.Add(newParamObject);
            }
         }
      }

      afterParamsScroll.enabled = afterParamObjects.Count > 3;
   }

   /// <summary>
   /// Order matters: the hold price must be recomputed before UpdateButtons reads it to enable
   /// refine.
   /// </summary>
   private void UpdateSelectedItem()
   {
      UpdateBeforeParams();
      UpdateAfterParams();
      UpdateHoldPrice();
      UpdateButtons();

      if (selectedItem != null)
      {
         attackText.text = selectedItem.info.attack.ToString();
         hpText.text = selectedItem.info.hp.ToString();
      }
      else
      {
         attackText.text = string.Empty;
         hpText.text = string.Empty;
      }
   }

   /// <summary>
   /// Reorders rolled stats so a stat matching the kind of current stat i lands at index i, then
   /// fills the remaining slots with leftovers in rolled order. Example: current kinds [A, B, C],
   /// rolled [B, D, A]: the matching pass gives [A, B, null], and the leftover D fills slot 2,
   /// giving [A, B, D].
   /// </summary>
   private void SortAfterParams()
   {
      if (mSelectedItem == null) return;
      
      // nowParams is the same list object as afterParams; matched entries are nulled in place so
      // each rolled stat is placed once, and afterParams is replaced by the sorted copy at the
      // end.
      var nowParams = afterParams;
      var sortedParams = new ItemProfile.ItemSecondParam[afterParams.Count];

      for (int i = 0; i < mSelectedItem.secondParams.Count; i++)
      {
         for (int j = 0; j < nowParams.Count; j++)
         {
            if (nowParams[j] != null && nowParams[j].kind == mSelectedItem.secondParams[i].kind)
            {
               sortedParams[i] = nowParams[j];
               nowParams[j] = null;
               break;
            }
         }
      }

      for (int k = 0; k < sortedParams.Length; k++)
      {
         if (sortedParams[k] == null)
         {
            for (int i = 0; i < nowParams.Count; i++)
            {
               if (nowParams[i] != null)
               {
                  sortedParams[k] = nowParams[i];
                  nowParams[i] = null;
                  break;
               }
            }
         }
      }

      afterParams = new List<ItemProfile.ItemSecondParam>(sortedParams);
   }

   /// <summary>
   /// Re-evaluates the comparison buttons on the existing before-rows without rebuilding them, so
   /// the rows must already be built for the current item.
   /// </summary>
   private void UpdateView()
   {
      for (int i = 0; i < mSelectedItem.secondParams.Count; i++)
      {
         if (i == 0)
         {
            IsAfterValueGreater(beforeParamObject.GetComponent<ForgeRefinementParamItem>(), 0);
         }
         else
         {
            IsAfterValueGreater(beforeParamObjects[i-1].GetComponent<ForgeRefinementParamItem>(), i);
         }
      }
   }

   private void UpdateButtons()
   {
      if (mSelectedItem == null)
      {
         unselectedIcon.SetActive(true);
         icon.SetActive(false);
         itemTitle.text = string.Empty;
         unselectedRefineButton.SetActive(true);
         disabledRefineButton.SetActive(false);
         enabledRefineButton.SetActive(false);
         resourceIcon.SetActive(false);
         unselectedRefineLabel.gameObject.SetActive(true);
         unselectedRefineLabel.text = Strings.instance["forgeRefinementRefineButton"];
         selectedRefineLabel.text = string.Empty;

         disabledSaveButton.SetActive(true);
         enabledSaveButton.SetActive(false);
         saveButtonLabel.text = Strings.instance["forgeRefinementSaveStatusButton"];
      }
      else
      {
         unselectedIcon.SetActive(false);
         icon.SetActive(true);
         icon.GetComponent<Image>().sprite = SpriteLoader.instance.getSprite(SpriteType.heroItemBack, mSelectedItem.info.rarity);
         iconImage.GetComponent<Image>().sprite = SpriteLoader.instance.getSprite(SpriteType.heroItemIcon, mSelectedItem.info.id);
         itemTitle.text = ItemText.getItemName(mSelectedItem.info.id);

         // Refine needs enough metal for the reroll and enough teeth for the held stats, both
         // checked against the profile at the time of the call.
         var enabled = mSelectedItem.info.rerollPrice <= Profile.instance.metal  && holdPrice <= Profile.instance.teeth;

         unselectedRefineButton.SetActive(false);
         disabledRefineButton.SetActive(!enabled);
         enabledRefineButton.SetActive(enabled);
         resourceIcon.SetActive(true);
         unselectedRefineLabel.gameObject.SetActive(false);
         selectedRefineLabel.gameObject.SetActive(true);
         selectedRefineLabel.text = Utils.formatCountText((int) mSelectedItem.info.rerollPrice);

         // Save is offered only once a roll exists.
         disabledSaveButton.SetActive(afterParams.Count == 0);
         enabledSaveButton.SetActive(afterParams.Count > 0);
      }
   }

   /// <summary>
   /// Toggling a hold on a row changes the teeth cost, so the price and button state are refreshed.
   /// </summary>
   private void OnBeforeParamSelect(ForgeRefinementParamItem item)
   {
      UpdateHoldPrice();
      UpdateButtons();
   }

   /// <summary>
   /// Sums the hold prices of held stats in order. The first stat that would push the total past
   /// the player's teeth is released, the teeth window opens and the method returns without
   /// updating the label. Example: teeth 10 and held prices 4, 5, 3 give totals 4 and 9, then 12
   /// &gt; 10, so the third stat is released and holdPrice stays 9.
   /// </summary>
   private void UpdateHoldPrice()
   {
      holdPrice = 0;

      if (mSelectedItem != null)
      {
         foreach (var secondParam in mSelectedItem.secondParams)
         {
            if (secondParam.isHold)
            {
               holdPrice += secondParam.holdPrice;
               if (Profile.instance.teeth < holdPrice)
               {
                  holdPrice -= secondParam.holdPrice;
                  secondParam.isHold = false;
                  App.instance.windowManager.PushWindow("TeethWindow", WindowLayer.PopUp);
                  return;
               }
            }
         }
      }

      // The label shows the rounded total.
      holdLabel.text = string.Empty + (int) Mathf.Round(holdPrice);
   }

   /// <summary>
   /// Charges metal and teeth, then rolls new stats and aligns them to the current kinds so each
   /// row compares like with like. It then refreshes the before-row indicators, the after-rows and
   /// the buttons. Hold flags stay set, so the next refine charges them again.
   /// </summary>
   public void OnRefineButtonClick()
   {
      if (mSelectedItem == null)
         return;

      Profile.instance.metal -= (int) mSelectedItem.info.rerollPrice;
      SubstractHoldPrice();
      
      afterParams = mSelectedItem.GetNewSecondParams();
      SortAfterParams();
      UpdateView();
      
      UpdateAfterParams();
      UpdateButtons();
   }

   public void OnSaveButtonClick()
   {
      if (mSelectedItem == null)
         return;

      // Writes the rolled stats onto the item; the roll and holds are then reset, and
      // UpdateSelectedItem rebuilds both lists from the updated item.
      mSelectedItem.ApplySecondParams(afterParams);

      afterParams = new List<ItemProfile.ItemSecondParam>();

      foreach (var secondParam in mSelectedItem.secondParams)
      {
         secondParam.isHold = false;
      }

      UpdateSelectedItem();
   }

   private void SubstractHoldPrice()
   {
      Profile.instance.teeth -= (int) holdPrice;
   }
}
