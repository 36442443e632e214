/*
 * Base for policies that decide when a queued log is handed to the sender; create always returns
 * the file-based scheduler.
 */
using System;

public abstract class SendLogScheduller {
    protected LogConfiguration _configuration;

    protected SendLogScheduller(LogConfiguration configuration) {
        _configuration = configuration;
    }

    public static SendLogScheduller create(LogConfiguration configuration) {
        return new SendLogFileScheduller(configuration);
    }

    public abstract void process(Action<string> handler);
    public abstract void currentLogMarkedForSending();
}
