/*
 * Picks the log encoder by platform: LogCodecZ on iPhone and Android, plain-text LogCodecText
 * everywhere else.
 */
using UnityEngine;

namespace LogSupport {
    public class LogCodecFactory {
        public static LogCodec createCodec() {
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
                return new LogCodecZ();
            } else {
                return new LogCodecText();
            }
        }
    }
}
