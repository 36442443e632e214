/// <summary>
/// Hero kinds numbered from 1: Warrior 1, Ranger 2, Mage 3; no member is 0.
/// </summary>
public enum HeroKind
{
    Warrior = 1,
    Ranger = 2,
    Mage = 3,
}
