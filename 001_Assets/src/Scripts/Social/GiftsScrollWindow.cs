/*
 * Shows the player's gifts from friends as chest plates in a horizontal scroll with page arrows,
 * five plates to a page. Start builds one SocialGiftItem per entry in the social profile and wires
 * each plate's start check and opening event back here. Opening a chest reports its detail id
 * through GiftOpens. A chest may start only when the last drag ended more than three seconds ago,
 * so releasing a drag does not also open a chest.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;

using System;

public class GiftsScrollWindow : ScrollWindowContentWithArrows
{
    private System.Collections.Generic.List<SocialGiftItem> giftList = new List<SocialGiftItem>();

    public System.Action<int> GiftOpens;

    [SerializeField]
    private SocialGiftItem giftItemPrefab;

    /// <summary>
    /// Time.fixedTime of the last drag end; it starts at 0, so chests also cannot start during the
    /// first three seconds of fixed time.
    /// </summary>
    private float endDragTime;

    private const int minGiftsCount = 5;

    void OnEnable()
    {
		base.OnEnable();
        // Subscribed on enable and removed on disable, so an inactive window leaves no handler on
        // the scroll.
        scroll.EndDrag += OnEndDrag;
    }

    void OnDisable()
    {
		base.OnDisable();
        scroll.EndDrag -= OnEndDrag;
    }

    void Start()
    {
		base.Start();
		SetAddedGifts ();
    }

    private void OnEndDrag()
    {
        endDragTime = Time.fixedTime;
    }
    
    //Метод вызывается в скролл вью при каждой прокрутке
    public void OnScrollValueChange()
    {
        var itemsCount = giftList.Count;
        // Same rounding as the friends list but with five per page: 11 plates give 10/5+1 = 3
        // pages.
        var pages = (itemsCount - 1) / minGiftsCount + 1;
		var page = (int)Mathf.Round(scroll.horizontalNormalizedPosition * (pages - 1f) + 1);
        PageChanged(page, pages);

        HideArrowsIfScrollStops();
	}

    private void SetAddedGifts()
    {
        var platesCount = 0;

        //Наш профайлер до конца непонятн...да и вобще говенный, много ошибок в цепочках
        if (Profile.instance.socialProfile.giftsFromFriends != null)
        {
            platesCount = Profile.instance.socialProfile.giftsFromFriends.Count;
        }

        for (int i = 0; i < platesCount; i++)
        {
            var gift = Profile.instance.socialProfile.giftsFromFriends[i];

            var go = UnityEngine.Object.Instantiate(giftItemPrefab.gameObject);
            var giftComp = go.GetComponent<SocialGiftItem>();

            // The handlers must be attached before SetupUser, which copies OnShouldWeStart into
            // the chest.
            giftComp.OnShouldWeStart += OnShouldWeStart;
            giftComp.ChestOpens += OnChestOpens;

            giftComp.SetupDetail(gift.ID);
            giftComp.TransformComponent.SetParent(scroll.content);
            giftComp.TransformComponent.localScale = Vector3.one;
            Vector3 pos =  giftComp.TransformComponent.localPosition;
			// Z is zeroed after parenting so the plate sits in the plane of the content.
			pos.z = 0f;
            giftComp.TransformComponent.localPosition = pos;

            giftList.Add(giftComp);

            // The user data decides whether SetupUser builds a real chest or an empty plate.
            var userData = Profile.instance.socialProfile.getFriendById(gift.FriendID);

            giftComp.SetupUser(userData);
        }
    }

    private void PageChanged(int page, int pages)
    {
		ChangeArrowsStatus(page, pages);
	}
    
    bool OnShouldWeStart()
    {
        if (Time.fixedTime > endDragTime + 3f)
        {
            return true;
        }

        return false;
    }

    private void OnChestOpens(SocialGiftItem giftItem)
    {
        // GiftOpens must be assigned by the owner before any chest opens.
        GiftOpens(giftItem.DetailID);

        // Keeps at least five plates: with 7 plates, the first two opened are removed, and any
        // plate opened after that stays as an empty slot.
        if (giftList.Count > minGiftsCount)
        {
            giftList.Remove(giftItem);

            giftItem.OnShouldWeStart -= OnShouldWeStart;
            giftItem.ChestOpens -= OnChestOpens;
            Destroy(giftItem.gameObject);
        }
    }
}
