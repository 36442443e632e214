/*
 * Animates the water material of the attached RawImage. A HOTween sequence swings _AddWaweHeight
 * from -0.5 to 0.5 over two seconds and back, looping forever.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class ShipYardWaterAnimator : MonoBehaviour {

	Material _material;
	
	public float TimeMultiplayer = 1f;

	public float AddWaweStep {
		get{ return _material.GetFloat("_AddWaweHeight");}
		set{ _material.SetFloat("_AddWaweHeight",value); }
	}

	public void Awake()
	{
		var img = GetComponent<UnityEngine.UI.RawImage> ();
		_material = img.material;

		Sequence seq = new Sequence();
		AddWaweStep = -0.5f;
		seq.Append(HOTween.To(this, 2, "AddWaweStep", 0.5f));
		seq.loopType = LoopType.Yoyo;
		seq.loops = -1;
		seq.Play();
	}

	public void FixedUpdate()
	{
		// Wraps scaled time into [0, 2π); for example, 7 seconds at multiplier 1 gives about 0.72.
		_material.SetFloat("_OTime",Mathf.Repeat(Time.time*TimeMultiplayer,Mathf.PI*2));
	}
}
