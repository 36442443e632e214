/*
 * Drives one prize wheel: on Awake it builds sectorsCount sectors evenly around the wheel,
 * TurnWheel spins it clockwise to a target sector, and StartIdleAnimation sways it back and forth
 * by a small angle between spins. Subclasses supply the sector count through the protected
 * constructor. The static IsWheelsRotations flag, set by TurnWheel on any wheel and not cleared in
 * this class, blocks idle sway on every wheel. The center's collection-ready event is forwarded,
 * and WheelReady and RotationEnded are signalled through settable callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WheelTab : MonoBehaviour
{
    public Action<bool> CollectionReady { get; set; }
	/// <summary>
	/// Raised at the end of CreateSectors during Awake, so a handler assigned after Awake misses
	/// it; IsReady reports the same state.
	/// </summary>
	public Action WheelReady { get; set; }
    /// <summary>
    /// Called without a null check when a spin ends, so it must be assigned before TurnWheel runs.
    /// </summary>
    public Action RotationEnded { get; set; }

    public bool IsReady { get; private set; }
    public List<WheelSector> Sectors { get; set; }

	/// <summary>
	/// A support wheel uses a different sector offset, adds no bias, and starts its idle sway in
	/// the opposite direction.
	/// </summary>
	public bool isSupportWheel = false;

	public static bool IsWheelsRotations = false;
    public bool isRotating = false;

	/// <summary>
	/// Size of the idle sway in degrees; its sign flips on every StartIdleAnimation call.
	/// </summary>
	private float idleAnimAngle = 2f;

	[SerializeField] protected GameObject sectorsParent;
	[SerializeField] protected GameObject sectorPrefab;
	[SerializeField] private WheelCenter wheelCenter;

	protected readonly int sectorsCount;

	protected WheelTab(int sec)
	{
	    sectorsCount = sec;
	}

	private void OnEnable()
	{
        wheelCenter.CollectionReady += OnCollectionReady;
	}

	private void OnDisable()
	{
        wheelCenter.CollectionReady -= OnCollectionReady;
	}

	private void OnCollectionReady(bool isReady)
	{
		if (CollectionReady != null)
			CollectionReady(isReady);
	}

	private void Awake()
	{
        CreateSectors();
	}

	private void Start()
	{
		if (isSupportWheel)
			idleAnimAngle = -idleAnimAngle;
	}

	public void HideItemsCount()
	{
	    foreach (var sector in Sectors)
	        sector.HideItemsCount();
	}

	public void ShowItemsCount()
	{
		foreach (var sector in Sectors)
			sector.ShowItemsCount();
	}

	private static readonly float mainWheelBias = 2.2f;
	private static readonly int supportWheelSectorIndent = 3;
	private static readonly int mainWheelSectorIndent = -1;
	public void TurnWheel(int diff)
	{
		IsWheelsRotations = true;
        isRotating = true;

        float sectorAngle = 360f / sectorsCount;
		float neededAngle = 0;
		if (!isSupportWheel) {
			// With 12 sectors and diff=3, the main wheel targets 30*(3-1)*-1 + 2.2 = -57.8, while
			// a support wheel targets 30*(3+3)*-1 = -180.
			neededAngle = sectorAngle * (diff + mainWheelSectorIndent) * -1;
			neededAngle += mainWheelBias;
		} else {
			neededAngle = sectorAngle * (diff + supportWheelSectorIndent) * -1;
		}
		// C# % keeps the sign, so after the shift realAngle lies in (-360, 0]; for example, 2.2
		// becomes -357.8.
		float realAngle = neededAngle % 360;
		if (realAngle > 0)
			realAngle -= 360;

		// A coroutine cannot start on an inactive object, so the angle is set directly.
		if (!gameObject.activeInHierarchy) {
			transform.eulerAngles = new Vector3(0, 0, realAngle);
		} else {
			StartCoroutine(Rotation(realAngle));
		}
	} 

	private IEnumerator Rotation(float neededAngle) 
	{
		// eulerAngles.z reads in 0..360, so the target is 360+neededAngle; the wheel turns
		// clockwise at 80 degrees/s until it is within 4 degrees (for -57.8, a z between 298.2 and
		// 306.2), then snaps.
		while (transform.eulerAngles.z < 360 + neededAngle - 4 || transform.eulerAngles.z > 360 + neededAngle + 4)
		{
			transform.Rotate(0, 0, -Time.deltaTime * 80f);
			yield return null;
		}
		transform.eulerAngles = new Vector3(0, 0, neededAngle);
        isRotating = false;
        RotationEnded();
	}

	private IEnumerator IdleAnimation(float neededAngle)
	{
		// Within 6 degrees the wheel creeps toward the target at 5 degrees/s; beyond that the net
		// turn reverses at 10 degrees/s, going around the 0/360 seam. For example, z=359 with
		// target 1 climbs, wraps to 0 and stops near 1.
		while (transform.eulerAngles.z < neededAngle - 1f || transform.eulerAngles.z > neededAngle + 1f) {
			if (transform.eulerAngles.z > neededAngle)
				transform.Rotate (0, 0, -Time.deltaTime * 5f);
			else
				transform.Rotate (0, 0, Time.deltaTime * 5f);
			if (Mathf.Abs(neededAngle - transform.eulerAngles.z) > 6f) {
				if (transform.eulerAngles.z > neededAngle)
					transform.Rotate (0, 0, Time.deltaTime * 15f);
				else
					transform.Rotate (0, 0, -Time.deltaTime * 15f);
			}
			yield return null;
		}
		transform.eulerAngles = new Vector3(0, 0, neededAngle);
		// Reaching the target starts the next sway, which flips direction.
		StartIdleAnimation ();
	}

	public void StartIdleAnimation()
	{
		if (IsWheelsRotations) return;
		idleAnimAngle = -idleAnimAngle;
		// Repeat wraps into [0, 360): z=0 with a sway of -2 gives 358.
		float neededAngle = Mathf.Repeat(transform.eulerAngles.z + idleAnimAngle, 360f);

		if (gameObject.activeInHierarchy) {
			// Stops every coroutine on this component before starting the new sway.
			StopAllCoroutines ();
			StartCoroutine (IdleAnimation (neededAngle));
		}
	}

	public float GetNewAngle()
	{
		// One sector ahead of the current angle, without wrapping past 360.
		return transform.eulerAngles.z + (360f / sectorsCount);
	}

	public void SetupStatus(bool isCollected)
	{
        wheelCenter.SetupWheelCenter(isCollected);
	}

    protected void CreateSectors()
    {
        Sectors = new List<WheelSector>();

		float sectorAngle = 360f / sectorsCount;

		for (int i = 0; i < sectorsCount; i++) {
			GameObject sec = Instantiate(sectorPrefab) as GameObject;
			Transform secTr = sec.GetComponent<Transform>();
			secTr.SetParent(sectorsParent.transform);

			secTr.localPosition = Vector3.zero;
			secTr.localScale = Vector3.one;
			// Each sector is rotated by i sector widths; with 8 sectors they sit at 0, 45, 90 and
			// so on up to 315 degrees.
			secTr.eulerAngles = new Vector3(0, 0, sectorAngle * i);

			Sectors.Add(sec.GetComponent<WheelSector>());
	    }

	    IsReady = true;
	    if (WheelReady != null)
	        WheelReady();
    }
}
