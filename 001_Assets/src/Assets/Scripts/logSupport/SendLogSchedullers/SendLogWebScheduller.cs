/// <summary>
/// Offers the oldest queued log once per error mark, when online and more than 15000 Ticks units
/// after that mark; _isSent blocks repeats until the next mark.
/// </summary>
public class SendLogWebScheduller : SendLogScheduller {
    const int SEND_LOG_DELAY = 15000;

    private int _lastEventTick;

    private bool _isSent;

    public SendLogWebScheduller(LogConfiguration configuration) : base(configuration) {
    }

    public override void process(System.Action<string> handler) {
        if (Reachability.isOnline() && !_isSent && _configuration.logsToSend.Count > 0 && Ticks.ticks() - _lastEventTick > SEND_LOG_DELAY) {
            _isSent = true;
            handler(_configuration.logsToSend[0]);
        }
    }

    public override void currentLogMarkedForSending() {
        _lastEventTick = Ticks.ticks();
        _isSent = false;
    }
}
