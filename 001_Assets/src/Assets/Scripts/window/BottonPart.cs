/*
 * Sequences the bottom-bar monster and clock animations around the training timer. When a slot
 * starts, the speed parameter is set to 1 and the clear flag is raised. When a slot completes, the
 * speed is set to -1 and the end clips play on layers 3 and 2. Callbacks from PosbggAnimator then
 * read speedMulty to choose the next step: after the fall animation at speed 1 the time component
 * is shown, and after the up animation at speed -1 the start clips replay.
 */
using UnityEngine;

public class BottonPart : MonoBehaviour
{
	private const string clearKey = "ClearBgg";
	private const string speedMultyKey = "SpeedMulty";
	private const string monsterStartAnim = "monstrAnim____01";
	private const string clockStartAnim = "ClockAnim____02";
	private const string monsterEndAnim = "monstrClear____02";
	private const string clockEndAnim = "ClearClock";

	[SerializeField] TimeSlotPanel timePanel;
	[SerializeField] Animator animComponent;
	[SerializeField] PosbggAnimator animator;

	float speedMulty = 1;
	bool IsIdleAnim = true;
	readonly Vector3 idlePos = new Vector3(0, 0, 0);


	private void OnEnable()
	{
		timePanel.OnSlotCompleteTime += OnSlotComplete;
		timePanel.OnSlotStartTime += OnSlotStart;
		animator.OnFallAnimationEnds += OnFallAnimationEnds;
		animator.OnUpAnimationEnds += OnUpAnimationEnds;

	}

	private void OnDisable()
	{
		timePanel.OnSlotCompleteTime -= OnSlotComplete;
		timePanel.OnSlotStartTime -= OnSlotStart;
		animator.OnFallAnimationEnds -= OnFallAnimationEnds;
		animator.OnUpAnimationEnds -= OnUpAnimationEnds;
	}

	private void OnSlotComplete()
	{
		animComponent.SetBool(clearKey, false);
		IsIdleAnim = true;
		speedMulty = -1;
		animComponent.SetFloat(speedMultyKey, speedMulty);
		animComponent.Play(monsterEndAnim, 3);
		animComponent.Play(clockEndAnim, 2);
		
	}

	private void OnSlotStart()
	{
		// IsIdleAnim turns repeated slot starts into no-ops until a completion resets it.
		if(IsIdleAnim)
		{
			speedMulty = 1;
			animComponent.SetFloat(speedMultyKey, speedMulty);
			animComponent.SetBool(clearKey, true);
			IsIdleAnim = false;
		}
	}

	private void  OnFallAnimationEnds()
	{
		Debug.Log("OnFallAnimationEnds speedMulty is   " + speedMulty);
		if (speedMulty == 1)
			timePanel.ShowTimeComponent();
		
	}

	private void OnUpAnimationEnds()
	{
		Debug.Log("OnUpAnimationEnds speedMulty is   " + speedMulty);
		if (speedMulty == -1)
		{
			animComponent.Play(monsterStartAnim, 3);
			animComponent.Play(clockStartAnim, 2);
		}
			
	}

}
