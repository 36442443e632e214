/// <summary>
/// Classifies a unit id by fixed values or inclusive ranges; each check is independent, so one id
/// can pass several, e.g. 6000 passes both isDynamicSummon (5992–6001) and isDreaminessCloud.
/// </summary>
public static class UnitType 
{
	public static bool isTower( int id )
	{
		return id == 8001;
	}


	public static bool isHero( int id )
	{
		return  (10 <= id) && (id <= 2000);
	}


	public static bool isGates( int id )
	{
		return (9000 <= id) && (id <= 9999);
	}


	public static bool isBoss( int id )
	{
		return (3010 <= id) && (id <= 3500);
	}


	public static bool isUnit( int id )
	{
		return (5000 <= id) && (id <= 5299);
	}
	

	public static bool isPet( int id )
	{
		return (5501 <= id) && (id <= 5599);
	}


	public static bool isDynamicSummon( int id )
	{
		return (5992 <= id) && (id <= 6001);
	}


	public static bool isDreaminessCloud( int id ) 
	{
		return id == 6000;
	}


	public static bool isTreasureChest( int id )
	{
		return id == 6001;
	}
}
