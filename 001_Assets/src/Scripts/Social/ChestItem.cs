/*
 * Tappable chest that plays its "start" animation and hides the friend icon when the owner's
 * ShouldWeStart check allows it, and passes the opening on through ChestOpens. The owner supplies
 * both delegates and both sprites.
 */
using UnityEngine;

public class ChestItem: MonoBehaviour {
		public System.Action ChestOpens;
		public System.Func<bool> ShouldWeStart;
		
		private Animator chestAnimator;
		private PolygonCollider2D chestCollider;

		private const string startAnimKey = "start";
		
		[SerializeField]
		private SpriteRenderer friendIconRenderer;
		
		[SerializeField]
		private SpriteRenderer giftIconRenderer;

		private void Awake () {
				chestAnimator = GetComponent<Animator>();
				chestCollider = GetComponent<PolygonCollider2D>();
		}

		private void OnMouseUpAsButton () {
				// ShouldWeStart is invoked directly, so it must be assigned before the first tap.
				if (ShouldWeStart()) {
						chestAnimator.SetBool (startAnimKey, true);
						friendIconRenderer.enabled = false;
				} 
		}

		public void RecieveDetailSprite (Sprite neededSprite) {
				giftIconRenderer.sprite = neededSprite;
		}

		public void RecieveSprite (Sprite neededSprite) {
				friendIconRenderer.sprite = neededSprite;
		}

		public void OnChestOpens () {
				ChestOpens();
		}
}
