/*
 * Loads a JSON table of gate ids from Resources once, through a lazily built singleton. Stored
 * values carry the gate id in their tens. getGateId picks a random stored value and divides it by
 * ten, and LoadGate maps that id back to a random stored value that names the prefab.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class GateManager
{
	private const string GATESPATH = "Game/Gates/";
	/// <summary>
	/// Keyed by "Map" plus a map id, or by a battlefield type name.
	/// </summary>
	private Dictionary<string, int[]> GatesData = new Dictionary<string, int[]>();

	private GateManager()
	{
		TextAsset txt = Resources.Load(GATESPATH + "Gates")as TextAsset;
		GatesData = JsonMapper.ToObject<Dictionary<string, int[]>>(txt.text);
	}

	private static GateManager _instance = null;
	public static GateManager instance 
	{
		get {
			if(_instance == null) _instance = new GateManager();
			return _instance;
		}
	}
	
	public GameObject LoadGate(int GateID)
	{
		int actualId = findActualId(GateID);

		return Resources.Load(GATESPATH + actualId.ToString()) as GameObject;
	}

	public int getGateId(BattlefieldType gameType, int mapId) {
		int[] availableGateIds;
		// A map-specific entry wins over the entry for the battlefield type.
		if (!GatesData.TryGetValue("Map" + mapId, out availableGateIds)) {
			GatesData.TryGetValue(gameType.ToString (), out availableGateIds);
		}
		if (availableGateIds != null) {
			// E.g. a stored 53 gives gate 5.
			return availableGateIds[UnityEngine.Random.Range(0, availableGateIds.Length)] / 10;
		}
		return -1;
	}
	
	private int findActualId(int gateId)
	{
		int[] availableClientGateIds = null;
		foreach (KeyValuePair<string, int[] > entry in GatesData) {
			availableClientGateIds = entry.Value;
			if(Array.FindIndex (availableClientGateIds, x => x / 10 == gateId) >= 0) {
				break;
			}
		}
		return availableClientGateIds[UnityEngine.Random.Range(0, availableClientGateIds.Length)];
	}
}
