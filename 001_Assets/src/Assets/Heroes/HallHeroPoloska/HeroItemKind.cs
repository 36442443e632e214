/// <summary>
/// Four kinds of hero item; Beard is the default value 0.
/// </summary>
public enum HeroItemKind
{
    Beard,
    Clothes,
    Boots,
    Shoes,
}
