/*
 * Moves a weapon-trail object along points added over time. The first point places and activates
 * the trail, and from the second on Update slides it from point to point, turning it toward each
 * new position. At the last point it waits until more points arrive, and Clear resets progress and
 * deactivates the trail.
 */
using System.Collections.Generic;
using UnityEngine;

public class MatchLine : MonoBehaviour 
{
	public Xft.XWeaponTrail line;
	private List<Vector3> points = new List<Vector3>();

	private int pointIdx;
	private Vector3 currentPoint;
	private float factor;

	private void Awake()
	{
		line.Deactivate();
	}

	private void Update()
	{
		if (pointIdx > 0)
		{
			// At 10 per second, each segment takes 0.1 s whatever its length.
			factor += Time.deltaTime * 10.0f;
		}

		if (factor > 1.0f)
		{
			if (pointIdx == points.Count - 1)
			{
				factor = 1.0f;
			}
			else
			{
				// A long frame with factor 2.3 skips two segments and keeps 0.3.
				pointIdx += (int)Mathf.Floor(factor);
				factor -= Mathf.Floor(factor);
				if (pointIdx > points.Count - 1)
				{
					pointIdx = points.Count - 1;
					factor = 1.0f;
				}
			}
		}


		if (pointIdx > 0)
		{
			currentPoint = Vector3.Lerp(points[pointIdx - 1], points[pointIdx], factor);
		}
		else if (points.Count > 0)
		{
			currentPoint = points[0];
		}
		else
		{
			currentPoint = Vector3.zero;
		}
		
		line.transform.localEulerAngles = new Vector3(0.0f, 0.0f, Mathf.Rad2Deg * Mathf.Atan2(currentPoint.y - line.transform.position.y, currentPoint.x - line.transform.position.x));
		line.transform.position = currentPoint;
		line.gameObject.SetActive(true);
	}

	public void AddPoint(Vector3 pt)
	{
		points.Add(pt);
		if (points.Count == 1)
		{
			line.transform.position = points[0];
			line.Activate();
		}
		else if(points.Count == 2)
		{
			pointIdx = 1;
		}
	}

	public void RemovePoint(int index)
	{
		if (index >= points.Count)
		{
			return;
		}

		points.RemoveAt(index);
		if (pointIdx > points.Count - 1)
		{
			pointIdx = Mathf.Max(0, points.Count - 1);
		}
	}

	public void Clear()
	{
		factor = 0.0f;
		pointIdx = 0;
		points.Clear();
		line.Deactivate();
	}
}
