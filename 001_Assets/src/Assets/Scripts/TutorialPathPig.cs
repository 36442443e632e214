/*
 * A pig that walks the tutorial path as player 0 draws over it. Draw events for cells listed in
 * pathAnimation.poses queue target cells. The first touch also triggers a wakeup animation, and
 * moves start only after pigAnimation reports that the wakeup finished. Each move is a
 * 0.325-second linear HOTween tween, and MoveComplete chains to the next queued cell. Hide waits
 * for a running tween before playing the hide animation.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class TutorialPathPig : MonoBehaviour {

	public TutorialPathAnimation pathAnimation;
	public TutorialPathPigAnimation pigAnimation;
	public Animator pigAnimator;

	private bool shown;
	/// <summary>
	/// Set by the wakeup animation's end and cleared by HideAnimation. Moves queue but do not start
	/// while it is false.
	/// </summary>
	private bool wakeuped;

	/// <summary>
	/// Pending target cells, in order. NextMove takes from the front.
	/// </summary>
	private List<Vector2> poses = new List<Vector2>();
	/// <summary>
	/// Non-null exactly while a move tween runs; it keeps moves from overlapping.
	/// </summary>
	private Tweener moveTween;

	private void Awake() {
		pigAnimator.gameObject.SetActive(false);
		pigAnimator.enabled = false;
		pigAnimation.OnWakeupComplete += OnWakeupComplete;
	}

	void OnDestroy() {
		((HumanPlayer)Game.instance.players[0]).OnStartDrawLine -= OnPlayerStartDrawLine;
		((HumanPlayer)Game.instance.players[0]).OnContinueDrawLine -= OnPlayerContinueDrawLine;
		((HumanPlayer)Game.instance.players[0]).OnEndDrawLine -= OnPlayerEndDrawLine;
	}

	void Start() {
		((HumanPlayer)Game.instance.players[0]).OnStartDrawLine += OnPlayerStartDrawLine;
		((HumanPlayer)Game.instance.players[0]).OnContinueDrawLine += OnPlayerContinueDrawLine;
		((HumanPlayer)Game.instance.players[0]).OnEndDrawLine += OnPlayerEndDrawLine;
	}

	private void OnPlayerStartDrawLine(HumanPlayer player, Vector2 pos) {
		if (pathAnimation.poses.Contains(pos)) {
			Vector3 position = MapPos2ScreenPos(pos);
			// Queues a move only if the pig is not already on the touched cell, then wakes it.
			if (transform.localPosition != position) MoveTo(pos);
			Wakeup();
		}
	}

	void  OnPlayerContinueDrawLine(HumanPlayer player, Vector2 pos) {
		if (pathAnimation.poses.Contains(pos)) {
			MoveTo(pos);
		}
	}

	void OnPlayerEndDrawLine(HumanPlayer player, Vector2 pos) {
	}


	/// <summary>
	/// Clears leftover moves and resets the animator so a fresh show starts asleep and still.
	/// </summary>
	public void Show() {
		poses.Clear();
		if (moveTween != null) {
			HOTween.Kill(moveTween);
			moveTween = null;
		}
		shown = true;
		pigAnimator.gameObject.SetActive(true);
		pigAnimator.enabled = true;
		pigAnimator.SetBool("Show", true);
		pigAnimator.SetBool("Wakeup", false);
		pigAnimator.SetBool("Move", false);
	}

	public void Hide() {
		shown = false;
		// During a move, MoveComplete finishes the hide once the tween ends.
		if (moveTween == null) HideAnimation();
	}

	private void HideAnimation() {
		wakeuped = false;
		pigAnimator.SetBool("Wakeup", false);
		pigAnimator.SetBool("Show", false);
	}

	public void Wakeup() {
		pigAnimator.SetBool("Wakeup", true);
	}

	private void OnWakeupComplete() {
		wakeuped = true;
		// Moves queued while waking up start now.
		if (poses.Count > 0) NextMove();
	}

	public void SetTo(Vector2 pos) {
		poses.Clear();
		if (moveTween != null) {
			HOTween.Kill(moveTween);
			moveTween = null;
		}
		transform.localPosition = MapPos2ScreenPos(pos);
	}

	public void MoveTo(Vector2 pos) {
		poses.Add(pos);
		// Before wakeup or during a move, the cell is only queued.
		if (moveTween == null && wakeuped) NextMove();
	}

	private void NextMove() {
		if (poses.Count == 0) return;
		Vector2 pos = poses[0];
		poses.RemoveAt(0);
		Vector3 position = MapPos2ScreenPos(pos);
		// Scale 100 faces left and -100 mirrors to face right; a purely vertical move keeps the
		// current facing.
		if (position.x < transform.localPosition.x) {
			transform.localScale = new Vector3(100, 100, 100);
		}
		else
		if (position.x > transform.localPosition.x) {
			transform.localScale = new Vector3(-100, 100, 100);
		}
		pigAnimator.SetBool("Move", true);
		TweenParms parms = new TweenParms();
		parms.Prop("localPosition", position);
		parms.Ease(EaseType.Linear);
		parms.OnComplete(MoveComplete);
		this.moveTween = HOTween.To(transform, 0.325f, parms);
	}

	private void MoveComplete() {
		moveTween = null;
		// A Hide during the move takes effect here; any queued cells are left unplayed.
		if (!shown) {
			pigAnimator.SetBool("Move", false);
			HideAnimation();
		}
		else
		if (poses.Count > 0) NextMove();
		else pigAnimator.SetBool("Move", false);
	}

	private Vector3 MapPos2ScreenPos(Vector2 pos) {
		// Example: MAP_HEIGHT 5, CELL_HEIGHT 1, row 0 gives y = 2 and row 4 gives y = -2, both
		// then ×100.
		return new Vector3(-((Game.instance.MAP_WIDTH-1)*Game.instance.CELL_WIDTH)/2f + pos.x*Game.instance.CELL_WIDTH, ((Game.instance.MAP_HEIGHT-1)*Game.instance.CELL_HEIGHT)/2f - pos.y*Game.instance.CELL_HEIGHT, 0f)*100f;
	}
}
