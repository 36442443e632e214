/*
 * Shows and hides one directional arrow, either as a UI Image when the object has a RectTransform
 * or as a SpriteRenderer otherwise. Awake picks the rendering path, and Start hides the arrow and
 * rotates or disables it by direction. Show and HideArrows swap the single running alpha
 * coroutine. isHidden ties the fade to the Animator: a finished hide sets it, and the next Show
 * restarts the IsAnimate flag.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ScrollWindowArrow : MonoBehaviour
{
	private const float animationSpeed = 0.3f;
	private const float slowAnimationSpeed = 0.03f;
	
	private const string imagesPath = "GUI/Windows/Arrow/icons";
	private const string arrowEnabled = "arrow_enabled";
	private const string isAnimateParam = "IsAnimate";

	public enum ArrowDirection
	{
		left,
		right,
		up,
		down
	}
	
	public bool isArena;
	
	[SerializeField] private ArrowDirection direction;
	
	private Transform transformComponent;
	private SpriteRenderer spriteComponent;
	private Animator animatorComponent;
	private Image imageComponent;

	/// <summary>
	/// Starts true so the first Show triggers the animator.
	/// </summary>
	private bool isHidden = true;
	private float neededAlpha;

	/// <summary>
	/// Only fade in flight; stopped before another starts so fades never overlap.
	/// </summary>
	private IEnumerator showHideCoroutine;
	private bool isRectTransform;

	public void AnimationEnded()
	{
		animatorComponent.SetBool(isAnimateParam, false);
		isHidden = false;
	}

	/// <summary>
	/// Skips when the parent object is inactive. Otherwise alpha jumps to 1 and drops by speed each
	/// frame: at 0.3 it takes four frames (1, 0.7, 0.4, 0.1, then below zero), and at 0.03 about
	/// 34.
	/// </summary>
	public void HideArrows(bool isSlow = false)
	{
		if (!this.transform.parent.gameObject.activeSelf) 
		{
			return;
		}
		
		animatorComponent.SetBool(isAnimateParam, false);
		
		StopCoroutine(showHideCoroutine);

		neededAlpha = 0;

		if (isRectTransform)
		{
			SetImageAlpha(1f);

			if (isSlow)
			{
				showHideCoroutine = HidingImage(slowAnimationSpeed);
			}
			else
			{
				showHideCoroutine = HidingImage(animationSpeed);
			}
		}
		else
		{
			SetRendererAlpha(1f);

			if (isSlow)
			{
				showHideCoroutine = HidingSprite(slowAnimationSpeed);
			} 
			else
			{
				showHideCoroutine = HidingSprite(animationSpeed);
			}
		}

		StartCoroutine(showHideCoroutine);
	}

	/// <summary>
	/// Setting IsAnimate false and then true restarts the animation only after a hide. Alpha is set
	/// straight to 1, so the fade-in loop ends on its first check.
	/// </summary>
	public void Show()
	{
		if (isHidden)
		{
			animatorComponent.SetBool(isAnimateParam, false);
			animatorComponent.SetBool(isAnimateParam, true);
			isHidden = false;
		}
		
		StopCoroutine(showHideCoroutine);
		
		if (isRectTransform)
		{
			SetImageAlpha(1f);
			showHideCoroutine = ShowingImage();
		}
		else
		{
			SetRendererAlpha(1f);
			showHideCoroutine = ShowingSprite();
		}

		neededAlpha = 1f;

		StartCoroutine(showHideCoroutine);
	}

	public void Enable()
	{
		if (isRectTransform)
		{
			imageComponent.enabled = true;
			SetImageAlpha(1f);
		}
		else
		{
			spriteComponent.enabled = true;
			SetRendererAlpha(1f);
		}
	}

    /// <summary>
    /// Hides the renderer but leaves alpha at 1, so a later Enable shows the arrow fully at once.
    /// </summary>
    public void Disable()
    {
        if (isRectTransform)
        {
            imageComponent.enabled = false;
            SetImageAlpha(1f);
        }
        else
        {
            spriteComponent.enabled = false;
            SetRendererAlpha(1f);
        }
    }

	private void Awake()
	{
		// An unstarted iterator, so the first Show or HideArrows has one to pass to StopCoroutine.
		showHideCoroutine = ShowingImage();
		animatorComponent = GetComponent<Animator>();
		transformComponent = GetComponent<Transform>();
		
		// An exact type test, so only a RectTransform selects the Image path.
		if (transformComponent.GetType().Equals(typeof(RectTransform)))
		{
			isRectTransform = true;
			imageComponent = GetComponent<Image>();
		} else 
		{
			spriteComponent = GetComponent<SpriteRenderer>();
		}
	}

	private void Start()
	{
		if (isRectTransform)
		{
			imageComponent.enabled = true;
			SetImageAlpha(0);
			SetupRectDirections();
		}
		else
		{
			spriteComponent.enabled = true;
			SetRendererAlpha(0);
			SetupTransformDirections();
		}
	}
	
	/// <summary>
	/// Outside the arena, left flips around Y and starts hidden, while up and down turn 90 degrees.
	/// In the arena, up starts hidden and unrotated and down turns 180. Right keeps its authored
	/// rotation.
	/// </summary>
	private void SetupRectDirections()
	{
		if (!isArena)
		{
			if (direction.Equals(ArrowDirection.left))
			{
				transformComponent.Rotate(new Vector3(0, 180, 0));
				imageComponent.enabled = false;
			}
			else if (direction.Equals(ArrowDirection.up))
			{
				transformComponent.Rotate(new Vector3(0, 0, 90));
			}
			else if (direction.Equals(ArrowDirection.down))
			{
				transformComponent.Rotate(new Vector3(0, 0, -90));
			}
		}
		else
		{
			if (direction.Equals(ArrowDirection.up))
			{
				transformComponent.Rotate(new Vector3(0, 0, 0));
				imageComponent.enabled = false;
			}
			else if (direction.Equals(ArrowDirection.down))
			{
				transformComponent.Rotate(new Vector3(0, 0, -180));
			}
		}
	}

	/// <summary>
	/// Sprite arrows turn around Z; left and up also start disabled.
	/// </summary>
	private void SetupTransformDirections()
	{
		if (direction.Equals(ArrowDirection.left))
		{
			transformComponent.Rotate(new Vector3(0, 0, 180));
			spriteComponent.enabled = false;
		}
		else if (direction.Equals(ArrowDirection.up))
		{
			transformComponent.Rotate(new Vector3(0, 0, 90));
			spriteComponent.enabled = false;
		}
		else if (direction.Equals(ArrowDirection.down))
		{
			transformComponent.Rotate(new Vector3(0, 0, -90));
		}
	}

	IEnumerator HidingImage(float speed)
	{
		while (imageComponent.color.a > neededAlpha)
		{
			Color imageColor = imageComponent.color;
			imageColor.a -= speed;
			imageComponent.color = imageColor;
			yield return null;
		}

		isHidden = true;
	}

	IEnumerator HidingSprite(float speed)
	{
		while (spriteComponent.color.a > neededAlpha)
		{
			Color imageColor = spriteComponent.color;
			imageColor.a -= speed;
			spriteComponent.color = imageColor;
			yield return null;
		}

		isHidden = true;
	}

	/// <summary>
	/// Steps by the fixed show speed whatever speed the last hide used.
	/// </summary>
	IEnumerator ShowingImage()
	{
		while (imageComponent.color.a < neededAlpha)
		{
			Color imageColor = imageComponent.color;
			imageColor.a += animationSpeed;
			imageComponent.color = imageColor;
			yield return null;
		}
	}

	IEnumerator ShowingSprite()
	{
		while (spriteComponent.color.a < neededAlpha)
		{
			Color imageColor = spriteComponent.color;
			imageColor.a += animationSpeed;
			spriteComponent.color = imageColor;
			yield return null;
		}
	}

	private void SetImageAlpha(float alpha)
	{
		Color temp = imageComponent.color;
		temp.a = alpha;
		imageComponent.color = temp;
	}

	private void SetRendererAlpha(float alpha)
	{
		Color temp = spriteComponent.color;
		temp.a = alpha;
		spriteComponent.color = temp;
	}
}
