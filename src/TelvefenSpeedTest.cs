/*
 * Measures elapsed Stopwatch ticks for 14 slots indexed by ProcCategory, keeping a last value, a
 * running average and an average published once per second. onInit must run first to create the
 * stopwatch and slots; callers then bracket work with beginSpeedTest and endSpeedTest, and
 * onUpdate runs each frame to publish averages.
 */
using System.Diagnostics;

public sealed class TelvefenSpeedTest
{
	private static Stopwatch m_Stopwatch;
	private static SpeedData[] m_SpeedData;
	private static float m_AverageUpdateTimer;
	public static void onInit()
	{
		m_Stopwatch = new Stopwatch();
		m_Stopwatch.Start();
		m_SpeedData = new SpeedData[14];
		for(int i=0;i<m_SpeedData.Length;i++)
		{
			m_SpeedData[i] = new SpeedData();
		}
	}
	public static void onUpdate()
	{
		m_AverageUpdateTimer += TelvefenSystem.getFrameTimeF();
		// Leftover time past one second carries over because only 1.0 is subtracted.
		if(m_AverageUpdateTimer >= 1.0f)
		{
			m_AverageUpdateTimer -= 1.0f;
			for(int i=0;i<m_SpeedData.Length;i++)
			{
				m_SpeedData[i].m_ProcessTickAvg = m_SpeedData[i].m_ProcessTickAvgWork;
			}
		}
	}
	public static void beginSpeedTest( ProcCategory ctg )
	{
		m_SpeedData[(int)ctg].m_BeginTick = m_Stopwatch.ElapsedTicks;
	}
	public static void endSpeedTest( ProcCategory ctg, bool bAdd, bool bCalcAvg )
	{
		long now = m_Stopwatch.ElapsedTicks;

		// Adding lets several begin/end pairs sum into one total, which clear resets to zero.
		if(bAdd)
		{
			m_SpeedData[(int)ctg].m_ProcessTick += ( now - m_SpeedData[(int)ctg].m_BeginTick );
		}
		else
		{
			m_SpeedData[(int)ctg].m_ProcessTick = ( now - m_SpeedData[(int)ctg].m_BeginTick );
		}
		if(bCalcAvg)
		{
			calcAverage(ctg);
		}
	}
	public static void calcAverage( ProcCategory ctg )
	{
		// Halves the sum of old and new, so the newest sample weighs as much as all earlier ones
		// together; 100 and 200 give 150.
		if(m_SpeedData[(int)ctg].m_ProcessTickAvgWork >= 0)
		{
			m_SpeedData[(int)ctg].m_ProcessTickAvgWork += m_SpeedData[(int)ctg].m_ProcessTick;
			m_SpeedData[(int)ctg].m_ProcessTickAvgWork /= 2;
		}
		else
		{
			m_SpeedData[(int)ctg].m_ProcessTickAvgWork = m_SpeedData[(int)ctg].m_ProcessTick;
		}
	}
	public static void clear( ProcCategory ctg )
	{
		m_SpeedData[(int)ctg].m_ProcessTick = 0;
	}
	public static long getProcessTick( ProcCategory ctg )
	{
		return	m_SpeedData[(int)ctg].m_ProcessTick;
	}
	public static float getProcessTimeF( ProcCategory ctg )
	{
		return	(float)getProcessTimeMS(ctg) / 1000.0f;
	}
	public static long getProcessTimeMS( ProcCategory ctg )
	{
		// Integer division truncates: with a frequency of 10,000,000, 25,000 ticks give 2 ms.
		return	(long)( ( m_SpeedData[(int)ctg].m_ProcessTick / ( Stopwatch.Frequency / 1000) ) );
	}
	public static long getProcessTickAvg( ProcCategory ctg )
	{
		return	m_SpeedData[(int)ctg].m_ProcessTickAvg;
	}
	public static float getProcessTimeAvgF( ProcCategory ctg )
	{
		return	(float)getProcessTimeAvgMS(ctg) / 1000.0f;
	}
	public static long getProcessTimeAvgMS( ProcCategory ctg )
	{
		return	(long)( ( m_SpeedData[(int)ctg].m_ProcessTickAvg / ( Stopwatch.Frequency / 1000) ) );
	}

	private class SpeedData
	{
		public long m_BeginTick;
		public long m_ProcessTick;
		public long m_ProcessTickAvg;
		public long m_ProcessTickAvgWork;
	}
}
