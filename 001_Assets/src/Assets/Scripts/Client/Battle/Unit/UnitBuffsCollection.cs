/*
 * Holds a unit's active buffs: each tick counts them down and runs their update, and expired ones
 * are terminated and removed. Adding a buff un-uses every existing one before using the new one,
 * and after a removal the last remaining buff is used again.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitBuffsCollection {
	
	List<IUnitBufEffect> bufs = new List<IUnitBufEffect>();
	
	public UnitBuffsCollection()
	{
	}

	public void processBuffs(float deltaTime)
	{
		for (int i=0; i<bufs.Count;i++){
			if(bufs[i].timeLeft>0)
			{
				// A buff without a positive duration does not count down here, so it keeps
				// updating while its timeLeft stays positive.
				if(bufs[i].duration > 0){
					bufs[i].timeLeft-=deltaTime;
				}
				bufs[i].BufUpdate();
			}
			else
			{
				int key = bufs[i].abilityId;
				Debug.LogFormat("effect finished: effectId={0}",key);
				bufs[i].Terminate();
				bufs.RemoveAt(i);
				
				if(bufs.Count>0){
					bufs[bufs.Count-1].Use();
				}
			}
		}
	}
	
	public bool HasEffect(ConcreteBufType type)
	{
		return bufs.Find( b => b.type == type ) != null;
	}
	
	public bool HasEffect(int abilityId)
	{
		return bufs.Find( b => b.abilityId == abilityId ) != null;
	}
	
	public IUnitBufEffect GetEffect(ConcreteBufType type)
	{
		return bufs.Find( b => b.type == type );
	}
	
	public IUnitBufEffect GetEffect(int abilityId)
	{
		return bufs.Find( b => b.abilityId == abilityId );
	}
	
	public void AddEffect(IUnitBufEffect effect)
	{
		foreach(IUnitBufEffect b in bufs){
			b.Unuse();
		}
		
		bufs.Add(effect);
		effect.Use();
	}

	public float getAttackSpeedMul()
	{
		float atkMul = 1;
		// Multipliers add rather than multiply: buffs of 0.2 and -0.1 give 1 + 0.2 - 0.1 = 1.1.
		for (int i=0; i<bufs.Count;i++){
			atkMul+=bufs[i].attackSpeedMul;
		}
		return atkMul;
	}

}
