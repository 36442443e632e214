/*
 * Draws an animated lightning bolt between two points with one or more line renderers. Show stores
 * the endpoints, and DeferredShow (run at once or after a delay) builds a zigzag of pivots, fits
 * it to the target and lays out a chain of vertices with staggered delays. Each frame, Update
 * drifts the pivots, ages the vertices and redraws only the live ones. When the last vertex
 * expires, the pivots are cleared, and the next frame hides the object and raises
 * OnAnimationComplete. The hit handler fires 0.2 seconds after the bolt appears.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Holoville.HOTween;

public class Lightning : MonoBehaviour {
	public event LightningEventHandler OnAnimationComplete;
	private LightningEventHandler _hitHandler;

	public LineRenderer[] lineRenderers;
	public float startWidth = 0.1f;
	public float endWidth = 0.1f;
	private float formDelta = 50f;
	private float maxWidth = 0.3f;
	private float segmentLength = 3f;
	private float lifeTime = 0.5f;
	private float delayDelta = 0.01f;
	private int approximation = 3;
	private float posDelta = 0.5f;
	private Vector3 fromPos;
	private Vector3 toPos;

	List<Pivot> pivots = new List<Pivot>();
	List<Vertex> vertices = new List<Vertex>();

	bool shown;

	void Awake() {
		// The object stays inactive until DeferredShow turns it on.
		gameObject.SetActive(false);
	}

	void Update () {
		if(!shown) {
			return;
		}
		// A paused game freezes the bolt instead of letting it age with a zero delta.
		if(Time.timeScale == 0) {
			return;
		}

		if (pivots.Count > 0) {
			for(var j = 0; j < pivots.Count; j++) {
				pivots[j].Update();
			}
			var k = 0;
			// Vertex 0 follows the first pivot, and each segment then adds approximation vertices,
			// in the same order DeferredShow created them.
			vertices[k].position = pivots[0].position;
			vertices[k].Update();
			k++;
			
			for(var j = 0; j < pivots.Count-1; j++) {
				for(var i = 0; i < approximation; i++) {
					vertices[k].Update();
					k++;
				}
			}
			// The last vertex has the largest delay and the same lifetime as the others, so it
			// expires last; clearing the pivots makes the next frame call Hide.
			if (vertices[vertices.Count-1].time == 0) {
				pivots.Clear();
			}
		} else {
			Hide();
		}

		foreach(var lineRenderer in lineRenderers) {
			if (pivots.Count == 0) {
				lineRenderer.SetVertexCount(0);
			} else {
				var vertexIndex = 1;

				for(var j = 0; j < pivots.Count-1; j++) {
					var fromPivot = pivots[j];
					var toPivot = pivots[j+1];
					var fromPosition = fromPivot.position;
					var toPosition = toPivot.position;

					for(var i = 0; i < approximation; i++) {
						var val = (i+1)/(float)approximation;
						var pos = Vector3.Lerp(fromPosition, toPosition, val);
						// This jitter runs once per renderer, so each renderer draws its own
						// random offsets of up to posDelta. The last vertex gets no offset, so the
						// bolt still ends exactly on its final pivot.
						if(vertexIndex == vertices.Count-1) {
							vertices[vertexIndex].position = pos;
						} else {
							vertices[vertexIndex].position = pos + new Vector3(UnityEngine.Random.Range(-posDelta, posDelta), UnityEngine.Random.Range(-posDelta, posDelta), 0);
						}
						vertexIndex++;
					}

				}
				
				lineRenderer.SetVertexCount(0);
				vertexIndex = 0;
				for(var i = 0; i < vertices.Count; i++) {
					// Only vertices whose delay has run out and whose lifetime remains are drawn,
					// so the bolt grows from the start and also disappears from the start.
					if(vertices[i].delay == 0 && vertices[i].time > 0) {
						lineRenderer.SetVertexCount(vertexIndex+1);
						lineRenderer.SetPosition(vertexIndex, vertices[i].position);
						vertexIndex++;
					}
				}
				lineRenderer.SetWidth(startWidth, endWidth);
			}
		}
	}

	void Hide() {
		shown = false;
		gameObject.SetActive(false);
		if(OnAnimationComplete != null) {
			OnAnimationComplete(this);
		}
	}

	public void Show(Vector3 fromPos, Vector3 toPos, float delay, LightningEventHandler hitHandler) {
		this.fromPos = fromPos;
		this.toPos = toPos;
		this._hitHandler = hitHandler;
		if(delay == 0) {
			DeferredShow();
		} else {
			Invoke("DeferredShow", delay);
		}
	}
	
	void DeferredShow () {
		shown = true;
		gameObject.SetActive(true);
		pivots.Clear();


		float distance = Vector3.Distance(fromPos, toPos);

		Invoke("DeferredDamage", 0.2f);


		pivots.Add(new Pivot(fromPos));
		var p1 = fromPos;
		float d = 0;
		Vector3 p2;
		var j = 0;
		// Each step is segmentLength long at formDelta*cos(j) degrees, which swings between -50
		// and 50. For j=0 the first step goes to about (1.93, 2.30) from the start.
		while(d < distance) {
			var angle = formDelta * Mathf.Cos(j*1f);
			j++;
			p2 = new Vector3(p1.x + segmentLength * Mathf.Cos(angle *Mathf.PI/180), p1.y + segmentLength * Mathf.Sin(angle *Mathf.PI/180), 0);
			pivots.Add(new Pivot(p2));
			p1 = p2;
			d = Vector3.Distance(p1, fromPos);
		}

		// Rotating by the angle between the target direction and the walk's actual end, and
		// scaling by distance/d, puts the last pivot on toPos.
		var curAngle = Mathf.Atan2(toPos.y - fromPos.y, toPos.x - fromPos.x);
		var realAngle = Mathf.Atan2(p1.y - fromPos.y, p1.x - fromPos.x);
		var s = distance/d;

		for(var i = 0; i < pivots.Count; i++) {
			var pivot = pivots[i];
			pivot.position = RotateScalePos(fromPos, pivot.position, curAngle - realAngle, s);

			// The factor is sin(pi*i/(n-1)), which is 0 at both ends and 1 in the middle (with 5
			// pivots, i=2 gives 1), so drift never moves the endpoints.
			float val = Mathf.PI*((float)i/(float)(pivots.Count-1));
			pivot.distanceFactor = Mathf.Sin(val);
		}
		
		float time = 0;
		vertices.Clear();
		vertices.Add(new Vertex(pivots[0].position, time, lifeTime));
		time += delayDelta;
		for (j = 0; j < pivots.Count - 1; j++) {
			var fromPivot = pivots[j];
			var toPivot = pivots[j+1];
			var fromPosition = fromPivot.position;
			var toPosition = toPivot.position;
			
			for(var i = 0; i < approximation; i++) {
				var val = (i+1)/(float)approximation;
				var pos = Vector3.Lerp(fromPosition, toPosition, val) ;
				vertices.Add(new Vertex(pos, time, lifeTime));
				time += delayDelta;
			}
		}

		// t is lifeTime plus the delay of the last vertex.
		var t = lifeTime + time;

		// The bolt starts at 0.3 wide with a zero-width tip. After t/2, the widths swap over t/3.
		startWidth = maxWidth;
		endWidth = 0;
		var startWidthParams = new TweenParms();
		startWidthParams.Prop("startWidth", 0f);
		startWidthParams.Ease(EaseType.EaseOutCubic);
		startWidthParams.Delay(t/2);
		HOTween.To(this, t/3, startWidthParams);

		var finishWidthParams = new TweenParms();
		finishWidthParams.Prop("endWidth", maxWidth);
		finishWidthParams.Ease(EaseType.EaseOutCubic);
		finishWidthParams.Delay(t/2);
		HOTween.To(this, t/3, finishWidthParams);
	}

	void DeferredDamage() {
		var hitHandler = _hitHandler;
		if(hitHandler != null) {
			hitHandler(this);
		}

	}

	class Pivot {
		/// <summary>
		/// Shared by every pivot of every bolt: each new pivot drifts pi/8 further round, wrapping
		/// back into the range -pi to pi.
		/// </summary>
		private static float lastAngle = 0;

		public Vector3 position;
		float angle;
		public float distanceFactor = 1;

		public Pivot(Vector3 position) {
			this.position = position;
			this.angle = lastAngle;
			lastAngle += Mathf.PI/8;
			if(lastAngle > Mathf.PI) {
				lastAngle -= 2*Mathf.PI;
			}
		}

		public void Update() {
			var speed = 1.0f;
			position += new Vector3(speed*Mathf.Cos(angle)
			                        , speed*Mathf.Sin(angle), 0) * Time.deltaTime * distanceFactor;
		}
	}

	/// <summary>
	/// Rotates pos about center by dAngle and scales its distance; z always comes out as 0.
	/// </summary>
	Vector3 RotateScalePos(Vector3 center, Vector3 pos, float dAngle, float scale) {
		var d = Vector3.Distance(center, pos);
		var angle = Mathf.Atan2(pos.y - center.y, pos.x - center.x);
		angle += dAngle;
		var r = new Vector3(center.x + d*Mathf.Cos(angle) * scale,
		                    center.y + d*Mathf.Sin(angle) * scale);
		return r;
	}

	class Vertex {
		public Vector3 position;
		public float delay;
		public float time;

		public Vertex(Vector3 position, float delay, float time) {
			this.position = position;
			this.delay = delay;
			this.time = time;
		}

		/// <summary>
		/// Counts down the delay first and then the lifetime, clamping each at 0.
		/// </summary>
		public void Update() {
			if(delay > 0) {
				delay -= Time.deltaTime;
				delay = Mathf.Max(delay, 0);
				return;
			}
			time -= Time.deltaTime;
			time = Mathf.Max(time, 0);
		}
	}
	
}
