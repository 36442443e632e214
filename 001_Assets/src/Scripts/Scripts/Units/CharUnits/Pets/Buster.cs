/*
 * A pet digs the tunnel: init parents both pits to this object, hides the creator underground
 * while digging at DIG_SPEED, then reveals the far pit and the creator. It then watches the start
 * pit for a friendly unit and hands that unit to the creator as a tunnel-enter command. Once
 * SetTunnelUnit supplies the unit, it is taken off its race's list, sunk, kept underground for
 * range over speed, raised and put back, and the tunnel is destroyed.
 */
using UnityEngine;
using System.Collections;

public class Tunnel : MonoBehaviour {
	const float DIG_SPEED = 1.1f;
	const float HELL_ALT = -5.5f;

	public float currentTunnelRange {get; private set;}
	public Transform startPit {get; private set;}
	public Transform endPit {get; private set;}


	public DynamicUnit unit{get; private set;} // юнит, идущий в туннеле 

	public Race tunnelRaceSide; //на чьей стороне создан туннель

	public Pet creator{get; private set;}//создатель

	public void init(Pet creator, Transform start, Transform end, float tunnelRange, Race pitRaceSide){

		#region INITIALIZATION
		this.creator = creator;
		currentTunnelRange = tunnelRange;
		startPit = start;
		endPit = end;
		this.tunnelRaceSide = pitRaceSide;
		#endregion

		#region TUNNEL SPAWN POSITIONS SETTING
		start.SetParent(this.transform);
		start.position = creator.transform.position;

		end.SetParent (this.transform);
		// The end pit sits tunnelRange away along the creator's race direction and stays hidden
		// until digging finishes.
		end.position = creator.transform.position +  Vector3.right * (currentTunnelRange * (int)creator.currentRace.direction);
		end.gameObject.SetActive (false);
		#endregion

		StartCoroutine (DigTheTunnel ());
	}

	public void SetTunnelUnit(DynamicUnit tunnelUnit){
		unit = tunnelUnit;
		StartCoroutine (UnitRoutineQueue ());
	}

	IEnumerator DigTheTunnel(){
		#region TUNNEL DIGGING - CREATOR IS NOT VISIBLE ON THE MAP 
		creator.setState (UnitState.entrance);
		creator.transform.position = Vector3.one * HELL_ALT; //перемещаемся в самый ад (прячем существо under earth)
		creator.isVisible = false;

		float dist = 0;
		// Digging covers DIG_SPEED units per second, so a range of 5.5 takes 5 seconds.
		while (dist < currentTunnelRange) {
			yield return null;
			dist += Time.deltaTime * DIG_SPEED;
		}

		//появляемся
		endPit.gameObject.SetActive (true);
		creator.transform.position = endPit.position;
		creator.isVisible = true;
		creator.setState (UnitState.run);
		#endregion

		yield return StartCoroutine (TraceUnits ());
	}

	IEnumerator TraceUnits(){
		DynamicUnit target = null; 
		while(!target){
			// Polls every frame for the first unit of that side that is not heading to base and
			// whose x is within 0.1 of the start pit.
			target = tunnelRaceSide.created_units.Find(cu => !cu.isGoingToBase && Mathf.Abs(cu.transform.position.x - startPit.position.x) <= 0.1f);
			yield return null;	
		}

		//добавляем юниту 
		DynamicUnitCommandTunnelEnterTrigger cmd = new DynamicUnitCommandTunnelEnterTrigger (target.instanceId); 
		creator.addCommand (cmd,true);
	}

	IEnumerator RegulateUnitAlt (float alt){
		float factor = 0f;
		// factor grows with elapsed time, so each frame closes a larger share of the remaining
		// gap; once factor reaches 1 the height snaps to alt and the 0.1 tolerance ends the loop.
		while (Mathf.Abs (unit.transform.localPosition.y - alt) > 0.1f) {
			Vector3 pos = unit.transform.localPosition;
			factor += Time.deltaTime;
			pos.y = Mathf.Lerp (pos.y, alt, factor);
			unit.transform.localPosition = pos;
			yield return null;
		}
	}

	IEnumerator UnitRoutineQueue(){
		// The unit stays off the list for the whole trip, so scans of created_units such as
		// TraceUnits skip it until it resurfaces.
		tunnelRaceSide.created_units.Remove (unit);
		//опускает юнита в ад
		yield return StartCoroutine (RegulateUnitAlt (HELL_ALT));
		//двигает юнита под землей
		yield return StartCoroutine (UnderWayTrace ());
		//поднимает юнита на поверхность
		yield return StartCoroutine (RegulateUnitAlt (0f));
		tunnelRaceSide.created_units.Add (unit);
		Destroy (this.gameObject);
	}

	IEnumerator UnderWayTrace (){
		// Travel time is range over the unit's speed, so 6 units at speed 2 waits 3 seconds.
		float wayTime = currentTunnelRange / unit.currentSpeed;
		float t = 0f;
		while (t < wayTime)
		{
			yield return null;
			t += Time.deltaTime;
		}
	}
}
