using System.Diagnostics;

public static class Ticks
{
	private static readonly Stopwatch _clock = Stopwatch.StartNew();

	// milliseconds of a monotonic clock, for measuring intervals
	public static int ticks()
	{
		return (int)_clock.ElapsedMilliseconds;
	}
}
