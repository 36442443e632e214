/*
 * Creates, pools and shows the game's visual effects, parenting each one under the game's field
 * transform. Chip blows, lightnings and repair gates each keep a list of idle instances. A Show
 * method takes the first idle instance, or creates one when the list is empty, removes it from the
 * list and subscribes to its completion. Completion calls the matching Hide method, which
 * unsubscribes and puts the instance back. Status effects such as poison, fear, critical and
 * throwback are instantiated directly rather than pooled.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectsManager {

	public Game game;
	/// <summary>
	/// One idle list per prefab slot, indexed by GetBlowIndex; a blow that is showing is in none of
	/// them.
	/// </summary>
	public List<ChipBlow>[] chipBlows;
	public List<Lightning> lightnings;
	public List<RepairGate> repairGates;

	//prefabs
	GameObject[] chipBlowSources;
	GameObject lightningSource;

	private GameObject PoisonEffectCreated;
	private GameObject SphereLighEffectCreated;
    private GameObject FearEffectCreated;
    GameObject repairGateSource;
	
	private GameObject ThrowbackEffectCreated;
	private GameObject CritticalEffectCreated;
	
	private GameObject PoisonEffectHelper;
	private GameObject FearEffectHelper;
	private GameObject SpherelightEffectHelper;
	private GameObject TrowbackEffectHelper;
	private GameObject CriticalEffectHelper;


	public EffectsManager(Game game) {
		this.game = game;
		// Slot numbers here are the values GetBlowIndex returns, so the two must change together.
		chipBlowSources = new GameObject[22];
		chipBlowSources[0] = (GameObject)Resources.Load<GameObject>("Game/Effects/ChipBlow");
		chipBlowSources[1] = (GameObject)Resources.Load<GameObject>("Game/Effects/ChipArrowBlow");
		chipBlowSources[2] = (GameObject)Resources.Load<GameObject>("Game/Effects/ChipBombBlow");
		chipBlowSources[3] = (GameObject)Resources.Load<GameObject>("Game/Effects/ChipHammerBlow");
		chipBlowSources[4] = null;
		chipBlowSources[5] = (GameObject)Resources.Load<GameObject>("Game/Effects/ChipBlueBonus1Blow");
		chipBlowSources[6] = (GameObject)Resources.Load<GameObject>("Game/Effects/ChipBlueBonus2Blow");
		chipBlowSources[7] = (GameObject)Resources.Load<GameObject>("Game/Effects/ChipBlueBonus3Blow");
		chipBlowSources[8] = (GameObject)Resources.Load<GameObject>("Game/Effects/ChipGreenBonus1Blow");
		chipBlowSources[9] = (GameObject)Resources.Load<GameObject>("Game/Effects/ChipGreenBonus2Blow");
		chipBlowSources[10] = (GameObject)Resources.Load<GameObject>("Game/Effects/ChipGreenBonus3Blow");
		chipBlowSources[11] = (GameObject)Resources.Load<GameObject>("Game/Effects/ChipPurpleBonus1Blow");
		chipBlowSources[12] = (GameObject)Resources.Load<GameObject>("Game/Effects/ChipPurpleBonus2Blow");
		chipBlowSources[13] = (GameObject)Resources.Load<GameObject>("Game/Effects/ChipPurpleBonus3Blow");
		chipBlowSources[14] = (GameObject)Resources.Load<GameObject>("Game/Effects/ChipRedBonus11Blow");
		chipBlowSources[15] = (GameObject)Resources.Load<GameObject>("Game/Effects/ChipRedBonus12Blow");
		chipBlowSources[16] = (GameObject)Resources.Load<GameObject>("Game/Effects/ChipRedBonus21Blow");
		chipBlowSources[17] = (GameObject)Resources.Load<GameObject>("Game/Effects/ChipRedBonus22Blow");
		chipBlowSources[18] = (GameObject)Resources.Load<GameObject>("Game/Effects/ChipRedBonus31Blow");
		chipBlowSources[19] = (GameObject)Resources.Load<GameObject>("Game/Effects/ChipRedBonus32Blow");
		chipBlowSources[20] = (GameObject)Resources.Load<GameObject>("Game/Effects/ChipHelmetBlow");
		chipBlowSources[21] = (GameObject)Resources.Load<GameObject>("Game/Effects/ChipTrubkaBlow");

		chipBlows = new List<ChipBlow>[chipBlowSources.Length];
		for(var i = 0; i < chipBlows.Length; i++) {
			chipBlows[i] = new List<ChipBlow>();
		}
		// Pre-warms slot 0, the generic blow that every plain chip kind shares, with ten
		// instances.
		for(var i = 0; i < 10; i++) {
			CreateChipBlow(ChipKindLocal.Blue, 0);
		}

		lightningSource = (GameObject)Resources.Load<GameObject>("Game/Effects/Lightning");
		lightnings = new List<Lightning>();

		repairGateSource = (GameObject)Resources.Load<GameObject>("Game/Effects/RepairGate");
		repairGates = new List<RepairGate>();
	}

	/// <summary>
	/// Adds the new instance to its idle list; ShowChipBlow then takes it from there rather than
	/// using the return value.
	/// </summary>
	ChipBlow CreateChipBlow(ChipKindLocal kind, int bonusLevel) {
		var i = GetBlowIndex(kind, bonusLevel);
		GameObject obj;
		if(i == 0) {
			obj = (GameObject)Object.Instantiate(chipBlowSources[i]);
			obj.name = "ChipBlow";
		} else {
			obj = (GameObject)Object.Instantiate(chipBlowSources[i]);
			obj.name = "Chip" + kind + "Blow";
		}
		var blow = obj.GetComponent<ChipBlow>();
		blow.bonusLevel = bonusLevel;
		blow.kind = kind;
		// Passing false keeps the prefab's local transform relative to the field rather than its
		// world position.
		blow.blowTransform.SetParent(game.fieldTransform, false);
		chipBlows[i].Add(blow);
		return blow;
	}

	public ChipBlow ShowChipBlow(ChipKindLocal kind, int bonusLevel, Vector3 pos, float delay = 0) {
		var i = GetBlowIndex(kind, bonusLevel);
		if(chipBlows[i].Count == 0) {
			CreateChipBlow(kind, bonusLevel);
		}
		// The blow leaves the idle list while it is showing, so the same instance cannot be handed
		// out twice.
		var blow = chipBlows[i][0];
		chipBlows[i].Remove(blow);
		blow.OnAnimationComplete += OnBlowAnimationComplete;
		blow.ShowAt(pos, delay);
		return blow;
	}

	void OnBlowAnimationComplete (ChipBlow blow)
	{
		HideChipBlow(blow);
	}

	public void HideChipBlow (ChipBlow blow)
	{
		// Unsubscribing first keeps a blow that is shown again from firing this handler twice. The
		// Contains check stops a manual hide followed by the completion event from adding a
		// duplicate. This method doesn't deactivate the blow; ChipBlow does that when its
		// animation completes.
		blow.OnAnimationComplete -= OnBlowAnimationComplete;
		var i = GetBlowIndex(blow.kind, blow.bonusLevel);
		if(!chipBlows[i].Contains(blow)) {
			chipBlows[i].Add(blow);
		}
	}

	/// <summary>
	/// Maps a kind and bonus level to a prefab slot, so it decides which pool a blow belongs to.
	/// </summary>
	int GetBlowIndex(ChipKindLocal kind, int bonusLevel) {
		switch(kind) {
		case ChipKindLocal.Blue:
		case ChipKindLocal.Empty:
		case ChipKindLocal.Green:
		case ChipKindLocal.Purple:
		case ChipKindLocal.Red:
		case ChipKindLocal.Chest:
		case ChipKindLocal.Dreaminess:
		case ChipKindLocal.RedSpecial:
			return 0;
		case ChipKindLocal.Arrow:
		case ChipKindLocal.Bomb:
		case ChipKindLocal.Hammer:
			// Uses the enum's numeric value, e.g. a kind whose value is 5 goes to slot 1, the
			// arrow prefab.
			return (int)kind - 4;
		case ChipKindLocal.BonusChest:
			return 20;
		case ChipKindLocal.BonusDreaminess:
			return 21;
		case ChipKindLocal.Lightning:
		case ChipKindLocal.LightningToUnit:
			// Levels 1 to 3 map to slots 11 to 13, e.g. level 2 gives 11 + 1 = 12.
			return 11 + (checkedLevel(bonusLevel, 1, 3) - 1);
		case ChipKindLocal.BlueBonus:
			return 5 + (checkedLevel(bonusLevel, 1, 3) - 1);
		case ChipKindLocal.GreenBonus:
			return 8 + (checkedLevel(bonusLevel, 1, 3) - 1);
		case ChipKindLocal.RedBonus:
			// Six levels map to slots 14 to 19; level 7 is logged, clamped to 6 and gives slot 19.
			return 14 + (checkedLevel(bonusLevel, 1, 6) - 1);
		default:
			Debug.LogErrorFormat("Blow not found for kind={0}, bonusLevel={1}", kind, bonusLevel);
			return 0;
		}
	}

	/// <summary>
	/// Values outside the range are logged and clamped, so a bad level never takes the index
	/// outside its kind's block of slots.
	/// </summary>
	int checkedLevel(int level, int min, int max) {
		if(level < min || level > max) {
			Debug.LogErrorFormat("wrong bonus level: {0}, shoul be in [{1},{2}]", level, min, max);
			return Mathf.Clamp(level, min, max);
		}
		return level;
	}

	#region Lightning
	public Lightning CreateLightning() {
		var obj = Object.Instantiate(lightningSource) as GameObject;
		obj.name = "Lightning";
		obj.transform.SetParent(game.fieldTransform, false);
		var lightning = obj.GetComponent<Lightning>();
		lightnings.Add(lightning);
		return lightning;
	}

	public Lightning ShowLightning(Vector3 fromPos, BaseUnit unit, float delay = 0) {
		// The target is one unit above the unit's world position, at the source's depth. When the
		// bolt hits, the hit handler destroys the unit.
		var toPos = new Vector3(unit.transform.position.x, unit.transform.position.y + 1, fromPos.z);
		return ShowLightning(fromPos, toPos, delay, hitHandler:l => {
			unit.DestroyUnit();
		});
	}
	public Lightning ShowLightning(Vector3 fromPos, Entity entity, float delay = 0) {
		var toPos = new Vector3(entity.transform.position.x, entity.transform.position.y + 1, fromPos.z);
		return ShowLightning(fromPos, toPos, delay, hitHandler:l => {
			entity.DestroyUnit();
		});
	}
	public Lightning LightningAttackChip (Vector3 fromPos, Chip attackChip, float delay = 0) {
		// Aims at the chip's own position without the one-unit lift and passes no hit handler, so
		// nothing is destroyed.
		var toPos = new Vector3(attackChip.transform.position.x, attackChip.transform.position.y, fromPos.z);
		return ShowLightning(fromPos, toPos, delay, null);
	}
	Lightning ShowLightning(Vector3 fromPos, Vector3 toPos, float delay, LightningEventHandler hitHandler) {
		// Uses the same take-from-idle-list pattern as ShowChipBlow.
		if(lightnings.Count == 0) {
			CreateLightning();
		}
		var lightning = lightnings[0];
		lightnings.Remove(lightning);
		lightning.OnAnimationComplete += OnLightningAnimationComplete;
		lightning.Show(fromPos, toPos, delay, hitHandler);
		return lightning;
	}

	void OnLightningAnimationComplete (Lightning lightning)
	{
		HideLightning(lightning);
	}

	public void HideLightning (Lightning lightning)
	{
		lightning.OnAnimationComplete -= OnLightningAnimationComplete;
		Object.Destroy (SphereLighEffectCreated);

		if(!lightnings.Contains(lightning)) {
			lightnings.Add(lightning);
		}
	}
	#endregion

	/// <summary>
	/// Only one poison effect exists at a time. Unity's bool test also treats a destroyed object as
	/// absent. The tint goes on sharedMaterial, so it affects every renderer that uses that
	/// material.
	/// </summary>
	public void ShowPoisonEfect(Renderer renderer, Vector3 pos){
		if(!PoisonEffectCreated){
			PoisonEffectCreated = Object.Instantiate(PoisonEffectHelper, (Vector2)pos + Vector2.up ,Quaternion.identity) as GameObject;
		}
		renderer.sharedMaterial.color = Color.green;
	}
	
	public void EndPoisonEffect(Renderer renderer){
		Object.Destroy(PoisonEffectCreated);
		renderer.sharedMaterial.color = Color.white;
	}
	
	public void ShowCriticalEffect(Vector3 pos){
		// The cast to Vector2 drops z, so the effect spawns one unit above pos at z = 0 and is
		// destroyed after 0.5 s.
		GameObject crit  = Object.Instantiate(CriticalEffectHelper, (Vector2)pos + Vector2.up, Quaternion.identity) as GameObject;
		Object.Destroy(crit,0.5f);
	}
	
	public void ShowFearEffect(Vector3 pos){
		// Repeated calls reuse the existing fear effect instead of stacking new ones.
		if(!FearEffectCreated){
			FearEffectCreated = Object.Instantiate(FearEffectHelper, (Vector2)pos + Vector2.up, Quaternion.identity ) as GameObject;
		}
	}

	public void HideFearEffect(){
		Object.Destroy(FearEffectCreated);
	}

	
	public void ShowTrowbackEffect(Vector3 pos){
		GameObject thr = Object.Instantiate (TrowbackEffectHelper,(Vector2)pos + Vector2.up, Quaternion.identity) as GameObject;
		Object.Destroy(thr,0.5f);
	}

	#region RepairGate
	public RepairGate CreateRepairGate() {
		var obj = Object.Instantiate(repairGateSource) as GameObject;
		obj.name = "RepairGate";
		obj.transform.SetParent(game.fieldTransform, false);
		var repairGate = obj.GetComponent<RepairGate>();
		repairGates.Add(repairGate);
		return repairGate;
	}

	public RepairGate ShowRepairGate(Race race, float delay = 0) {
		// Uses the same take-from-idle-list pattern as ShowChipBlow.
		if(repairGates.Count == 0) {
			CreateRepairGate();
		}
		var repairGate = repairGates[0];
		repairGates.Remove(repairGate);
		repairGate.OnAnimationComplete += OnRepairGateAnimationComplete;
		repairGate.Show(race, delay);
		return repairGate;
	}

	void OnRepairGateAnimationComplete (RepairGate repairGate)
	{
		HideRepairGate(repairGate);
	}

	public void HideRepairGate (RepairGate repairGate)
	{
		repairGate.OnAnimationComplete -= OnRepairGateAnimationComplete;
		if(!repairGates.Contains(repairGate)) {
			repairGates.Add(repairGate);
		}
	}
    #endregion

    public void ShowReshuffleRuna(int kind)
    {
        // Loads the prefab by name, e.g. kind 3 loads "Game/Runi/Runa_3". The instance is placed
        // at a fixed local position on the field and is not pooled.
        var runaName = string.Format("Runa_{0}", kind);
        var obj = Object.Instantiate(Resources.Load<GameObject>(string.Format("Game/Runi/{0}", runaName))) as GameObject;
        obj.name = runaName;
        obj.transform.SetParent(game.fieldTransform, false);
        obj.transform.localPosition = new Vector3(0f, 1.78f, -2f);
	}
}
