/// <summary>
/// A handler told which Race lost when the game ends; returns nothing.
/// </summary>
public delegate void GameOverHandler(Race loser);
