/// <summary>
/// Holds secondary item bonuses that are summed across items. The + operator adds all seven fields
/// pairwise into its by-value copy a, so neither operand changes.
/// </summary>
public struct ItemSecondParams 
{
	public float attack;
	public float attackSpeed;
	public float hp;
	public float armor;
	public float critChance;
	public float evade;
	public float cooldownTime;

	public static ItemSecondParams operator +(ItemSecondParams a, ItemSecondParams b)   
	{
		a.attack += b.attack; 
		a.attackSpeed += b.attackSpeed;
		a.hp += b.hp;
		a.armor += b.armor;
		a.evade += b.evade;
		a.critChance += b.critChance;
		a.cooldownTime += b.cooldownTime;
		
		return a;
	}
	
}
