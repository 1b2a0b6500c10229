// Stand-in for the OneSignal push service: only the log-level enum that OneSignalPlatform names.
public class OneSignal {
	public enum LOG_LEVEL { NONE, ERROR, WARN, INFO, DEBUG, VERBOSE }
}
