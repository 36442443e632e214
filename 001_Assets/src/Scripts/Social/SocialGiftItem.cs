/*
 * One gift plate, shown either as an empty background slot or as a chest carrying a friend's
 * picture and a gift icon. It passes the owner's start check into its ChestItem. When the chest
 * opens, the plate turns itself into an empty slot before raising ChestOpens with itself. The
 * owner calls SetupDetail and SetupUser after subscribing to OnShouldWeStart and ChestOpens.
 */
using UnityEngine;

using UnityEngine.UI;
using System.Security.Policy;

using System;

public class SocialGiftItem: MonoBehaviour {

        public System.Action<SocialGiftItem> ChestOpens;
        public System.Func<bool> OnShouldWeStart;
        
        [SerializeField] private ChestItem chestItem;
        
        public int DetailID {
                get;
                private set;
        }

        public Transform TransformComponent {
				get;
				private set;
		}
		
		public BasicUserData UserData {
				get;
				private set;
        }
		
		private Image backImageComponent;

		void OnEnable () {
				// += copies OnShouldWeStart as it is at this moment, and the guard skips the copy
				// when the chest already has a check.
				if (chestItem.ShouldWeStart == null) {
						chestItem.ShouldWeStart += OnShouldWeStart;
				}

				chestItem.ChestOpens += OnChestOpens;
		}

		void OnDisable () {
				chestItem.ShouldWeStart -= OnShouldWeStart;
				chestItem.ChestOpens -= OnChestOpens;
		}

		private void Awake () {
				TransformComponent = GetComponent<Transform>();
				backImageComponent = GetComponent<Image>();
		}

		public void SetupDetail (int detailID) {
				DetailID = detailID;

				// The gift icon is looked up with a fixed key; detailID is only stored.
				var neededSprite = SpriteLoader.instance.getSprite(SpriteType.socialGiftIcon, "0011");
				chestItem.RecieveDetailSprite(neededSprite);
		}
		
		public void SetupUser (BasicUserData userdata = null) {
				// Copies the owner's check into the chest now that the owner has subscribed.
				chestItem.ShouldWeStart += OnShouldWeStart;

				UserData = userdata;

				// A null user gives an empty slot with no chest.
				if (UserData == null) {
						SetupEmptyGift ();
						return;
				}

				SetupRealGift ();
		}

		private void SetupEmptyGift () {
				backImageComponent.enabled = true;
				chestItem.gameObject.SetActive (false);
		}


		private void SetupRealGift () {
				backImageComponent.enabled = false;
				chestItem.gameObject.SetActive (true);

				var imageUrl = UserData.getPictureUrl ();

				// The picture is fetched asynchronously at 100x100 and handed to the chest's
				// friend icon when it arrives.
				StartCoroutine (SpriteTextureUtility.SetSpriteFromURL (imageUrl, 100, 100, RecieveSprite));
		}

		private void OnChestOpens () {
				SetupEmptyGift();

				ChestOpens(this);
		}

		private void RecieveSprite (Sprite sprite) {
				chestItem.RecieveSprite(sprite);
		}
}
