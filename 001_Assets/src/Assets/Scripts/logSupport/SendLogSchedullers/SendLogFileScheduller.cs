/// <summary>
/// Offers the oldest queued log only on Wi-Fi and never the file still being written this session;
/// error marks change nothing.
/// </summary>
public class SendLogFileScheduller : SendLogScheduller {
    public SendLogFileScheduller(LogConfiguration configuration) : base(configuration) {
    }

    public override void process(System.Action<string> handler) {
        if (Reachability.isWifi() && _configuration.logsToSend.Count > 0 &&
            _configuration.logsToSend[0] != LogSupport.Logger.getFileName()) {
            handler(_configuration.logsToSend[0]);
        }
    }

    public override void currentLogMarkedForSending() {
    }
}
