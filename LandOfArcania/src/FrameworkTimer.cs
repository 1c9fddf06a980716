using System.Diagnostics;

/// <summary>
/// One clock shared by every caller.
/// </summary>
static class FrameworkTimer
{
	static Stopwatch m_Watch = Stopwatch.StartNew();
	static long m_LastTicks;

	/// <summary>
	/// Seconds since the previous call by anyone.
	/// </summary>
	public static float GetElapsedTime()
	{
		long now = m_Watch.ElapsedTicks;
		float elapsed = (float)(now - m_LastTicks) / Stopwatch.Frequency;
		m_LastTicks = now;
		return elapsed;
	}
}
