/*
 * A SimpleUnit with its health bar hidden and its position shifted one unit right at setup. On
 * each state tick it eases its local y toward a target offset, covering 5% of the remaining gap
 * each time.
 */
using UnityEngine;


public class Butterfly : SimpleUnit {
	private float _targetY;

	protected override void AfterSettings ()
	{
		base.AfterSettings ();

		healthAnchor.gameObject.SetActive(false);

		transform.position += Vector3.right;
	}

	public void setTargetY(float y)
	{
		_targetY = transform.localPosition.y + y;
	}

	protected override void processState ()
	{
		base.processState ();

		var lp = transform.localPosition;

		if(Mathf.Abs(lp.y - _targetY) > 0.0001)
		{
			lp.y += (_targetY - lp.y) * 0.05f;
			transform.localPosition = lp;
		}
	}
}
