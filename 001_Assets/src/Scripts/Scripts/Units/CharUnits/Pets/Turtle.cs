/*
 * Pet holding two inspector-assigned objects, turtle and shell, without extra behaviour.
 */
using UnityEngine;

public class Turtle : Pet {
	[SerializeField]
	private GameObject turtle;

	[SerializeField]
	private GameObject shell;
}
