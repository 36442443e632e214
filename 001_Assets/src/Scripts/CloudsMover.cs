using UnityEngine;

public class CloudsMover : MonoBehaviour {

	public float speed;

	float delta = 0;

	void Update () {
		var move = speed*Time.deltaTime;

		// use local position instead of transformation, for support screen adepting
		transform.localPosition += new Vector3(-move, 0, 0);

		delta += move;
		if(delta >= 20.48f) {
			transform.localPosition += new Vector3(20.48f, 0, 0);
			delta -= 20.48f;
		}
	}
}
