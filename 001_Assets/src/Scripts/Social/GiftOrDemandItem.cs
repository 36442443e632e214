/*
 * Plate shown either as a gift or as a numbered demand. A gift uses the gift background at 110%
 * scale with no number or shadow; a demand shows its index at 80% scale with the demand sprites.
 * Setup hides the ready mark first, and SetupAsFinished later shows it and hides the number.
 * TransformComp is cached in Awake, so Setup must not run before Awake.
 */
using UnityEngine;

using UnityEngine.UI;

public class GiftOrDemandItem : MonoBehaviour {
        
        [HideInInspector]
        public RectTransform TransformComp;

		private readonly Vector3 giftSize = new Vector3(1.1f, 1.1f, 1f);
		private readonly Vector3 demandSize = new Vector3(0.8f, 0.8f, 1f);

        [SerializeField] private Sprite giftSprite;
		[SerializeField] private Sprite giftShadowSprite;
		[SerializeField] private Sprite demandSprite;
		[SerializeField] private Sprite demandShadowSprite;

		[SerializeField] private Text textComp;
		[SerializeField] private Image isReadyImage;
		[SerializeField] private Image backgroundImage;
		[SerializeField] private Image shadowImage;

        void Awake () {
                TransformComp = GetComponent<RectTransform>();
        }

		public void Setup (bool isGift, int index) {
				isReadyImage.enabled = false;

				if (isGift) {
						SetupAsGift();
				} else {
						SetupAsDemand(index);
				}

		}

		/// <summary>
		/// The ready mark replaces the number, while the background and scale stay as Setup left
		/// them.
		/// </summary>
		public void SetupAsFinished () {
				isReadyImage.enabled = true;
				textComp.enabled = false; 
		}

		private void SetupAsGift () {
				textComp.enabled = false;
				shadowImage.enabled = false;

				backgroundImage.sprite = giftSprite;
				TransformComp.localScale = giftSize;
		}

		private void SetupAsDemand (int index) {
				textComp.text = index.ToString();
				backgroundImage.sprite = demandSprite;
				shadowImage.sprite = demandShadowSprite;
				TransformComp.localScale = demandSize;
		}

}
