/*
 * Runs the game's once-a-second tick under the gameTicket lock: it counts down every unit's timed
 * effects, then, only in a player's turn, counts down the turn's seconds and calls the turn
 * timeout at zero or below.
 */
using taltalia.enums;
using taltalia.model;

namespace ixdatra.model {
    public partial class ArenaGame {

        // Ежесекундный такт игры: срок действия эффектов юнитов и отсчет времени хода
        private void OnCoreTimer() {
            lock (gameTicket) {
                foreach (SharedArenaUnit unit in units.Values) {
                    if (unit.Effects != null) {
                        unit.Effects.ForEach(e => {
                            // An effect already at zero is skipped, so OnEnd fires once, on the
                            // tick that takes Seconds from 1 to 0.
                            if (e.Seconds > 0) {
                                e.Seconds--;
                                if (e.Seconds == 0 && e.OnEnd != null) {
                                    e.OnEnd(unit);
                                }
                            }
                        });
                        unit.Effects.RemoveAll(CheckIfEffectDurationExpired);
                    }
                }

                if (status != GameStatus.PlayerTurn) {
                    return;
                }
                secondsCycle--;
                if (secondsCycle <= 0) {
                    OnPlayerTurnTimeout();
                }
            }
        }
    }
}
