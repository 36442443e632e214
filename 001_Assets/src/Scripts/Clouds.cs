/*
 * Scrolls the sprite material's main texture offset by speed units per second, wrapping each axis
 * back into [0, 1).
 */
using UnityEngine;

public class Clouds : MonoBehaviour {

	public Vector2 speed;

	SpriteRenderer _clouds;
	Material _material;
	Vector2 _offset;

	void Start() {
		_clouds = GetComponent<SpriteRenderer>();
		_material = _clouds.material;
		_material.SetTextureOffset("_MainTex", _offset);
	}

	void Update() {
		_offset += speed*Time.deltaTime;
		_offset.x = rollValue01(_offset.x);
		_offset.y = rollValue01(_offset.y);
		_material.SetTextureOffset("_MainTex", _offset);
	}

	/// <summary>
	/// Wraps by a single unit, e.g. 1.02 becomes 0.02 and -0.1 becomes 0.9.
	/// </summary>
	static float rollValue01(float x) {
		if(x >= 1) {
			return x - 1;
		} else if(x < 0) {
			return x + 1;
		} else {
			return x;
		}
	}
}
