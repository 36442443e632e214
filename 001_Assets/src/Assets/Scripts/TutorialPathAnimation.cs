/*
 * Marks the tutorial path on the field for player 0. Start subscribes to that player's move
 * events. On each move start, it takes the first path from the matcher, puts the pig on its first
 * cell and places one copy of the fieldPos marker per cell. Lock hides the fade and the pig, and
 * end of move clears the markers and poses. TutorialPathPig reads poses to decide which drawn
 * cells move it.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class TutorialPathAnimation : TutorialAnimation {

	public TutorialPathPig pig;
	public GameObject fieldPos;

	[HideInInspector]
	public List<Vector2> poses;

	private List<GameObject> fieldPoses;

	void Start() {
		poses = new List<Vector2>();
		fieldPos.SetActive(false);
		// Aligns x and y with the field and keeps this object's own depth.
		transform.position = new Vector3(Game.instance.fieldTransform.position.x, Game.instance.fieldTransform.position.y, transform.position.z);

		Game.instance.players[0].OnStartMove += OnPlayerStartMove;
		Game.instance.players[0].OnLockMove += OnPlayerLockMove;
		Game.instance.players[0].OnEndMove += OnPlayerEndMove;
		// If player 0's turn began before this Start ran, the event was missed, so the handler is
		// called directly.
		if (Game.instance.currentPlayer == Game.instance.players[0]) OnPlayerStartMove(Game.instance.currentPlayer);
	}

	void OnDestroy() {
		Game.instance.players[0].OnStartMove -= OnPlayerStartMove;
		Game.instance.players[0].OnLockMove -= OnPlayerLockMove;
		Game.instance.players[0].OnEndMove -= OnPlayerEndMove;
	}

	public override void Show() {
		base.Show();
		// No show animation is awaited: completion is signalled immediately.
		ShowComplete();
	}

	public override void Hide()
	{
		Tutorial.instance.ShowFade();
		if (fieldPoses != null) {
			foreach (GameObject obj in fieldPoses) {
				Destroy(obj);
			}
		}
		pig.Hide();
		HideComplete();
	}

	private void OnPlayerStartMove(Player player) {
		if (fieldPoses != null) {
			foreach (GameObject obj in fieldPoses) {
				Destroy(obj);
			}
		}
		Tutorial.instance.ShowFade();
		var matches = Game.instance.matcher.GetPathes();
		// Only the first path returned by the matcher is shown.
		poses = matches[0].poses;
		pig.SetTo(poses[0]);
		pig.Show();

		fieldPoses = new List<GameObject>();
		foreach (Vector2 pos in poses) {
			GameObject obj = Instantiate(fieldPos) as GameObject;
			obj.transform.SetParent(fieldPos.transform.parent, false);
			// Grid cell to local position, centred on the map, with y decreasing as the row grows.
			// Example: MAP_WIDTH 5, CELL_WIDTH 1 gives x = -2 + column, so columns 0..4 map to
			// -2..2, then ×100. This is the same formula as TutorialPathPig.MapPos2ScreenPos.
			obj.transform.localPosition = new Vector3(-((Game.instance.MAP_WIDTH-1)*Game.instance.CELL_WIDTH)/2f + pos.x*Game.instance.CELL_WIDTH,	((Game.instance.MAP_HEIGHT-1)*Game.instance.CELL_HEIGHT)/2f - pos.y*Game.instance.CELL_HEIGHT, 0f)*100f;
			obj.SetActive(true);
			fieldPoses.Add(obj);
		}
	}

	private void OnPlayerLockMove(Player player) {
		Tutorial.instance.HideFade();
		pig.Hide();
	}

	private void OnPlayerEndMove(Player player) {
		Tutorial.instance.HideFade();
		poses = new List<Vector2>();
		if (fieldPoses != null) {
			foreach (GameObject obj in fieldPoses) {
				Destroy(obj);
			}
		}
	}
}
