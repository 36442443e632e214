/*
 * Carries a game's await data, battlefield type, level, player slots, arena flag and packet index
 * as read-only fields. Only gameStartData is settable, and GameSession.processStartGame reads it,
 * so it must be assigned before that call.
 */
using taltalia.network.data;
using JetBrains.Annotations;

public class GameStartDataWrapper {
    public readonly GameAwaitData gameAwaitData;
    public readonly PlayerSlot[] players;
    public readonly BattlefieldType battlefieldType;
    public readonly int levelId;
    public readonly bool isArena;
    public readonly int packetIndex;
    public GameStartData gameStartData;

    public GameStartDataWrapper(GameAwaitData gameAwaitData,
        [NotNull] BattlefieldType battlefieldType,
        int levelId,
        [NotNull] PlayerSlot[] players,
        bool isArena,
        int packetIndex) {
        this.gameAwaitData = gameAwaitData;
        this.players = players;
        this.battlefieldType = battlefieldType;
        this.levelId = levelId;
        this.isArena = isArena;
        this.packetIndex = packetIndex;
    }
}
