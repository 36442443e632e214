/*
 * Raises pig parts above the lifted button's order 10: arms to 12, nose to 11.
 */
using UnityEngine;

public class TutorialPigAnimation : TutorialAnimation {

	public Renderer leftArm;
	public Renderer rightArm;
	public Renderer nose;

	public void LeftArmToTop() {
		leftArm.sortingOrder = 12;
	}

	public void RightArmToTop() {
		rightArm.sortingOrder = 12;
	}

	public void NoseToTop() {
		nose.sortingOrder = 11;
	}

}
