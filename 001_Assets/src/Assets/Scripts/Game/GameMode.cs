/*
 * Flag modes. RaceGame combines SimpleGame, Campaign and ArenaGame, but not ShipGame.
 */
using System;

[Flags]
public enum GameMode
{
    SimpleGame = 1,
    Campaign = 2,
    ArenaGame = 4,
    ShipGame = 8,
    RaceGame = SimpleGame | Campaign | ArenaGame,
}
