/*
 * Fixed set of values describing a battle session: its type, mode, battlefield, level and scene
 * ids, plus optional chip sequence and enemy presets that default to null.
 */
using System;
using taltalia.enums;

#pragma warning disable 0649
public struct SessionData
{
	public readonly SessionType sessionType;
	public readonly GameMode gameMode;
	public readonly BattlefieldType battlefieldType;
	public readonly Int32 levelId;
	public readonly Int32 sceneId;

	/// <summary>
	/// Only the array reference is readonly; whoever holds it can still change its elements.
	/// </summary>
	public readonly ChipKind[] chipSequencePreset;
	public readonly TutorialEnemyInfo enemiesPreset;


	public SessionData( SessionType sessionType, GameMode gameMode, BattlefieldType battlefieldType, Int32 levelId, Int32 sceneId, ChipKind[] chipSequencePreset = null, TutorialEnemyInfo enemiesPreset = null ) 
	{
		this.sessionType  = sessionType;
		this.gameMode = gameMode;
		this.battlefieldType = battlefieldType;
		this.levelId = levelId;
		this.sceneId = sceneId;

		this.chipSequencePreset = chipSequencePreset;
		this.enemiesPreset = enemiesPreset;
	}
}
