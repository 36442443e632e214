/*
 * Skill icon that raises OnClickTimeOut on long press and ignores scrolling.
 */
using UnityEngine;

public class HeroSkillItem : ContextInfoButton
{  
	public override bool ignoreScroll {
		get {
			return true;
		}
	}
	
	protected override void OnTimeToShowInfo ()
	{		
		if (OnClickTimeOut != null)
			OnClickTimeOut (this);
	}
}
