using UnityEngine;

public class Worm : Pet {
	[SerializeField]
	//поместить префаб эффекта в сцену
	private GameObject PitObject;
}
