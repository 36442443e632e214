using taltalia.network.data;

/// <summary>
/// Армия бота для локальной игры: заполняет данные входа бота по армии игрока
/// </summary>
public interface BotArmyGenerator
{
    /// <summary>
    /// dataToFill is written in place; the method returns nothing.
    /// </summary>
    void createArmy(RequestJoinArena dataToFill, RequestJoinArena playersArmy);
}
