/*
 * Turns a tutorial enemy row into an id, a level and a list of up to two SharedClientUnit entries,
 * in slot order.
 */
using System.Collections.Generic;
using taltalia.model;
public class TutorialEnemyInfo
{
	public int id;
	public int level;
	public List<SharedClientUnit> units = new List<SharedClientUnit>();

	public static TutorialEnemyInfo FromTemplate(StaticInfoTemplate.TutorialEnemyTemplate template)
	{
		TutorialEnemyInfo result = new TutorialEnemyInfo();
		result.id = template.id;
		result.level = template.lv;
		
		// For example, u1id 5 with u1qn 0 adds no unit, while u1id 5 with u1qn 3 and u1lv 0 adds 3
		// units at upgrade level 0.
		if (template.u1id != 0 && template.u1qn != 0)
		{
			result.units.Add(new SharedClientUnit(){
				ID = template.u1id,
				Count = template.u1qn,
				UpgradeLevel = template.u1lv,
			});
		}
		if (template.u2id != 0 && template.u2qn != 0)
		{
			result.units.Add(new SharedClientUnit(){
				ID = template.u2id,
				Count = template.u2qn,
				UpgradeLevel = template.u2lv,
			});
		}

		return result;
	}
}
