/*
 * Builds a paged, horizontally scrolling list of selectable friends and reports selection changes
 * through the callback given to SetupFriends. Each SetupFriends call destroys the previous items,
 * instantiates one SocialFriendItem per friend under the scroll content, and subscribes to its
 * selection event. Every selection change recomputes SelectedFriendsList and the two button flags.
 * The page arrows follow the scroll position, with six friends to a page.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FriendsScrollWindow : ScrollWindowContentWithArrows {
		private System.Collections.Generic.List<SocialFriendItem> friendList = new List<SocialFriendItem> ();
		private System.Action<bool, bool> ChangeButtonsStatus;

		private const int friendsPerPage = 6;

		[SerializeField] private SocialFriendItem friendItemPrefab;

		public System.Collections.Generic.List<SocialFriendItem> SelectedFriendsList {
				get;
				private set;
		}

		private void Awake () {
				SelectedFriendsList = new List<SocialFriendItem> ();
		}

		public void SetupFriends (List<FBInvitableFriendData> friends, System.Action<bool, bool> OnChangeButtonsStatus) {
				// Combined with +=, so each call adds this callback alongside earlier ones instead
				// of replacing them.
				ChangeButtonsStatus += OnChangeButtonsStatus;

				RemoveOldData ();

				var friendsCount = friends.Count;
				for (var i = 0; i < friendsCount; i++) {
						var friendData = friends [i];
						var go = Object.Instantiate (friendItemPrefab.gameObject);
						var socfriendItem = go.GetComponent<SocialFriendItem> ();

						socfriendItem.Setup (friendData);
						socfriendItem.ChangeSelection += OnChangeSelection;
						socfriendItem.TransformComponent.SetParent (scroll.content);
						// Scale is reset to 1 after parenting because SetParent keeps the world
						// scale by default.
						socfriendItem.TransformComponent.localScale = Vector3.one;

						friendList.Add (socfriendItem);
				}

				// Scrolling is enabled only when the items exceed one page, that is, from 7
				// friends up.
				scroll.enabled = friendList.Count > friendsPerPage;
		}

		public void SelectAllFriends () {
				var friendsCount = friendList.Count;
				for (var i = 0; i < friendsCount; i++) {
						var socfriendItem = friendList [i];

						// Each assignment fires that item's ChangeSelection, so the button flags
						// are recomputed once per friend.
						socfriendItem.IsSelected = true;
				}
		}

		public void OnScrollValueChange () {
				var itemsCount = friendList.Count;
				// Integer division rounds the page count up: 13 friends give 12/6+1 = 3 pages, and
				// 0 friends give 1 page because -1/6 truncates to 0. At normalized position 0.5
				// with 3 pages, page = round(0.5*2+1) = 2.
				var pages = (itemsCount - 1) / friendsPerPage + 1;
				var page = (int)Mathf.Round (scroll.horizontalNormalizedPosition * (pages - 1f) + 1);
				PageChanged (page, pages);

				HideArrowsIfScrollStops();
		}

		private void OnChangeSelection () {
				SelectedFriendsList = friendList.FindAll (FindSelectedPredicate);
				// "All" stays active until every friend is selected, and the reminder buttons
				// become active once at least one friend is selected; the callback takes
				// (reminder, all).
				var needActivateButtonAll = SelectedFriendsList.Count == friendList.Count ? false : true;
				var needActivateButtonsReminder = SelectedFriendsList.Count > 0 ? true : false;
			
				ChangeButtonsStatus(needActivateButtonsReminder, needActivateButtonAll);
		}
		
		private bool FindSelectedPredicate (SocialFriendItem item) {
				if (item.IsSelected) {
						return true;
				}
			
				return false;
		}

		private void PageChanged (int page, int pages) {
				ChangeArrowsStatus(page, pages);
		}
		
		private void RemoveOldData () {
				var friendsCount = friendList.Count;
				for (var i = 0; i < friendsCount; i++) {
						var socItem = friendList [i];
						Destroy (socItem.gameObject);
				}

				// The list is cleared after each object is queued for destruction.
				friendList.RemoveRange (0, friendList.Count);
		}
}
