/*
 * Builds a horizontal scroll of invite-progress items, one per invite from 1 up to the last value
 * in giftsForInvites. Indexes listed in giftsForInvites are set up as gifts, and items at or below
 * SendFriendInviteCount are marked finished. Scroll changes split the items into pages of six to
 * drive the arrows, while Update marks newly finished items every frame.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;

using System;

public class GiftsOrDemandScrollWindow : ScrollWindowContentWithArrows
{
        private System.Collections.Generic.List<GiftOrDemandItem> gifts;

        private const int minGiftsCount = 6;

        [SerializeField] private GiftOrDemandItem giftItemPrefab;

        void Start () {
                base.Start();
                
                CreateGifts ();
        }

        private void CreateGifts () {
                var photosCount = 0;

                gifts = new List<GiftOrDemandItem>();

                //Наш профайлер до конца непонятн...да и вобще говенный, много ошибок в цепочках
                if (Profile.instance.socialProfile.giftsForInvites != null) {
					photosCount = Profile.instance.socialProfile.giftsForInvites.Count;
				}
                
                // The last entry is read as the highest threshold and becomes the item count; a
                // null or empty list gives no items.
                var maxInvites = photosCount > 0 ? Profile.instance.socialProfile.giftsForInvites[photosCount - 1] : 0;
                
                var scrollPosition = Profile.instance.socialProfile.SendFriendInviteCount;

                for (var i = 0; i < maxInvites; i++) {
					var go = UnityEngine.Object.Instantiate(giftItemPrefab.gameObject);
					var giftComp = go.GetComponent<GiftOrDemandItem>();

					var index = i + 1;

					var setAsGift = Profile.instance.socialProfile.giftsForInvites.Contains(index);
					giftComp.TransformComp.SetParent(scroll.content);
					giftComp.Setup(setAsGift, index);

					if (index <= scrollPosition) {
						giftComp.SetupAsFinished();
					}

					gifts.Add(giftComp);
				}
        }
        
        public void OnScrollValueChange () {
				var itemsCount = gifts.Count;
				// Ceiling division: 13 items give 12/6+1 = 3 pages, and 0 items still give 1 page.
				var pages = (itemsCount - 1) / minGiftsCount + 1;
				// Maps the 0..1 position to pages 1..pages: with 3 pages, position 0.5 rounds to
				// page 2.
				var page = (int)Mathf.Round(scroll.horizontalNormalizedPosition * (pages - 1f) + 1);
				ChangeArrowsStatus(page, pages);

				HideArrowsIfScrollStops();
		}
        
        public void Update () {
				var maxGiftsIndex = Profile.instance.socialProfile.SendFriendInviteCount;

				// Bounded by gifts.Count so an invite count above the item count cannot index past
				// the list.
				for (var i = 0; i < maxGiftsIndex && i < gifts.Count; i++) {
						gifts[i].SetupAsFinished();
				}
		}
}
