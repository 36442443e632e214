/*
 * Controls a moving element's Animator. AdjustAnimationSpeed sets the speed and, for window
 * loading, whether to play backward. StopMovingAnimationEvent sets the flag that LoadingWindow
 * polls to end its transition.
 */
using UnityEngine;

public class LoadingMovingElement : MonoBehaviour 
{
	private bool _isPlayBackward = false;
	private bool _isStopMoving = false;
	public bool isStopMoving { get { return _isStopMoving; } private set { } }

	private Animator _anim;
	private float _windowLoadingSpeed = 3.0f;
	private float _sceneLoadingSpeed = 3.0f;

	void Awake()
	{
		_anim = GetComponent<Animator>();
	}

	void Start()
	{
		// The backward setting only takes effect if AdjustAnimationSpeed ran before Start.
		// LoadingWindow calls it one frame before it activates the object. Playing backward sets
		// the playBackward parameter and mirrors x.
		if(_isPlayBackward) 
		{
			_anim.SetBool("playBackward", true);
			transform.localScale = new Vector3(-1, 1, 1);
		}
	}

	public void AdjustAnimationSpeed(bool forWindow, bool isPlayBackward) 
	{
		// Only window loading can change the direction, while both modes currently use the same
		// speed of 3.
		if(forWindow) 
		{
			_isPlayBackward = isPlayBackward;
			_anim.speed = _windowLoadingSpeed;
		}
		else _anim.speed = _sceneLoadingSpeed;
	}

	private void StopMovingAnimationEvent()
	{
		_isStopMoving = true;
	}
}
