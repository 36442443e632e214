/*
 * Base for effects whose visuals live in the first child object: Awake hides that child, Play
 * shows it and starts per-frame OnUpdate calls, and Disable stops those calls.
 */
using UnityEngine;

public class BaseEffect : MonoBehaviour
{
	protected GameObject _obj;

    protected virtual string typeDescription { get; set; }

	protected virtual void Awake()
	{
		// The object must have at least one child, or GetChild(0) fails.
		_obj = gameObject.transform.GetChild(0).gameObject;
		_obj.SetActive(false);
	}

	public virtual void Play(object additionallyData)
	{
		Debug.Log("PLAY_EFFECT " + typeDescription);
	
		if (!_obj.activeSelf)
		{
			_obj.SetActive(true);
		}

		isStarted = true;
	}

	public virtual void Disable()
	{			
		isStarted = false;
	}

    public virtual void OnUpdate(float dt)
	{
		//Do nothing
	}

	private bool isStarted = false;

	void Update()
	{
		if (isStarted) OnUpdate(Time.deltaTime);
	}
}
